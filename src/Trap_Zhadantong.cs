using UnityEngine;

/// <summary>
/// A bomb trap. Once the player comes within length (a full 3D distance, unlike the fire trap), it
/// starts a single countdown. It plays idle_boom slowed down and shows the warning object. After
/// waitTime it spawns an explosion effect carrying the trap's skill id, and 0.3 s later it destroys
/// itself.
/// </summary>
public class Trap_Zhadantong : Enemy
{
    public Transform warnig;
    public int waitTime = 3;
    public float length=0.3f;
    private bool m_bStartBoom = false;
    private int m_skillID;
    protected override void Awake()
    {
        base.Awake();
        m_unitType = enCharacterType.CHAR_TYPE_TRAP;
    }

    protected override void Start()
    {
        // A speed of 0.25 plays the boom animation at quarter speed.
        m_animation["idle_boom"].speed = 0.25f;
    }
    

    public override void Init(object[] parm = null)
    {
        // The warning object must be assigned, and it is hidden until the countdown starts.
        SafeGameObject.SetActiveSafe(warnig.gameObject, false);
        int tid = (int)parm[0];
        setTemplateID(tid);
        m_skillID = StaticMonster.Instance().getInt(m_TemplateID, "skillid1");
    }


    public override bool setTemplateID(int templateID)
    {
        if (!gameObject.activeInHierarchy)
        {
            return false;
        }

        bool bRet = false;

        m_TemplateID = templateID;

        m_data.parseData(templateID);
        bRet = true;

        return bRet;
    }

    void OnEnable()
    {
        // Resetting on enable lets a re-enabled trap trigger again.
        m_bStartBoom = false;
    }

    void Update()
    {
        MyPlayer player = ObjectManager.myPlayer;
        if (player != null)
        {
            float dis = Vector3.Distance(player.GetCurPos(), GetCurPos());

            // The flag ensures the invokes are scheduled only once, even while the player stays in
            // range.
            if (dis <= length && !m_bStartBoom)
            {
                m_bStartBoom = true;
                // The methods are invoked by name. With waitTime 3, the explosion comes at 3 s and
                // the destroy at 3.3 s.
                Invoke("Boom_CB", waitTime);
                Invoke("Over_CB", waitTime + 0.3f);
                m_animation.Play("idle_boom");
                SafeGameObject.SetActiveSafe(warnig.gameObject, true);
            }
        }
    }

    void Boom_CB()
    {
        var effect = PrefabManager.Instance().Spawn("ef_baozha1", GetCurPos(), Quaternion.identity);
        SafeGameObject.SetActiveSafe(effect.gameObject, false);
        Ef_base ef_c = effect.GetComponent<Ef_base>();
        ef_c.m_user = m_transform;
        effect.GetComponent<Ef_base>().m_skillId = m_skillID;
        ef_c.m_param[0] = -1;
        SafeGameObject.SetActiveSafe(effect.gameObject, true);
    }

    void Over_CB()
    {
        Object.Destroy(gameObject);
    }
}
