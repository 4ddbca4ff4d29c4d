using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Player data and progression: heroes, bag, strengthen, skills, on temporary PlayerPrefs.
[Collection("PlayerPrefs")]
public class PlayerDataTests
{
    public PlayerDataTests()
    {
        // A fresh prefs folder per test, so heroes start from initData's defaults.
        PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "playerdata_" + System.Guid.NewGuid().ToString("N"));
        HeroManager.instance.initData();
    }

    [Fact]
    public void DrawnGeneralIsSavedAndReadBack()
    {
        HeroManager mng = HeroManager.instance;
        int before = mng.getGeneralCount();
        HeroData drawn = mng.DrawOneGeneral(100003);
        Assert.Equal(before + 1, mng.getGeneralCount());
        Assert.True(mng.hasHero(100003));

        // The save key is the property name followed by the general's index; the new general is
        // appended at the old count.
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_GENERAL] + (before);
        LocalGeneralData saved = new LocalGeneralData();
        saved.parseArrData(PlayerPrefsX.GetIntArray(key));
        Assert.Equal(drawn.guid, saved.guid);

        // consumed generals leave no stale save behind
        mng.removeHero(before);
        int idx;
        // With the last argument true, emptied slots also lose their saved key.
        mng.RemoveEmptyGeneral(0, out idx, true);
        Assert.False(PlayerPrefsX.hasKey(key));
    }

    [Fact]
    public void MaterialBagStacksRemovesAtZeroAndRoundTrips()
    {
        BagStruct bag = BagManager.instance.getMaterialBag();
        bag.addItem(new EquipMatItem(510002, 3), UDStatistics.DataKey.ItemByOther);
        // The same template id stacks into one item: 3 + 2 = 5.
        bag.addItem(new EquipMatItem(510002, 2), UDStatistics.DataKey.ItemByOther);
        Assert.Equal(5, (int)bag.getItemByTempID(510002).haveNum);

        // Snapshot taken before the stack is emptied, so parsing can bring it back.
        int[] arr = bag.serializeArrData();
        // Reaching zero removes the item instead of keeping an empty stack.
        bag.addToNum(510002, -5);
        Assert.Null(bag.getItemByTempID(510002));

        bag.parseArrData(arr, (int)BagManager.BagType.MAT);
        Assert.Equal(5, (int)bag.getItemByTempID(510002).haveNum);
    }

    [Fact]
    public void StrengthenNeverPassesTheCurrentMaximum()
    {
        HeroData general = HeroManager.instance.DrawOneGeneral(100002);
        int max = StrengthenDataManager.GetCurStrengthenMax();
        // Far more attempts than the cap allows; property 0 has to stop at the maximum.
        for (int i = 0; i < 100; i++)
        {
            StrengthenDataManager.DoStrengthen(general.guid, new Dictionary<int, int>());
        }
        Assert.True(StrengthenDataManager.instance.AllProMax(general.guid));
        Assert.Equal(max, StrengthenDataManager.instance.GetProValueByGeneralUid(general.guid, 0));
    }

    [Fact]
    public void SkillLevelsAndEquipListAreSavedAndLoaded()
    {
        HeroSkillDataSource skills = HeroSkillDataSource.instance;
        skills.LoadInitData();
        int first = skills.EquipSkill[0];
        skills.SaveSkillLevelByID(first, 3);
        // LoadData has to bring back the level that was just saved.
        skills.LoadData();
        Assert.Equal(3, (int)skills.AllHeroSkill[first]);
        // The equip list keeps its fixed length after a load.
        Assert.Equal(HeroSkillDataSource.EQUIP_SKILL_NUM, skills.EquipSkill.Count);
    }
}
