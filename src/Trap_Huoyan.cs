using UnityEngine;

/// <summary>
/// A fire trap. Init loads its template, reads the skill id from the monster table and spawns a
/// single fire effect at the trap's position. Each frame it measures the horizontal distance to the
/// player. Within 0.24 it adds buff 450006 once, and beyond that it removes the buff. The flag
/// keeps adds and removes paired.
/// </summary>
public class Trap_Huoyan : Enemy
{
    private int m_skillID;
    private bool m_onlyOneIn = false;

    protected override void Awake()
    {
        base.Awake();
        m_unitType = enCharacterType.CHAR_TYPE_TRAP;
    }

    /// <summary>
    /// Overrides Start without calling the base, so the base Start logic does not run.
    /// </summary>
    protected override void Start()
    {

    }

    public override void Init(object[] parm = null)
    {
        // parm[0] must be a boxed int template id.
        int tid = (int)parm[0];
        setTemplateID(tid);
        m_skillID = StaticMonster.Instance().getInt(m_TemplateID, "skillid1");
        Fire_CB();
    }


    public override bool setTemplateID(int templateID)
    {
        // If the trap is inactive, no template is set, but Init still reads the skill id and
        // fires.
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
        var effect = PrefabManager.Instance().Spawn("trap_fire", GetCurPos(), Quaternion.identity);
        // The effect is off while its user and skill id are set and is switched back on once they
        // are in place.
        SafeGameObject.SetActiveSafe(effect.gameObject, false);
        Ef_base ef_c = effect.GetComponent<Ef_base>();
        ef_c.m_user = m_transform;
        effect.GetComponent<Ef_base>().m_skillId = m_skillID;
        ef_c.m_param[0] = -1;
        SafeGameObject.SetActiveSafe(effect.gameObject, true);
    }

    void Update()
    {
        if (ObjectManager.myPlayer != null)
        {
            Vector3 p_pos = ObjectManager.myPlayer.GetCurPos();
            Vector3 p_pos2 = GetCurPos();
            p_pos.y = 0;
            p_pos2.y = 0;
            float dis = Vector3.Distance(p_pos, p_pos2);
            // For example, moving to 0.2 adds the buff once, staying inside does nothing, and
            // moving out to 0.3 removes it.
            if (dis <= 0.24f && !m_onlyOneIn)
            {
                ObjectManager.myPlayer.AddBuffByID(450006, null, null, 1, this);
                m_onlyOneIn = true;
            }
            else if (dis > 0.24f && m_onlyOneIn)
            {
                ObjectManager.myPlayer.RemoveBuffByID(450006);
                m_onlyOneIn = false;
            }
        }
    }
}
