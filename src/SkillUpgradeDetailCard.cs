/*
 * Shows one selected skill: its name, level text, icon, cast cost or gesture, description and
 * upgrade button. It uses a circle layout for hero skills and a square layout for special skills.
 * UpdateData stores the item and type and then redraws. OnButtonClick passes the stored item to
 * SkillUpgradeController and redraws afterwards, so the shown level reflects whatever the
 * controller changed on the shared SkillItem. SetSkillUpgradeController must be called before the
 * first click.
 */
using UnityEngine;

public class SkillUpgradeDetailCard : MonoBehaviour
{
    private SkillUpgradeDataSource.SkillDataType m_skillDataType;
    [SerializeField] private UILabel m_skillName;
    /// <summary>
    /// skillLevel : index + 1
    /// </summary>
    [SerializeField]
    private UILabel m_skillLevel;
    [SerializeField]
    private UISprite m_circleIcon;
    [SerializeField]
    private UISprite m_circleBorder;
    [SerializeField]
    private UISprite m_squareIcon;
    [SerializeField]
    private UISprite m_squareBorder;
    /// <summary>
    /// SKill Hand Gesture
    /// </summary>
    [SerializeField]
    private UILabel m_gestureLabel;
    [SerializeField]
    private UISprite m_gestureSprite;
    [SerializeField]
    private UILabel m_gestureNum;
    [SerializeField]
    private UILabel m_skillDescription;
    [SerializeField]
    private UIButton m_upgradeBtn;
    [SerializeField]
    private UILabel m_btnUpgradeLabel;
    [SerializeField]
    private UISprite m_btnCoinSprite;
    [SerializeField]
    private UISprite m_btnQuYuSprite;
    [SerializeField]
    private UILabel m_btnCostNumLabel;

    private SkillItem m_skillItem;
    private SkillUpgradeController m_controller;
    public void SetSkillUpgradeController(SkillUpgradeController _controller)
    {
        m_controller = _controller;
    }
    public void UpdateData(SkillItem skillItem, SkillUpgradeDataSource.SkillDataType dataType)
    {
        m_skillItem = skillItem;
        m_skillDataType = dataType;
        UpdateUI();
    }

    public void OnButtonClick()
    {
        //调用更新技能
        m_controller.OnSkillUpgradeClick(m_skillItem, m_skillDataType);
        UpdateUI();
    }

    private void UpdateUI()
    {
        UpdateSkillName();
        UpdateSkillLevel();
        UpdateSkillIcon();
        UpdateGesture();
        UpdateDescription();
        UpdateBtn();
    }

    private void UpdateSkillName()
    {
        //设置技能名称
        m_skillName.text = m_skillItem.data.name;
    }

    private void UpdateSkillLevel()
    {
        //设置技能等级
        int lv = m_skillItem.level;
        string text;
        // A positive level is shown with a colored prefix. A negative level shows the skill's
        // realm before the learnable text, so lv -1 with realm 20 starts with "20". Level 0 shows
        // only the learnable text.
        if (lv > 0)
        {
            text = "[FF9B39]Lv:[-]" + lv.ToString();
        }
        else if (lv < 0)
        {
            text = m_skillItem.data.realm.ToString()+"级可学习";
        }
        else
        {
            text = "可学习";
        }
        m_skillLevel.text = text;
    }

    private void UpdateSkillIcon()
    {
        //设置技能图标和外边框
        UISprite iconBorder = null;
        UISprite icon = null;
        // Each branch hides the other shape's sprites, so only one layout is visible at a time.
        switch (m_skillDataType)
        {
            case SkillUpgradeDataSource.SkillDataType.HeroSkill:
                iconBorder = m_circleBorder;
                icon = m_circleIcon;
                SafeGameObject.SetActiveSafe(m_squareBorder.gameObject, false);
                SafeGameObject.SetActiveSafe(m_squareIcon.gameObject, false);
                SafeGameObject.SetActiveSafe(iconBorder.gameObject, true);
                SafeGameObject.SetActiveSafe(icon.gameObject, true);
                break;
            case SkillUpgradeDataSource.SkillDataType.SpecialSkill:
                iconBorder = m_squareBorder;
                icon = m_squareIcon;
                SafeGameObject.SetActiveSafe(m_circleBorder.gameObject, false);
                SafeGameObject.SetActiveSafe(m_circleIcon.gameObject, false);
                SafeGameObject.SetActiveSafe(iconBorder.gameObject, true);
                SafeGameObject.SetActiveSafe(icon.gameObject, true);
                break;
            default:
                Debug.LogError("m_skillDataType Error!!!");
                break;
        }
        icon.spriteName = m_skillItem.data.icon;
    }

    private void UpdateGesture()
    {
        // Hero skills show their skill stone cost, so costSkillStone 3 gives "X3". Special skills
        // show a gesture sprite chosen by rageskill_type and hide the count label.
        switch (m_skillDataType)
        {
            case SkillUpgradeDataSource.SkillDataType.HeroSkill:
                m_gestureLabel.text = "施放消耗";
                m_gestureSprite.spriteName = "ui_mon_jineng";
                m_gestureSprite.transform.localPosition = new Vector3(2, -2, 0);
                SafeGameObject.SetActiveSafe(m_gestureNum.gameObject, true);
                m_gestureNum.text = "X" + m_skillItem.data.costSkillStone;
                break;
            case SkillUpgradeDataSource.SkillDataType.SpecialSkill:
                m_gestureLabel.text = "施放手势";
                m_gestureSprite.spriteName = GlobalFunc.getGesturesName(m_skillItem.data.rageskill_type);
                m_gestureSprite.transform.localPosition = Vector3.zero;
                SafeGameObject.SetActiveSafe(m_gestureNum.gameObject, false);
                break;
            default:
                Debug.LogError("m_skillDataType Error!!!");
                break;
        }
    }

    private void UpdateDescription()
    {
        m_skillDescription.text = m_skillItem.data.describe;
    }

    private void UpdateBtn()
    {
        // The main hero's level, which is compared below against the skill's realm, the skill's
        // current level and the table's hero_level.
        int level = (int)HeroManager.instance.getMainHero().level;
        int uploadLevel = m_skillItem.data.realm;
        int curLevel = m_skillItem.level;
        int costSkill = m_skillItem.data.costSkillStone; 
        // The StaticSkilllevel row is looked up by the skill's current level, so the requirement
        // and costs shown are those of the next step up from that level.
        int heroLevel = StaticSkilllevel.Instance().getInt(curLevel, "hero_level");
        int costMoney = StaticSkilllevel.Instance().getInt(curLevel, "money1");
        int costDot = StaticSkilllevel.Instance().getInt(curLevel, "money2");
        SafeGameObject.SetActiveSafe(m_btnCoinSprite.gameObject, false);
        SafeGameObject.SetActiveSafe(m_btnQuYuSprite.gameObject, false);
        // A positive money2 cost takes priority and shows its own sprite. Otherwise the money1
        // cost is shown with the coin sprite.
        if (costDot > 0)
        {
            SafeGameObject.SetActiveSafe(m_btnQuYuSprite.gameObject, true);
            m_btnCostNumLabel.text = costDot.ToString();
        }
        else
        {
            SafeGameObject.SetActiveSafe(m_btnCoinSprite.gameObject, true);
            m_btnCostNumLabel.text = costMoney.ToString();
        }

        if (curLevel == 0)
        {
            m_btnUpgradeLabel.text = "学习";
        }
        else
        {
            m_btnUpgradeLabel.text = "升级";
        }
        // The button appears only when the hero level is at least the realm, above the skill's
        // current level, and at least hero_level. A level 30 hero with a level 30 skill fails the
        // second test, so the button is hidden.
        if (level >= uploadLevel && level > curLevel && level >= heroLevel)
        {
            SafeGameObject.SetActiveSafe(m_upgradeBtn.gameObject, true);
        }
        else
        {
            SafeGameObject.SetActiveSafe(m_upgradeBtn.gameObject, false);
        }
    }
}
