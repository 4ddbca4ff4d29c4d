using UnityEngine;
using System.Collections.Generic;
using ElvoFen;

/// <summary>
/// 服务器下发的活动列表；各系统按活动类型查询当前的加成。
/// 加成数值写在活动的 content 里，没写的按双倍算。
/// </summary>
public class ActivityDataManager
{
    // 活动类型(服务器 Activity.type)
    public enum ActivityType
    {
        FirstChargeDouble = 1,  // 首充双倍钻石
        Experience,             // 远征经验倍数
        EndlessDouble,          // 无尽奖励倍数
        LotteryDouble,          // 抽卡概率提升等级
        ReinforcementEquip,     // 强化经验加成(百分比)
        TrainAssistant,         // 培训中心经验加成(百分比)
    }

    static ActivityDataManager instance = new ActivityDataManager();

    public List<Content> activityContent = new List<Content>();
    public bool showUI;
    public bool showAfterSign;

    List<Activity> m_activities = new List<Activity>();
    List<int> m_drawedIds = new List<int>();
    bool m_firstChargeUsed;

    public static ActivityDataManager getInstance()
    {
        return instance;
    }

    // activityContent 以活动 id 为下标
    public void decode(List<Activity> list)
    {
        // Copies the list, so later changes to the caller's list don't change what GetValue sees.
        m_activities = new List<Activity>(list);
        activityContent.Clear();
        foreach (Activity act in m_activities)
        {
            // Pads with nulls so the activity id can be used as an index. Example: ids 2 and 5
            // give 6 entries, with 0, 1, 3 and 4 null.
            while (activityContent.Count <= act.activityId)
                activityContent.Add(null);
            // Drawn ids build up across decodes. A draw saved locally stays marked even when the
            // server reply says it isn't drawn.
            if (act.drawed && !m_drawedIds.Contains(act.activityId))
                m_drawedIds.Add(act.activityId);
            Content content = new Content();
            content.drawed = m_drawedIds.Contains(act.activityId);
            activityContent[act.activityId] = content;
        }
    }

    // 该类型活动的数值，没有这个活动返回 0
    int GetValue(ActivityType type, int defaultValue)
    {
        foreach (Activity act in m_activities)
        {
            // Only the first activity of the type counts. Content that doesn't parse as an integer
            // gives defaultValue. No activity at all gives 0.
            if (act.type != (int)type)
                continue;
            int value;
            return int.TryParse(act.content, out value) ? value : defaultValue;
        }
        return 0;
    }

    public bool checkFirstChargeActivity()
    {
        // True only when a first-charge activity is listed, its content is positive or unparsable,
        // and the bonus hasn't been used.
        return !m_firstChargeUsed && GetValue(ActivityType.FirstChargeDouble, 1) > 0;
    }

    public void updateFirstChargeActivity()
    {
        m_firstChargeUsed = true;
        SaveData();
    }

    public int checkExprienceActivity()
    {
        // A missing activity gives 0. The result is clamped to 1 so a multiplier keeps the base
        // amount.
        return Mathf.Max(1, GetValue(ActivityType.Experience, 2));
    }

    public int checkEndlessDoubleActivity()
    {
        return Mathf.Max(1, GetValue(ActivityType.EndlessDouble, 2));
    }

    public int checkLotterDoubleActivity()
    {
        // Not clamped, so this is 0 when there is no lottery activity.
        return GetValue(ActivityType.LotteryDouble, 2);
    }

    public int checkReinforcementEquip()
    {
        // Percent bonus: 0 without an activity, 100 when the content isn't a number.
        return GetValue(ActivityType.ReinforcementEquip, 100);
    }

    public float checkTrainAssistantActivity()
    {
        return GetValue(ActivityType.TrainAssistant, 100);
    }

    public void SaveData()
    {
        // ReadData must read back these same two keys.
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ACTIVITY], m_drawedIds.ToArray());
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ACTIVITY_FIRST_CHARGE_ACTIVITY], m_firstChargeUsed ? 1 : 0);
    }

    public void ReadData()
    {
        // Replaces the drawn ids, so content flags set by an earlier decode don't reflect it until
        // the next decode.
        m_drawedIds = new List<int>(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ACTIVITY]));
        m_firstChargeUsed = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ACTIVITY_FIRST_CHARGE_ACTIVITY]) == 1;
    }
}
