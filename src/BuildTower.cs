/*
 * A tower building, based on EnemyDoor, that can be hit through trigger contact. It takes its HP
 * bar height from a "TowerTopPoint" child and spawns a death prefab at its own scale when
 * destroyed.
 */
using UnityEngine;

public class BuildTower : EnemyDoor
{
    public GameObject m_prfbDead;

    //调整相对的血条的高度
    protected override void Awake()
    {
        // Set before base.Awake runs.
        HP_BAR_OFF_Z = -0.1f;
        base.Awake();
        m_unitType = enCharacterType.CHAR_TYPE_BUILD;
    }

    protected override void Start()
    {
        // Start and Init both clear invincible, so the tower can be damaged after either one.
        invincible = false;
        ShowHpBar();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!CanBeAtk()) return;
        ProcessHit(other.transform);
    }

    public override void Init(object[] parm = null)
    {      
        base.Init(parm);
        invincible = false;
    }

    protected override float GetHpBarHeight()
    {
        return m_height + 0.1f;
    }

    public override void UpdateModelHeight()
    {
        base.UpdateModelHeight();

        Transform t = m_transform.Find("TowerTopPoint");

        if (t)
        {
            float local_y = t.localPosition.y;
            float scale_y = t.lossyScale.y;

            // The top point's local y times its world y scale. For example, 2 × 1.5 gives a model
            // height of 3. Without the child, the base height stays.
            float heightOnLook = local_y * scale_y;

            m_modHeight = heightOnLook;
        }
    }

    //对数据完全初始化
    public override bool setTemplateID(int templateID)
    {
        bool ok = false;

        m_TemplateID = templateID;
        m_data.parseData(m_TemplateID);

        ok = true;


        return ok;
    }

    public override void PlayDeadEffect()
    {
                // The death prefab copies the tower's local scale, so it matches the tower's size.
                GameObject o = (GameObject)Instantiate(m_prfbDead, m_transform.position, Quaternion.identity);
                  o.transform.localScale = m_transform.localScale;
        Hide();
      
    }

    /// <summary>
    /// These overrides do nothing, so the base model show and hide steps never run for towers.
    /// </summary>
    public override void HideMod()
    {
    }

    public override void ShowMod()
    {
    }
}
