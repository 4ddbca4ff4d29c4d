using UnityEngine;

//技能说明: 技能表info列, 其中{0}替换成该等级的数值
public class SkillInfoManager
{
    private static SkillInfoManager mInstance;
    public static SkillInfoManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new SkillInfoManager();
            }
            return mInstance;
        }
    }

    public string GetInfo(int skillId, int level)
    {
        return GetInfo(skillId, level, false);
    }

    //isNext: 下一级的说明, 数值显示为绿色
    public string GetInfo(int skillId, int level, bool isNext)
    {
        string info = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "info");
        float baseValue = StaticSkill.Instance().getFloat(skillId, "info_value");
        float grow = StaticSkill.Instance().getFloat(skillId, "info_grow");
        // A negative info_value means the text holds no number and is returned unformatted.
        if (baseValue < 0)
        {
            return info;
        }
        // Level 1 shows the base value: base 10, grow 2, level 3 gives 14. A negative grow counts
        // as 0.
        float value = baseValue + Mathf.Max(0, grow) * (level - 1);
        return string.Format(info, isNext ? UITools.AddColorToText(Color.green, value.ToString()) : value.ToString());
    }
}
