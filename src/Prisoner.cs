/*
 * Runs a caged captive through a one-way state sequence. It shows a help effect, then waits in the
 * cage until CageBroken is called. Next it walks forward briefly, shows a thanks effect, and after
 * a pause runs off. It deactivates itself once it leaves the camera view or its 90 second run
 * timer expires. Effects come from and go back to the PrefabManager pool.
 */
using UnityEngine;

public class Prisoner : MonoBehaviour {
    private const float DESTROY_TIME_MAX = 90f;
    private const int CHECK_TICK_MAX = 30;
    private const float WAIT_TIME_MAX = 2f;

    private enum MyState
    {
        SAY_HELP,
        IN_CAGE,
        COME_OUT,
        SAY_THANKS,
        RUN_AWAY
    }

    /// <summary>
    /// SAY_HELP lasts a single frame. It starts the idle animation and the help effect, then moves
    /// straight to IN_CAGE.
    /// </summary>
    private MyState m_state = MyState.SAY_HELP;

    private GameObject      m_gameObj;
    private Transform       m_transform;
    private Animation       m_animation;
    private Vector3         originPos = Vector3.zero;
    private Camera          m_mainCamera;
    private int             checkTick;
    /// <summary>
    /// This timer counts down only during RUN_AWAY, inside CheckOutofScreen. RunAway resets it to
    /// 90 s.
    /// </summary>
    private float           m_destroyTime = DESTROY_TIME_MAX;
    private float           movSpd = 0.5f;
    private float           waitTime;
    private Vector3         effectPos = Vector3.zero;
    private Transform       helpEf;
    private Transform       thankEf;
    private Vector3         helpOff = Vector3.zero;
    private Vector3         thanksOff = Vector3.zero;
    // Use this for initialization

    private void Awake()
    {
        m_gameObj = gameObject;
        m_transform = transform;
        m_animation = animation;
        originPos = m_transform.localPosition;
        effectPos = m_transform.position;

        helpOff.Set(0.1f, 0.2f, 0.01f);
        thanksOff.Set(0.01f, 0.1f, 0.01f);
    }

    void Start () {
    }

	// Update is called once per frame
	void Update () {
        switch (m_state)
        {
            case MyState.SAY_HELP:
                m_animation.CrossFade("idle");
                // The null check stops a second help effect from being spawned if this state is
                // reached again.
                if(helpEf == null)
                {
                    helpEf = PrefabManager.Instance().Spawn("qioujiou");
                    helpEf.position = m_transform.position + helpOff;
                }
                m_state = MyState.IN_CAGE;
                break;
            case MyState.IN_CAGE:
                break;
            // The prisoner walks for just over 0.3 s before the thanks effect appears.
            case MyState.COME_OUT:
                Move();
                waitTime += Time.deltaTime;
                if(waitTime > 0.3f)
                {
                    waitTime = 0;
                    if(thankEf == null)
                    {
                        thankEf = PrefabManager.Instance().Spawn("weixiao");
                        thankEf.position = m_transform.position + thanksOff;
                    }

                    m_state = MyState.SAY_THANKS;
                }
                break;
            case MyState.SAY_THANKS:
                waitTime += Time.deltaTime;
                // The thanks pose holds for just over 1 s before the run begins.
                if(waitTime > 1f)
                {
                    waitTime = 0;
                    RunAway();
                }
                break;
            case MyState.RUN_AWAY:
                Move();
                if (CheckOutofScreen())
                {
                    m_animation.CrossFade("idle");
                    SafeGameObject.SetActiveSafe(m_gameObj, false);
                }
                break;
            default:
                break;
        }
	}

    /// <summary>
    /// CageBroken can be called in any state. It removes the help effect, restarts the wait timer,
    /// and starts the walk out.
    /// </summary>
    public void CageBroken()
    {
        if(helpEf != null)
        {
            PrefabManager.Instance().Despawn(helpEf);
            helpEf = null;
        }
        waitTime = 0;
        m_state = MyState.COME_OUT;
    }

    private void RunAway()
    {
        if(thankEf != null)
            PrefabManager.Instance().Despawn(thankEf);
        m_destroyTime = DESTROY_TIME_MAX;
        m_animation.CrossFade("run");
        m_state = MyState.RUN_AWAY;
    }

    private void Move()
    {
        // This moves along local +z in the parent's space at 0.5 units per second, not along the
        // prisoner's own facing.
        m_transform.localPosition += movSpd * Time.deltaTime * Vector3.forward;
    }

    /// <summary>
    /// The countdown runs on every call, but both checks run only on every 31st call. Ticks 1 to 30
    /// return false, and tick 31 resets the counter and tests. An off-screen result means the
    /// viewport x or y is outside 0 to 1. If no MainCamera-tagged object exists, only the 90 s
    /// timer can end the run.
    /// </summary>
    private bool CheckOutofScreen()
    {
        m_destroyTime -= Time.deltaTime;
        if (++checkTick <= CHECK_TICK_MAX)
        {
            return false;
        }
        this.checkTick = 0;
        if (m_mainCamera == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
            if (go != null)
            {
                m_mainCamera = go.GetComponent<Camera>();
            }
        }
        if (m_mainCamera != null)
        {
            Vector3 viewportPos = m_mainCamera.WorldToViewportPoint(m_transform.position);
            if (viewportPos.x > 1.0f || viewportPos.x < 0.0f || viewportPos.y < 0.0f || viewportPos.y > 1.0f)
            {
                return true;
            }
        }
        if (m_destroyTime < 0)
        {
            return true;
        }
        return false;
    }
}
