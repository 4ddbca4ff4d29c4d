using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Shop, payment through the phone bridge, daily and fortress tasks, activities, arcade and ads, on temporary PlayerPrefs.
[Collection("PlayerPrefs")]
public class ManagersTests : System.IDisposable
{
    const int GOLD = (int)GlobalDef.MoneyType.MONEY_GOLD;
    const int DIAMOND = (int)GlobalDef.MoneyType.MONEY_DIAMOND;

    public ManagersTests()
    {
        // Billing starts unpaid, so no test begins with purchases that succeed.
        AndroidJavaObject.SetBillingPaidForTest(false);
        // Singletons are dropped before the folder changes, and initData and readData then load
        // from the empty folder.
        MonoInstancePool.ResetAllInstance();
        PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "managers_" + System.Guid.NewGuid().ToString("N"));
        HeroManager.instance.initData();
        ShopManager.instance.readData();
    }

    // tables the tests filled go back to the shipped rows
    public void Dispose()
    {
        // The failure listener must not outlive the test that set it.
        ShopManager.instance.OnBuyFail = null;
        StaticDaily_quest.Instance().readData();
        StaticExpedition.Instance().readData();
        StaticAchievement.Instance().readData();
        AchievementDataManager.instance.LoadAllData();
    }

    static int Money(int type) { return UserData.instance.getMoney(type); }

    [Fact]
    public void RealMoneyPurchaseFailsUnpaidAndGrantsOnlyWhenPaid()
    {
        List<int> failed = new List<int>();
        ShopManager.instance.OnBuyFail = id => failed.Add(id);
        ShopItem item = ShopManager.instance.GetItem(700301);
        int diamond = Money(DIAMOND);

        ShopManager.instance.Buy(700301, CostType.Money);
        PlayerLoop.Step(1);    // the store answers a frame later
        Assert.Equal(new[] { 700301 }, failed);
        Assert.Equal(diamond, Money(DIAMOND));
        // After a failure the payment flag is cleared, or the second Buy below could be blocked.
        Assert.False(ShopManager.instance.isPaying);

        // the first-charge gift was already taken (its award refreshes the main city's icon)
        FirstChargeGiftManager.instance.bFirstCharge = false;
        AndroidJavaObject.SetBillingPaidForTest(true);
        ShopManager.instance.Buy(700301, CostType.Money);
        PlayerLoop.Step(1);
        // Unpaid again right away, so the paid state reaches no later step.
        AndroidJavaObject.SetBillingPaidForTest(false);
        // A paid purchase adds nothing to the failure list.
        Assert.Single(failed);
        Assert.Equal(diamond + (int)item.itemCount, Money(DIAMOND));
    }

    // one daily task: draw two generals, 100 gold
    static DailyTaskDataManager LotteryTask()
    {
        // One-row table: num 2 is the count of actions the task needs, and award_num 100 is the
        // gold it pays.
        StaticDaily_quest.Instance().ParseData("{\"1\": {\"type\": 11, \"num\": 2, \"award_type\": 8, \"award_id\": 0, \"award_num\": 100, \"level\": 1}}");
        DailyTaskDataManager tasks = DailyTaskDataManager.instance;
        // The task list is built after the table is parsed, so it holds only this row.
        tasks.MakeNewTaskList();
        return tasks;
    }

    [Fact]
    public void DailyTaskCompletesOnItsCountedActionPaysOnceAndFeedsTheAchievement()
    {
        // The notification may only turn on once the daily task completes, not on the first
        // counted action.
        StaticAchievement.Instance().ParseData("{\"1\": {\"target_id\": 1, \"achievement_type\": 8, \"num_1\": 1, \"num_2\": 0}}");
        AchievementDataManager.instance.LoadAllData();
        DailyTaskDataManager tasks = LotteryTask();
        int gold = Money(GOLD);

        tasks.DoDailyTask((int)GlobalDef.DailyTaskType.GENERAL_LOTTERY, 1);
        // One of two draws done, so no gold has been paid yet.
        Assert.Equal(gold, Money(GOLD));
        Assert.False(AchievementDataManager.instance.UpdateNotification());
        tasks.DoDailyTask((int)GlobalDef.DailyTaskType.GENERAL_LOTTERY, 1);
        // The third draw comes after completion and pays nothing more; gold ends at +100, not
        // +200.
        tasks.DoDailyTask((int)GlobalDef.DailyTaskType.GENERAL_LOTTERY, 1);
        Assert.Equal(gold + 100, Money(GOLD));
        Assert.True(AchievementDataManager.instance.UpdateNotification());
    }

    [Fact]
    public void VipThreeDoublesTheDailyTaskAward()
    {
        // Adding the experience listed for level 3 brings VIP to 3, which the next line checks.
        UserData.instance.addVipExp(VipDataManager.staticData.getInt(3, "exp"));
        Assert.Equal(3, (int)UserData.instance.vipLevel);
        DailyTaskDataManager tasks = LotteryTask();
        int gold = Money(GOLD);
        // A count of 2 completes the task in one call, and at VIP 3 the award is 100 × 2 = 200.
        tasks.DoDailyTask((int)GlobalDef.DailyTaskType.GENERAL_LOTTERY, 2);
        Assert.Equal(gold + 200, Money(GOLD));
    }

    [Fact]
    public void FortressTaskRunsOutItsTimeAndPaysItsGoldWhenEnded()
    {
        // GMResetTasks builds the tasks from this single expedition row.
        StaticExpedition.Instance().ParseData("{\"1\": {\"name\": \"\", \"describe\": \"\", \"quality\": 1, \"type1\": 0, \"type2\": 0, \"type3\": 0, \"type4\": 0}}");
        FortressTaskManager mng = FortressTaskManager.instance;
        mng.GMResetTasks();
        FortressTask task = mng.GetTask(0);
        Assert.Equal(FortressTaskStatus.New, task.currentStatus);

        mng.StartTask(0);
        // Called after StartTask; with it, seven seconds of waiting are enough for the task to
        // resolve.
        mng.SetTest();
        PlayerLoop.Wait(7);
        // Either outcome is accepted, and in both cases EndTask pays some gold.
        Assert.Contains(task.currentStatus, new[] { FortressTaskStatus.Success, FortressTaskStatus.Fail });

        int gold = Money(GOLD);
        mng.EndTask(0);
        Assert.Equal(FortressTaskStatus.END, task.currentStatus);
        Assert.True(Money(GOLD) > gold);
    }

    [Fact]
    public void EndlessAttemptsRunOutAndComeBackDailyWithTheActivityMultiplier()
    {
        EndLessManager endless = EndLessManager.instance;
        endless.Reset();
        // maxCount entries succeed and the next one is refused.
        for (int i = 0; i < endless.maxCount; i++)
            Assert.True(endless.EnterEndLess());
        Assert.False(endless.EnterEndLess());
        // Reset refills the attempts to maxCount.
        endless.Reset();
        Assert.Equal(endless.maxCount, endless.count);

        // With no activity the multiplier is 1.
        Assert.Equal(1, ActivityDataManager.getInstance().checkEndlessDoubleActivity());
        ElvoFen.Activity act = new ElvoFen.Activity();
        act.activityId = 1;
        act.type = (int)ActivityDataManager.ActivityType.EndlessDouble;
        // The multiplier is carried as the content string.
        act.content = "3";
        ActivityDataManager.getInstance().decode(new List<ElvoFen.Activity> { act });
        Assert.Equal(3, ActivityDataManager.getInstance().checkEndlessDoubleActivity());
        // Decoding an empty list clears the activity, so other tests see no double.
        ActivityDataManager.getInstance().decode(new List<ElvoFen.Activity>());
    }

    // A run past the best step: the day's range begins where the run began (best 10 less parameter 5, step 6),
    // not where the raised best would start the next run.
    [Fact]
    public void EndlessRunPastItsBestRecordsTheStepItBeganAt()
    {
        EndLessManager endless = EndLessManager.instance;
        endless.SetStatisticsData(0, 0, 0f, 0, 10);
        endless.SetStatisticsData(0, 0, 0f, 0, 8);
        // The range 6 through 13 is eight steps, one per step of the second run.
        Assert.Equal(13, (int)endless.highStep);
        Assert.Equal(6, endless.beginStepForDay);
        Assert.Equal(13, endless.endStepForDay);
    }

    [Fact]
    public void ArcadeRecordWaitsForUploadAndIsReadBack()
    {
        ArcadeManager arcade = ArcadeManager.instance;
        arcade.highScore = 1234;
        arcade.selectIdx = 2;
        arcade.needUpload = true;
        // UploadSuccess clears needUpload and stores the record that LoadLocalData reads below.
        arcade.UploadSuccess();

        arcade.highScore = 0;
        arcade.LoadLocalData();
        Assert.Equal(1234, (int)arcade.highScore);
        Assert.False(arcade.needUpload);
        Assert.Equal(2, arcade.player.selectIdx);
    }
}
