using UnityEngine;

//技能实例: 等级, 冷却, AI优先级
public class SkillItem
{
    public int templateID;
    public int level = 1;
    public bool active = true;
    public SkillData data;
    public int priority;

    private float baseCD;
    private float cdPercent;
    private float cdNum;
    private float nextReadyTime;

    public SkillItem(int id)
    {
        templateID = id;
        data = SkillData.GetData(id);
        baseCD = Mathf.Max(0, StaticSkill.Instance().getFloat(id, "cd"));
    }

    public float GetRange()
    {
        return data != null ? data.range_R : 0;
    }

    //冷却时间(受攻速buff影响)
    public float GetCD()
    {
        // The percent cut comes first, then the flat seconds, never below 0: cd 10, 20% and 1 give
        // 7.
        return Mathf.Max(0, baseCD * (1 - cdPercent / 100f) - cdNum);
    }

    public bool IsReady()
    {
        return active && Time.time >= nextReadyTime;
    }

    public void OnSkill()
    {
        // The cooldown is fixed at cast time; later buff changes do not alter a running cooldown.
        nextReadyTime = Time.time + GetCD();
        // Casting resets the AI priority.
        priority = 0;
    }

    public void AddPriority()
    {
        priority++;
    }

    //额外冷却
    public void SetCDMore(float time)
    {
        // Extra time is added to the end of a running cooldown, or counted from now if the skill
        // is already ready.
        nextReadyTime = Mathf.Max(nextReadyTime, Time.time) + time;
    }

    public void SetCDByBuff(float percent, float num)
    {
        cdPercent = percent;
        cdNum = num;
    }

    public void ResetCD()
    {
        // 0 makes IsReady true at once while active.
        nextReadyTime = 0;
    }
}
