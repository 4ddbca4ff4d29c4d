using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 远征任务：每日刷出一组任务，派两名伙伴出发，按秒倒计时，到时出结果，领奖后任务结束；
/// 结束的任务在当日可换次数内补一个新的。
/// </summary>
public class FortressTaskManager : MonoBehaviour
{
    public static FortressTaskManager instance { get { return MonoInstancePool.getInstance<FortressTaskManager>(true); } }

    public static string changeTaskKey = "expedition_change_count";   // 当日还能补充新任务的次数

    const int TASK_COUNT = 6;
    const int DAILY_CHANGE_COUNT = 6;
    const int TEST_SECONDS = 5;

    public List<FortressTask> Tasks = new List<FortressTask>();
    public int currentTaskId;
    public bool isDirty = true;
    public bool heroIsDirty = true;
    public bool TestOn = false;

    string dataKey { get { return UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_EXPEDITIONTASK]; } }

    void Start()
    {
        // The first tick comes after one second and then every second; time passes only while this
        // object runs.
        InvokeRepeating("UpdateTimer", 1f, 1f);
    }

    public void StopTaskTimer()
    {
        CancelInvoke("UpdateTimer");
    }

    // 每秒走一次进行中的任务，到时出结果
    void UpdateTimer()
    {
        bool finished = false;
        foreach (FortressTask task in Tasks)
        {
            if (task.currentStatus != FortressTaskStatus.InProgress)
                continue;
            // SecondLeft counts whole seconds, so each tick takes off one.
            task.SecondLeft = task.SecondLeft - 1;
            task.isDirty = true;
            isDirty = true;
            if (task.SecondLeft <= 0)
            {
                // Clamped to 0 before FinishTask, so the task never shows negative time.
                task.SecondLeft = 0;
                task.FinishTask();
                finished = true;
            }
        }
        if (finished)
        {
            // Saved only when a task finished, not on every countdown tick.
            SaveData();
            UpdateMainMenuMessage();
        }
    }

    public FortressTask GetTask(int id)
    {
        foreach (FortressTask task in Tasks)
        {
            if (task.id == id)
                return task;
        }
        return null;
    }

    // 在还显示着的任务里排第几
    public int GetShowIndex(int taskId)
    {
        int index = 0;
        foreach (FortressTask task in Tasks)
        {
            if (task.id == taskId)
                break;
            if (task.currentStatus != FortressTaskStatus.END)
                index++;
        }
        // Unknown ids count every task that has not ended; the result is capped at TASK_COUNT - 1,
        // i.e. 5.
        return Mathf.Min(index, TASK_COUNT - 1);
    }

    public FortressTaskStatus GetTaskStatusByHeroGuid(int guid)
    {
        foreach (FortressTask task in Tasks)
        {
            // Each task holds two hero slots; the first task holding the guid wins, and a guid in
            // no task reads as New.
            if (task.activeHeroIds[0] == guid || task.activeHeroIds[1] == guid)
                return task.currentStatus;
        }
        return FortressTaskStatus.New;
    }

    public bool SetCurrentTaskHero(int guid)
    {
        FortressTask task = GetTask(currentTaskId);
        // No current task means the hero is not added.
        return task != null && task.AddHero(guid);
    }

    public void CancelCurrentTaskHero(int guid)
    {
        FortressTask task = GetTask(currentTaskId);
        if (task != null)
            task.CancelHero(guid);
    }

    public void ChooseCurrentFitHero(List<int> guidList, out int hero1, out int hero2)
    {
        // Both stay 0 when there is no current task.
        hero1 = 0;
        hero2 = 0;
        FortressTask task = GetTask(currentTaskId);
        if (task != null)
            task.ChooseFitHero(guidList, out hero1, out hero2);
    }

    public void StartTask(int taskId)
    {
        FortressTask task = GetTask(taskId);
        if (task == null)
            return;
        task.Start();
        isDirty = true;
        SaveData();
    }

    // 领完奖，任务结束
    public void EndTask(int taskId)
    {
        FortressTask task = GetTask(taskId);
        if (task == null)
            return;
        task.End();
        isDirty = true;
        heroIsDirty = true;
        SaveData();
        UpdateMainMenuMessage();
    }

    // 用一个新任务替换
    public void ChangeTask(int taskId, bool bSave)
    {
        for (int i = 0; i < Tasks.Count; i++)
        {
            if (Tasks[i].id == taskId)
            {
                // Heroes are released before the task is replaced, so they are free again.
                Tasks[i].ResetHero(true);
                // The new task keeps the id and position and uses the position as its random key.
                Tasks[i] = CreateTask(taskId, i);
                break;
            }
        }
        isDirty = true;
        if (bSave)
            SaveData();
    }

    FortressTask CreateTask(int id, int randomKey)
    {
        FortressTask task = new FortressTask();
        task.id = id;
        int[] ids = StaticExpedition.Instance().allID;
        LocalExpeditionTaskData data = new LocalExpeditionTaskData();
        data.dataId = ids[Random.Range(0, ids.Length)];
        data.status = (int)FortressTaskStatus.NotStart;
        // -1 marks an empty hero slot.
        data.heroIds[0] = -1;
        data.heroIds[1] = -1;
        data.secondCost = task.randomTimeCost(out data.awardRate, randomKey);
        HeroData mainHero = HeroManager.instance.getMainHero();
        // Level limit follows the main hero, or 1 when there is none.
        data.levelLimit = mainHero != null ? (int)mainHero.level : 1;
        task.ParseLocalData(data);
        return task;
    }

    // 每日刷新：没在进行和待领奖的任务全部换新，补充次数重置
    public void ResetTasks()
    {
        // With an empty expedition table no task can be made, so nothing changes.
        if (StaticExpedition.Instance().allID.Length == 0)
            return;
        for (int i = 0; i < TASK_COUNT; i++)
        {
            // Grows the list to TASK_COUNT; tasks in progress or waiting for reward are kept as
            // they are.
            if (i >= Tasks.Count)
                Tasks.Add(CreateTask(i, i));
            else if (Tasks[i].currentStatus == FortressTaskStatus.NotStart || Tasks[i].currentStatus == FortressTaskStatus.END)
                ChangeTask((int)Tasks[i].id, false);
        }
        // The daily replacement count starts again at DAILY_CHANGE_COUNT.
        PlayerPrefsX.SetInt(changeTaskKey, DAILY_CHANGE_COUNT);
        isDirty = true;
        heroIsDirty = true;
        SaveData();
    }

    // GM：全部任务重来，派出的伙伴都放回
    public void GMResetTasks()
    {
        // Heroes are released before the list is cleared, so no hero stays marked as sent.
        foreach (FortressTask task in Tasks)
            task.ResetHero(true);
        Tasks.Clear();
        ResetTasks();
    }

    // GM：进行中的任务几秒后出结果
    public void SetTest()
    {
        foreach (FortressTask task in Tasks)
        {
            // Only shortens remaining time, never lengthens it.
            if (task.currentStatus == FortressTaskStatus.InProgress && task.SecondLeft > TEST_SECONDS)
                task.SecondLeft = TEST_SECONDS;
        }
        isDirty = true;
    }

    // VIP 变化后重算剩余时间
    public void UpdateVip()
    {
        foreach (FortressTask task in Tasks)
        {
            if (task.currentStatus == FortressTaskStatus.NotStart || task.currentStatus == FortressTaskStatus.InProgress)
                task.ParseLocalData(task.LocalData());
        }
        isDirty = true;
    }

    // 主界面远征按钮：有可领奖的任务就亮红点
    public void UpdateMainMenuMessage()
    {
        if (MainMenuManager.instance == null)
            return;
        bool hasResult = false;
        foreach (FortressTask task in Tasks)
        {
            // Success or Fail means a reward is waiting.
            if (task.currentStatus == FortressTaskStatus.Success || task.currentStatus == FortressTaskStatus.Fail)
                hasResult = true;
        }
        MainMenuManager.instance.setNewMsg((int)GlobalDef.UIState.UI_FORTRESS_WINDOW, hasResult);
    }

    public void SaveData()
    {
        List<int> list = new List<int>();
        foreach (FortressTask task in Tasks)
            list.AddRange(task.LocalData().serializeArrData());
        // Each task's serialized data must be exactly 8 ints, because ReadData reads them back 8
        // at a time.
        PlayerPrefsX.SetIntArray(dataKey, list.ToArray());
    }

    public void ReadData()
    {
        Tasks.Clear();
        int[] arr = PlayerPrefsX.GetIntArray(dataKey);
        // A trailing part shorter than 8 ints is ignored; 50 ints load 6 tasks.
        for (int i = 0; i + 8 <= arr.Length; i += 8)
        {
            int[] one = new int[8];
            System.Array.Copy(arr, i, one, 0, 8);
            LocalExpeditionTaskData data = new LocalExpeditionTaskData();
            data.parseArrData(one);
            FortressTask task = new FortressTask();
            // Ids are reassigned in load order, so after loading an id equals its list index.
            task.id = Tasks.Count;
            task.ParseLocalData(data);
            Tasks.Add(task);
        }
        if (Tasks.Count == 0)
            ResetTasks();
        isDirty = true;
        heroIsDirty = true;
    }
}
