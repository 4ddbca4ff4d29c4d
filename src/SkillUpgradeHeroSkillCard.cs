/*
 * Displays one hero skill as a card showing its name, level text, icon, stone cost, an equipped
 * marker and a background tint. UpdateData stores the item and the equipped flag and then redraws
 * every part of the card. OnClick sends the stored item to the controller as a HeroSkill
 * selection. SetManager must be called before any click, and UpdateData before the first redraw or
 * click.
 */
using UnityEngine;

public class SkillUpgradeHeroSkillCard : MonoBehaviour
{
    private SkillUpgradeController m_skillUpgradeController;

    private SkillItem m_skillItemData;

    private bool m_isEquiped;

    [SerializeField]
    private UILabel m_skillName;

    [SerializeField]
    private UILabel m_skillLevel;

    [SerializeField]
    private UISprite m_skillIcon;

    [SerializeField]
    private UILabel m_skillCost;

    [SerializeField]
    private UISprite m_equipSprite;

    [SerializeField]
    private UISprite m_bgSprite;

    public void SetManager(SkillUpgradeController controller)
    {
        m_skillUpgradeController = controller;
    }

    public void UpdateData(SkillItem _data,bool _isEquiped)
    {
        m_skillItemData = _data;
        m_isEquiped = _isEquiped;
        UpdateUI();
    }

    public void OnClick()
    {
        m_skillUpgradeController.OnSkillSelected(m_skillItemData, SkillUpgradeDataSource.SkillDataType.HeroSkill);
    }

    private void UpdateUI()
    {
        UpdateSkillName();
        UpdateSkillLevel();
        UpdateSkillIcon();
        UpdateSkillCost();
        UpdateSkillEquipSprite();
        UpdateBGColor();
    }

    private void UpdateSkillName()
    {
        m_skillName.text = m_skillItemData.data.name;
    }

    private void UpdateSkillLevel()
    {
        // The level text depends on the main hero's level compared with the skill's realm. With
        // hero 10 and realm 15, it shows the realm plus a "learnable at level" suffix. With realm
        // 5 and skill level 3, it shows "Lv:3", where NGUI colours only "Lv:". With realm 5 and
        // skill level 0, it shows the plain learnable text.
        int heroLevel = (int)(HeroManager.instance.getMainHero().level);
        int skillNeedRealm = (int)m_skillItemData.data.realm;
        int skillLevel = (int)m_skillItemData.level;

        string showlevelMsg;

        if (heroLevel >= skillNeedRealm)
        {
            if (skillLevel > 0)
            {
                showlevelMsg = "[FF9B39]Lv:[-]" + skillLevel;
            }
            else
            {
                showlevelMsg = "可学习";
            }
        }
        else
        {
            showlevelMsg = m_skillItemData.data.realm + "级可学习";
        }
        m_skillLevel.text = showlevelMsg;
    }

    private void UpdateSkillIcon()
    {
        m_skillIcon.spriteName = m_skillItemData.data.icon;
    }

    private void UpdateSkillCost()
    {
        m_skillCost.text = m_skillItemData.data.costSkillStone.ToString();
    }

    private void UpdateSkillEquipSprite()
    {
        // The equipped marker is active exactly when the flag passed to UpdateData was true.
        SafeGameObject.SetActiveSafe(m_equipSprite.gameObject, m_isEquiped);
    }

    private void UpdateBGColor()
    {
        // Only a negative level turns the background gray, so a level-0 skill that is learnable
        // but not yet learned stays white.
        if ((int)m_skillItemData.level < 0)
        {
            m_bgSprite.color = Color.gray;
        }
        else
        {
            m_bgSprite.color = Color.white;
        }
    }
}
