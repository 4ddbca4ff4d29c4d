/*
 * Spawns the boss's ground warning indicators and shows or hides them per skill. SetSkillArrow
 * takes a line, a sector and a circle indicator from PrefabManager and keeps them in the
 * base-class fields. SetArrow then turns their renderers on or off by skill type, sizing the line,
 * and the circle for non-boss characters, from the width that GetMainFxSizeByID reads from
 * SkillData. Awake and Start fill the transform and Character references that both methods use.
 * SetArrow can only show indicators that SetSkillArrow has already created.
 */
using UnityEngine;

public class BossSkill : Skill
{
    /// <summary>
    /// 直线范围光效初始大小
    /// </summary>
    private Vector2 m_directionBaseSize = new Vector2(0.3f, 0.3f);
    /// <summary>
    /// 直线范围光效初始大小
    /// </summary>
    private Vector3 m_directionBaseScale = new Vector3(1, 1, 3);
    /// <summary>
    /// 直线范围光效初始位置
    /// </summary>
    private Vector3 m_directionBasePos = new Vector3(0, 0.02f, 0.46f);

    /// <summary>
    /// Awake caches the transform and the legacy rigidbody shortcut, so m_transform is set before
    /// Start or any skill call reads it.
    /// </summary>
    void Awake()
    {
        m_transform = transform;
        m_rigidbody = rigidbody;
    }

    void Start()
    {
        // SetArrow's circle case calls m_scriptChar.IsBoss(), so it relies on Start having run
        // first.
        m_skillConfigs = Game.skillConfigs;
        m_scriptChar = GetComponent<Character>();
    }

    /// <summary>
    /// 设置技能时会用到的子光效
    /// 请走Spawn
    /// </summary>
    public override void SetSkillArrow()
    {
        /** 直线范围光效*/
        m_directionArrow = PrefabManager.Instance().Spawn("boss_warning_line", m_transform.position, m_transform.rotation);

        //挂载到自身上
        m_directionArrow.parent = m_transform;

        //设置位置
        m_directionArrow.localPosition = m_directionBasePos;
        // Resetting to the base scale (1, 1, 3) gives SetArrow a known y and z, because SetArrow
        // only rewrites the x component.
        m_directionArrow.localScale = m_directionBaseScale;

        /** 扇形范围光效*/
        m_sectorArrow = PrefabManager.Instance().Spawn("boss_warning_sector_2", m_transform.position, m_transform.rotation);

        //挂载到自身上
        m_sectorArrow.parent = m_transform;
        // Like the line indicator, the sector sits 0.02 above the ground and is offset forward
        // along local z.
        m_sectorArrow.localPosition = new Vector3(0, 0.02f, 0.22f);

        /** 圆形范围光效*/
        m_rangeArrow = PrefabManager.Instance().Spawn("boss_warning_circle", m_transform.position, m_transform.rotation);
        // The circle is not parented here, so only its local y is forced to 0.02; x and z keep
        // what Spawn gave it.
        Vector3 circlePos = m_rangeArrow.localPosition;
        circlePos.y = 0.02f;
        m_rangeArrow.localPosition = circlePos;
    }


    /// <summary>
    /// 显示光效范围
    /// </summary>
    public override void SetArrow(bool b, int type, int skillId)
    {
        // Hiding only disables the renderers, so the spawned objects stay in place and can be
        // shown again. Each check skips an indicator that SetSkillArrow has not created.
        if (!b)
        {
            if (m_sectorArrow)
            {
                m_sectorArrow.GetComponent<Renderer>().enabled = false;
            }

            if (m_rangeArrow)
            {
                m_rangeArrow.GetComponent<Renderer>().enabled = false;
            }

            if (m_directionArrow)
            {
                m_directionArrow.GetComponent<Renderer>().enabled = false;
            }
            return;
        }

        // A hide request works with any id, but showing needs a positive id. Otherwise the call
        // returns and every indicator keeps its current visibility.
        if (skillId <= 0)
        {
            return;
        }

        Vector2 mainFxSize = GetMainFxSizeByID(skillId);
        float mainFxWidth = mainFxSize.x;
        float mainFxHeight = mainFxSize.y;

        // 修改范围位置光效
        switch (type)
        {
            // Line and jump skills share the straight-line indicator.
            case (int)E_SKILL_TYPE.E_SKILL_TYPE_LINE:
            case (int)E_SKILL_TYPE.E_SKILL_TYPE_JUMP:
                {
                    if (m_directionArrow)
                    {
                        m_directionArrow.GetComponent<Renderer>().enabled = true;

                        // A zero width, which GetMainFxSizeByID returns for other range types,
                        // falls back to the base width 0.3, so the x scale becomes exactly 1.
                        if (mainFxWidth < 0.0001f)
                        {
                            mainFxWidth = m_directionBaseSize.x;
                        }
                        
                        Vector3 scale = m_directionBaseScale;
                        // Only x is stretched, relative to the 0.3 base width. For example, a
                        // width of 0.9 gives 0.9 / 0.3 = 3 and a final scale of (3, 1, 3).
                        scale.x = mainFxWidth / m_directionBaseSize.x;
                        m_directionArrow.localScale = scale;
                    }
                    break;
                }
            case (int)E_SKILL_TYPE.E_SKILL_TYPE_SECTOR:
                {
                    if (m_sectorArrow)
                    {
                        float scaleNum = mainFxWidth / 0.15f; //这个值是根据扇形光效写死的 
                        // The ratio is floored at 1. A width of 0.6 gives 4, while 0.1 gives about
                        // 0.67 and is raised to 1.
                        if (scaleNum <= 1)
                        {
                            scaleNum = 1;
                        }

                        m_sectorArrow.GetComponent<Renderer>().enabled = true;
                    }

                    break;
                }
            case (int)E_SKILL_TYPE.E_SKILL_TYPE_CIRCLE:
                if (m_rangeArrow)
                {
                    //boss需要显示全部光效 主角需要半径光效
                    if (!m_scriptChar.IsBoss())
                    {
                        // For a non-boss character the circle is scaled evenly by width / 0.15,
                        // floored at 1. For example, 0.45 gives (3, 3, 3) and a zero width gives
                        // (1, 1, 1). A boss keeps the circle's current scale.
                        float scaleNumNew = mainFxWidth / 0.15f; //这个值是根据扇形光效写死的 
                        if (scaleNumNew <= 1)
                        {
                            scaleNumNew = 1;
                        }
                        m_rangeArrow.localScale = new Vector3(scaleNumNew, scaleNumNew, scaleNumNew);
                    }
                    m_rangeArrow.GetComponent<Renderer>().enabled = true;
                }
                break;
            // Any other type shows nothing new, and indicators already visible stay as they are.
            default:
                break;
        }
    }

    /// <summary>
    /// 根据skillId获取技能的宽+高 注意直线光效只有宽 范围光效只有高
    /// </summary>
    public static Vector2 GetMainFxSizeByID(int skillId)
    {
        SkillData data = SkillData.GetData(skillId);
        // Only range types 4 and 2 yield a size, and then only x is set, to indicator_range; y is
        // always 0 here.
        if (data.range_type == 4 || data.range_type == 2)
        {
            return new Vector2(data.indicator_range, 0);
        }
        // Every other range type gives (0, 0), which SetArrow treats as having no width.
        return Vector2.zero;
    }

}
