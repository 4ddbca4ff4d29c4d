using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 每日任务：每天从 StaticDaily_quest 里抽出当日任务，战斗和养成里的动作按类型计数，
/// 完成时按 award_type(2 精炼石 / 4 钻石 / 8 金币) 发一次奖励，VIP3 起翻倍。
/// </summary>
public class DailyTaskDataManager
{
    public static DailyTaskDataManager instance { get { return UserData.instance.m_dailyTaskMng; } }

    const int TASK_COUNT = 6;   // 每日任务数

    public List<DailyTaskItem> tasks = new List<DailyTaskItem>();
    public int killOnceCount;                   // 一次技能内的击杀数
    public int useGeneralSkillInOneGameCount;   // 本局战将大招次数

    static StaticDaily_quest staticData { get { return StaticDaily_quest.Instance(); } }

    string dataKey { get { return UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_TASK_DATAS]; } }

    // 老玩家的进度由随后的 readData 读出, 不能先用新任务覆盖
    public void InitData()
    {
        if (tasks.Count == 0 && !PlayerPrefsX.hasKey(dataKey))
            MakeNewTaskList();
    }

    // 每日刷新：按玩家等级可接的任务里随机挑，每种类型最多一个
    public void MakeNewTaskList()
    {
        List<int> pool = new List<int>();
        foreach (int id in staticData.allID)
        {
            // Only tasks at or below the player's level enter the pool.
            if (staticData.getInt(id, "level") <= (int)UserData.instance.level)
                pool.Add(id);
        }

        tasks.Clear();
        List<int> types = new List<int>();
        while (pool.Count > 0 && tasks.Count < TASK_COUNT)
        {
            int id = pool[Random.Range(0, pool.Count)];
            // A drawn id leaves the pool, and a repeated type is dropped, not redrawn. With fewer
            // than 6 types available, the list is shorter.
            pool.Remove(id);
            int type = staticData.getInt(id, "type");
            if (types.Contains(type))
                continue;
            types.Add(type);
            tasks.Add(CreateTask(tasks.Count, id));
        }
        // The new list is saved at once, replacing the stored progress.
        saveData();
    }

    // GM: 表里所有任务都接上
    public void CreateAllTasks()
    {
        tasks.Clear();
        // Every table row is added here, with no level or type limit.
        foreach (int id in staticData.allID)
            tasks.Add(CreateTask(tasks.Count, id));
        saveData();
    }

    DailyTaskItem CreateTask(int idx, int templateID)
    {
        DailyTaskItem item = new DailyTaskItem();
        item.idx = idx;
        item.templateID = templateID;
        item.total = staticData.getInt(templateID, "num");
        item.cur = 0;
        item.finished = false;
        return item;
    }

    public void DoDailyTask(int type, int count = 1)
    {
        bool changed = false;
        for (int i = 0; i < tasks.Count; i++)
        {
            DailyTaskItem item = tasks[i];
            if (item.finished || staticData.getInt(item.templateID, "type") != type)
                continue;
            // The count is added to every unfinished task of this type.
            item.cur = item.cur + count;
            tasks[i] = Progress(item);
            changed = true;
        }
        if (changed)
            saveData();
    }

    // 技能结束时记下这一次技能的击杀数(一次击杀多少)
    public void RecordKillOnce()
    {
        bool changed = false;
        for (int i = 0; i < tasks.Count; i++)
        {
            DailyTaskItem item = tasks[i];
            if (item.finished || staticData.getInt(item.templateID, "type") != (int)GlobalDef.DailyTaskType.KILL_SUM)
                continue;
            // KILL_SUM keeps the best single-skill kill count, not a running total. The counter is
            // reset after every call.
            if (killOnceCount > item.cur)
            {
                item.cur = killOnceCount;
                tasks[i] = Progress(item);
                changed = true;
            }
        }
        killOnceCount = 0;
        if (changed)
            saveData();
    }

    // 达成就发奖，只发一次
    DailyTaskItem Progress(DailyTaskItem item)
    {
        if (item.cur < item.total)
            return item;
        // Cur is capped at total, and finished is set before the award, so later calls skip this
        // task and the award is given once.
        item.cur = item.total;
        item.finished = true;

        int id = item.templateID;
        // Award_num is multiplied by the VIP factor. 50 with a factor of 2 gives 100.
        int num = staticData.getInt(id, "award_num") * VipDataManager.GetDailyTaskAwardFac();
        GlobalFunc.GetAward(staticData.getInt(id, "award_type"), staticData.getInt(id, "award_id"), num, true, null, GlobalDef.RewordType.DAILYTASK_REWORD);
        DataStatistics.instance.AddRecord(DataStatistics.StatisticsDataType.DailyTaskCount, 1);
        return item;
    }

    // 存成 templateID, cur, finished 三个一组
    public void saveData()
    {
        // Each task takes three ints, so 6 tasks are stored as 18.
        int[] arr = new int[tasks.Count * 3];
        for (int i = 0; i < tasks.Count; i++)
        {
            arr[i * 3] = tasks[i].templateID;
            arr[i * 3 + 1] = tasks[i].cur;
            arr[i * 3 + 2] = tasks[i].finished ? 1 : 0;
        }
        PlayerPrefsX.SetIntArray(dataKey, arr);
    }

    public void readData()
    {
        int[] arr = PlayerPrefsX.GetIntArray(dataKey);
        tasks.Clear();
        // The condition i + 2 < Length drops a trailing partial triple. Total is read from the
        // table again, not from the save.
        for (int i = 0; i + 2 < arr.Length; i += 3)
        {
            // Idx is reassigned in load order.
            DailyTaskItem item = CreateTask(tasks.Count, arr[i]);
            item.cur = arr[i + 1];
            item.finished = arr[i + 2] == 1;
            tasks.Add(item);
        }
    }
}
