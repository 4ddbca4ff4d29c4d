using UnityEngine;

/// <summary>
/// Shows its targets delayTime seconds after the object is enabled; CancelDelay shows them at once.
/// </summary>
public class Delay : MonoBehaviour
{
    public float delayTime = 0f;
    public GameObject[] targets;    //延时显示的物体

    void OnEnable()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            SafeGameObject.SetActiveSafe(targets[i], false);
        }
        CancelInvoke("DelayFinish");
        Invoke("DelayFinish", delayTime);
    }

    void OnDisable()
    {
        CancelInvoke("DelayFinish");
    }

    void DelayFinish()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            SafeGameObject.SetActiveSafe(targets[i], true);
        }
    }

    public void CancelDelay()
    {
        CancelInvoke("DelayFinish");
        DelayFinish();
    }
}
