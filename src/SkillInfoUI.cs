using UnityEngine;

/// <summary>
/// Skill detail window of the hero screen: icon, name, level, description and the level-dependent
/// effect text of the selected skill.
/// </summary>
public class SkillInfoUI : MonoBehaviour
{
    public UISprite icon;
    public UILabel skillName;
    public UILabel level;
    public UILabel describe;
    public UILabel info;        //当前等级效果

    public void refresh(SkillItem skill)
    {
        int id = skill.templateID;
        if (icon)
        {
            icon.spriteName = StaticSkill.Instance().getStr(id, "icon");
        }
        if (skillName)
        {
            skillName.text = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), id, "name");
        }
        if (level)
        {
            level.text = string.Format("Lv{0}", skill.level);
        }
        if (describe)
        {
            describe.text = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), id, "describe");
        }
        if (info)
        {
            info.text = SkillInfoManager.instance.GetInfo(id, skill.level);
        }
    }
}
