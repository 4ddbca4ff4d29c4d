/*
 * Shows a special skill's level text and icon each time SkillItemData is assigned. A click reports
 * that item to the controller as a SpecialSkill selection, so SetManager must be called before any
 * click.
 */
using UnityEngine;

public class SkillUpgradeGestureSkillBtn : MonoBehaviour
{
    /// <summary>
    /// skillLevel : index + 1
    /// </summary>
    [SerializeField]
    private UILabel m_skillLevel;
    [SerializeField]
    private UISprite m_skillIcon;
    private SkillItem m_skillItemData;
    private SkillUpgradeController m_skillUpgradeController;

    public SkillItem SkillItemData
    {
        set
        {
            m_skillItemData = value;
            UpdateUI();
        }
    }

    public void SetManager(SkillUpgradeController controller)
    {
        m_skillUpgradeController = controller;
    }

    private void OnClick()
    {
        m_skillUpgradeController.OnSkillSelected(m_skillItemData, SkillUpgradeDataSource.SkillDataType.SpecialSkill);
    }

    private void UpdateUI()
    {
        UpdateSkillLevel();
        UpdateSkillIcon();
    } 

    private void UpdateSkillLevel()
    {
        int lv = m_skillItemData.level;
        string text;
        // Unlike SkillUpgradeDetailCard, any level of 0 or below shows only the learnable text,
        // without the realm.
        if (lv > 0)
        {
            text = "[FF9B39]Lv:[-]" + lv.ToString();
        }
        else
        {
            text = "可学习";
        }
        m_skillLevel.text = text;
    }

    private void UpdateSkillIcon()
    {
        m_skillIcon.spriteName = m_skillItemData.data.icon;
    }
}
