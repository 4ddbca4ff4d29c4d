/*
 * Shows one equipped skill slot. UpdateData displays the skill's icon and stone cost, or hides the
 * icon and shows "?" when the item is null. A click passes the slot index set by SetManager to the
 * controller. SetManager must run before any click.
 */
using UnityEngine;

public class SkillUpgradeEquipSkillBtn : MonoBehaviour
{
    [SerializeField] private UISprite m_skillIcon;
    [SerializeField] private UILabel m_skillCost;
    /// <summary>
    /// click - show change equip skill window，can not change,just show data
    /// </summary>
    private SkillItem m_skillItemData;
    private SkillUpgradeController m_skillUpgradeController;
    /// <summary>
    /// Stays -1 until SetManager assigns this button its slot index.
    /// </summary>
    private int m_equipIndex = -1;

    public void SetManager(SkillUpgradeController controller, int _equipIndex)
    {
        m_skillUpgradeController = controller;
        m_equipIndex = _equipIndex;
    }
    public void UpdateData(SkillItem _data)
    {
        m_skillItemData = _data;
        UpdateUI();
    }

    /// <summary>
    /// Private, but reached by the UI event system through its message name.
    /// </summary>
    private void OnClick()
    {
        m_skillUpgradeController.OnEquipSkillClick(m_equipIndex);
    }

    private void UpdateUI()
    {
        UpdateSkillIcon();
        UpdateSkillCost();
    }

    private void UpdateSkillIcon()
    {
        if (m_skillItemData == null)
        {
            SafeGameObject.SetActiveSafe(m_skillIcon.gameObject, false);
        }
        else
        {
            SafeGameObject.SetActiveSafe(m_skillIcon.gameObject, true);
            m_skillIcon.spriteName = m_skillItemData.data.icon;
        }
    }

    private void UpdateSkillCost()
    {
        if (m_skillItemData == null)
        {
            m_skillCost.text = "?";
        }
        else
        {
            m_skillCost.text = m_skillItemData.data.costSkillStone.ToString();
        }
    }
}
