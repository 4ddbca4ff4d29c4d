using UnityEngine;

/// <summary>
/// A flame-spout trap. Starting 3 s after Start it spawns a flame effect every 3 s at its own
/// position and rotation. Each effect is tagged with the trap as user and the skill id read from
/// the monster table in Init.
/// </summary>
public class Trap_Longtou : Enemy
{
    private int m_skillID;
    public int spaceTime = 3;

    protected override void Awake()
    {
        base.Awake();
        m_unitType = enCharacterType.CHAR_TYPE_TRAP;
    }

    protected override void Start()
    {
        // The method is looked up by its string name, so renaming Fire_CB stops the repeating call
        // without a compile error.
        InvokeRepeating("Fire_CB", 3, 3);
    }

    public override void Init(object[] parm = null)
    {
        int tid = (int)parm[0];
        setTemplateID(tid);
        // Reads with m_TemplateID, which keeps its earlier value if setTemplateID returned false
        // because the trap was inactive.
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

    void Fire_CB()
    {
        var effect = PrefabManager.Instance().Spawn("trap_longtou_huoyan", GetCurPos(), transform.rotation);
        SafeGameObject.SetActiveSafe(effect.gameObject, false);
        Ef_base ef_c = effect.GetComponent<Ef_base>();
        ef_c.m_user = m_transform;
        effect.GetComponent<Ef_base>().m_skillId = m_skillID;
        // Each spawned effect is set up the same way as the other traps' effects: off during
        // setup, then user, skill id and the first parameter, then on.
        ef_c.m_param[0] = -1;
        SafeGameObject.SetActiveSafe(effect.gameObject, true);
    }
}
