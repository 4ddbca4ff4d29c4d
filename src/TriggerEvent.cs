/*
 * Relays a trigger collision to a named method on a target object, only for the trigger phase
 * chosen in triggerType. Any collider counts. With isOnce, the first matching event ends it even
 * when no message could be sent.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour {
    public enum TriggerType   //触发机关判定类型
    {
        Enter = 0,  //进入
        Exit, //离开
        Stay, //停留
    }

    public TriggerType triggerType; //触发类型
    public GameObject target; //触发目标
    public bool isOnce = true;
    private bool isFinished = false;
    public string methodName = string.Empty; //触发目标的方法名

    private bool isLegal //检测目标是否合法
    {
        get
        {
            return target && !string.IsNullOrEmpty(methodName);
        }
    }

    void OnTriggerEnter(Collider other) 
    {
        if (!isFinished && triggerType == TriggerType.Enter)
        {
            SendMsg();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!isFinished && triggerType == TriggerType.Exit)
        {
            SendMsg();
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (!isFinished && triggerType == TriggerType.Stay)
        {
            SendMsg();
        }
    }

    void SendMsg()
    {        
        if (isLegal)
        {
            // DontRequireReceiver means a target without that method is skipped instead of raising
            // an error.
            target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
        }

        if (isOnce)
			isFinished = true;
    }
}
