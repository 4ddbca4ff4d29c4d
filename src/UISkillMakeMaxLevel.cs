/*
 * Shows a max-level upgrade offer: the skill icon, the same cost on two labels, and a localized
 * message. UpdateUI fills the UI_TEXT_SKILL_UPGRADE_MAX_LEVEL text with the colour tag, skill
 * name, colour tag again and maximum level, in that order, so the localized string's placeholders
 * 0 to 3 must expect them in that order.
 */
using UnityEngine;

public class UISkillMakeMaxLevel : MonoBehaviour {
    [SerializeField]
    private UISprite costIcon;
    [SerializeField]
    private UILabel costNum;
    [SerializeField]
    private UISprite skillIcon;
    [SerializeField]
    private UILabel skillUpgradeInfo;
    [SerializeField]
    private UISprite btnCostIcon;
    [SerializeField]
    private UILabel btnCostNum;

    private string UPGRADE_FONT_COLOR = "[FAFC04]";

    void Start()
    {
    }

    void Update()
    {
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    public void UpdateUI(SkillItem _skillItem, int maxLvl, int cost)
    {
        costNum.text = cost.ToString();
        btnCostNum.text = cost.ToString();
        skillIcon.spriteName = _skillItem.data.icon;

        string skillUpgradeInfoStr = TextDataManager.GetText("UI_TEXT_SKILL_UPGRADE_MAX_LEVEL");
        skillUpgradeInfo.text = string.Format(skillUpgradeInfoStr, UPGRADE_FONT_COLOR, _skillItem.data.name, UPGRADE_FONT_COLOR, maxLvl);
    }
}
