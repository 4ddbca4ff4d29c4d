using System.IO;
using UnityEngine;
using Xunit;

// Game windows: the dungeon panel's sweep, on temporary PlayerPrefs.
[Collection("PlayerPrefs")]
public class WindowsTests
{
    [Fact]
    public void SweepSpendsACountAndStaminaAndGrantsTheLevelGold()
    {
        PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "windows_" + System.Guid.NewGuid().ToString("N"));
        MonoInstancePool.ResetAllInstance();
        HeroManager.instance.initData();
        new GameObject("UIRoot").AddComponent<UICamera>();    // the reward panel goes under the UI camera
        bool clearLevel = GlobalData.clearLevel;
        GlobalData.clearLevel = true;

        UserData user = UserData.instance;
        DungeonDataManager.GetStaticData(360001).star = 3;
        user.SetClearLevel(2);
        user.stamina = 10;
        int gold = user.gold;
        int energy = DungeonItem.GetData(360001).energy;

        UIDungeonInfo info = SceneTable.Add<UIDungeonInfo>(new GameObject("DungenInfo"));
        info.SetData(360001);
        info.BtnSweep();

        Assert.Equal(1, (int)user.clearLevelCount);
        Assert.Equal(10 - energy, (int)user.stamina);
        Assert.Equal(gold + StaticDungeon.Instance().getInt(360001, "max_drop1") + DungeonItem.GetData(360001).giftMoney, (int)user.gold);

        // no sweep count left: nothing is spent
        user.SetClearLevel(0);
        info.BtnSweep();
        Assert.Equal(10 - energy, (int)user.stamina);
        GlobalData.clearLevel = clearLevel;
    }
}
