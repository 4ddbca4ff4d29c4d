/*
 * While enabled, registers itself with SplitBloodManager, and unregisters when disabled. Both
 * happen only in game and only when a manager instance exists.
 */
using UnityEngine;

public class SplitBlood : MonoBehaviour
{

    private Transform m_transform;

    public Transform myTransform
    {
        get { return m_transform; }
    }

    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        if (LevelData.isInGame == true && SplitBloodManager.instance != null)
        {
            SplitBloodManager.instance.Add(this);
        }
    }
    void OnDisable()
    {
        if(LevelData.isInGame == true && SplitBloodManager.instance != null)
        {
            SplitBloodManager.instance.Remove(this);
        }
    }
}
