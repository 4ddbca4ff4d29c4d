/*
 * Caches the Animation component at Start; the other hooks are empty.
 */
using UnityEngine;

public class BossWing : MonoBehaviour
{

    Animation m_animation;

    public BossWing()
    {

    }

    void Start()
    {
        m_animation = animation;
    }



    void OnEnable()
    {
    }

    void Update()
    {
    }
}
