/*
 * Cheat and debug panel: each public method is a button handler that alters player data, level
 * progress or debug switches. Many handlers end with saveData, which asks LocalData to persist.
 * Some read numbers from the UIInput fields with Int32.Parse. Toggle handlers flip a shared flag
 * on a manager or GlobalData and relabel an optional UILabel with the action the next click will
 * take. GMHeroInfo, further down, rebuilds the main hero's stat labels every frame.
 */
using UnityEngine;

public class GM : MonoBehaviour
{
    /// <summary>
    /// addGeneral, AddItemById and SetEndlessLevel parse these inputs with Int32.Parse, so empty or
    /// non-numeric text throws FormatException. BtnChangeChannel uses channelID's raw text.
    /// </summary>
    public UIInput generalID;
    public UIInput itemID;
    public UIInput endlessLevel;
    public UIInput channelID;

    /// <summary>
    /// Every label below is optional: each is null-checked before its text is set.
    /// </summary>
    [SerializeField]
    UILabel testFortressTaskLabel;
    [SerializeField]
    UILabel payDebugLabel;
    [SerializeField]
    UILabel sdkDebugLabel;
    

    /// <summary>
    /// Local copy of the hit-log switch that is pushed to LevelGM. It starts false on every new
    /// panel instance, whatever LevelGM currently holds.
    /// </summary>
    bool isLogByPlayerHit = false;

    [SerializeField]
    UIInput remoteHost;
    [SerializeField]
    UILabel remoteTxt;

    [SerializeField]
    UILabel ProductPriceMinTxt;
    
    [SerializeField]
    UILabel treasureEnableState;

    /// <summary>
    /// Syncs the remote-log label and fills the channel input with the current channel id, so
    /// BtnChangeChannel starts editing from the live value.
    /// </summary>
    void Start()
    {
        UpdateRemoteLog();

		channelID.value = ChannelMgr.GetInstance ().getChannelId ();
    }

    /// <summary>
    /// Runs on every activation, not only the first, so the price label matches
    /// GlobalData.bUsePriceMin each time the panel is shown.
    /// </summary>
    void OnEnable()
    {
        UpdateProductPriceMin();
    }

    //////////////////////////////////测试专用代码//////////////////////////////
    public void addMoney()
    {
        int new_money = 500000000;
        UserData.instance.addMoney(GlobalDef.MoneyType.GOLD_COIN, new_money, UDStatistics.DataKey.GoldByOther);
        saveData();
    }

    public void addDiamond()
    {
        int new_money = 5000;
        UserData.instance.addMoney(GlobalDef.MoneyType.DIAMOND, new_money, UDStatistics.DataKey.GemByOther);
        saveData();
    }

    public void clearData()
    {
        PlayerPrefsX.DeleteAll();
        saveData();
    }

    /// <summary>
    /// Shared persistence step. Not every handler calls it; LockAllMission, AddItemById and the PvP
    /// money buttons, for example, don't.
    /// </summary>
    public void saveData()
    {
        LocalData.instance().SaveData();
    }

    public void addGeneral()
    {
        int generalId = System.Int32.Parse(generalID.value);
        // Zero and negative ids are ignored, and nothing is saved.
        if(generalId > 0)
        {
            MonoInstancePool.getInstance<HeroManager>().DrawOneGeneral(generalId);
            MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
            saveData();
        }
    }

    //等级提升
    public void LevelUp()
    {
        HeroData mainHero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        // The level is raised before checkFunction runs, so the feature check sees the new level.
        // The hero is then saved on its own before the general save.
        mainHero.LevelUp((int)mainHero.level + 1);
        MainMenuManager.instance.checkFunction(); //检测功能开启
        MonoInstancePool.getInstance<HeroManager>().saveMainHero();
        saveData();
    }

    //清空钻石
    public void ClearDiamond()
    {
        // Subtracts exactly the current balance, going through subMoney rather than assigning
        // zero. For example, 1200 diamonds gives subMoney(1200), leaving 0.
        int money = UserData.instance.getMoney(GlobalDef.MoneyIdx.DIAMOND);
        UserData.instance.subMoney(GlobalDef.MoneyIdx.DIAMOND, money);
        saveData();
    }

    //清空金币
    public void ClearGold()
    {
        int myMoney = UserData.instance.getMoney(GlobalDef.MoneyIdx.GOLD_COIN);
        UserData.instance.subMoney(GlobalDef.MoneyIdx.GOLD_COIN, myMoney);
        saveData();
    }

    //开启所有关卡
    public void UnlockAllMission()
    {
        // Besides unlocking every dungeon, this also closes all tutorial guides, and it does so
        // first.
        MonoInstancePool.getInstance<GuideLocalData>().closeGuide = true;
        MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();

        DungeonDataManager.instance.UnlockAllDungeon();
        saveData();
    }

    //关闭所有关卡
    public void LockAllMission()
    {
        DungeonDataManager.instance.LockAllDungeon();
    }

    //开启下一关
    public void UnlockNextMission()
    {
        DungeonDataManager dm = DungeonDataManager.instance;
        // Gives the dungeon at lastDungeonID a random star rating and unlocks that same id.
        // isDirty is set before the save.
        dm.SetRandomStar((int)dm.lastDungeonID);
        dm.UnlockDungeon((int)dm.lastDungeonID);
        dm.isDirty = true;
        saveData();
    }

    public void MaxHealth()
    {
        // Health is not raised: damage is switched off through EnableHurt. With no player present,
        // nothing happens and nothing is saved. SetToNormal turns damage back on.
        if (Game.myPlayer != null)
        {
            Game.myPlayer.EnableHurt = false;
            saveData();
        }
        
    }

    public void MaxDamage()
    {
        Game.myPlayer.GMAttackOn = true;
        saveData();
    }

    public void ResetDamage()
    {
        Game.myPlayer.GMAttackOn = false;
        saveData();
    }

    public void SetToNormal()
    {
        if (Game.myPlayer != null)
        {
            Game.myPlayer.EnableHurt = true;
            saveData();
        }
    }

    //添加锻造->道具
    public void AddForgeItem()
    {
        // The loop runs 510005 - 510001 + 1 = 5 times, adding one material of each template id
        // from 510001 to 510005.
        for (int i = 0; i < (510005 - 510001 + 1); i++)
        {
            EquipMatItem item = new EquipMatItem();
            item.templateID = 510001 + i;
            item.addNum(1);
            BagManager.instance.getMaterialBag().addItem(item, UDStatistics.DataKey.ItemByOther);
        }
        saveData();
    }
    #region   //////////////////////////GM相关/////////////////////////////

    //通过道具ID 直接赠送
    public void AddItemById()
    {
        int itemId = System.Int32.Parse(itemID.value);
        // The award is granted without a saveData call.
        GlobalFunc.GetAward(itemId);
    }

    //自杀
    public void KillSelf()
    {
        if (Game.myPlayer != null)
        {
            // Damage is re-enabled first, undoing MaxHealth, so the following 100000-point hit is
            // applied.
            Game.myPlayer.EnableHurt = true;
            Game.myPlayer.OnHit(100000, GlobalDef.enHitType.HIT_TYPE_NONE, null, false);
        }
        saveData();
    }

    //武将自杀
    public void KillGenral()
    {
        if (Game.myGeneral != null)
        {
            // The general's damage switch is not touched here, unlike KillSelf.
            Game.myGeneral.OnHit(100000, GlobalDef.enHitType.HIT_TYPE_NONE, null, false);
        }
        saveData();
    }

    //删除冗余武将
    public void RemoveUnusedGenerals()
    {
        HeroManager.instance.RemoveUnusedGeneral();
    }

    #endregion

    //删除所有时装
    public void RemoveAllFashion()
    {
        FashionManager.instance.GMRemoveAllFashion();
    }

    //重置无尽挑战次数
    public void ResetEndlessCount()
    {
        EndLessManager.instance.ResetCount();
        saveData();
    }

    //设置无尽之塔进度
    public void SetEndlessLevel()
    {
        int targetId = System.Int32.Parse(endlessLevel.value);
        // Ids of zero or below return before anything changes or is saved.
        if (targetId <= 0) return;
        EndLessCtrl.GoToStep(targetId);
        saveData();
    }

    //连击达到最大
    public void MaxCombo()
    {
        if (ComboCtrl.instance != null)
        {
            // The combo is only added when a ComboCtrl instance exists, but the save runs either
            // way.
            ComboCtrl.instance.AddCombo(9999999);
        }
        saveData();
    }

    //升级武将
    public void UpdateGeneralLevel()
    {
        HeroData general = HeroManager.instance.getGeneralHero();
        Debug.Log("1");
        // With no general, only the save happens.
        if (general != null)
        {
            Debug.Log("2");
            general.LevelUp((int)general.level + 1);
        }
        saveData();
    }

    //添加1000点武将熟练度
    public void AddGeneralExp_1()
    {
        HeroData general = HeroManager.instance.getGeneralHero();
        if (general != null)
        {
            // Neither experience button calls saveData.
            general.AddExp(1000);
        }
    }

    //添加10000点武将熟练度
    public void AddGeneralExp_2()
    {
        HeroData general = HeroManager.instance.getGeneralHero();
        if (general != null)
        {
            general.AddExp(10000);
        }
    }

    //远征测试
    public void TestFortressTask()
    {
        // SetTest runs only when the test switch turns on. The label then shows the text for the
        // opposite action.
        FortressTaskManager.instance.TestOn = !FortressTaskManager.instance.TestOn;
        if (FortressTaskManager.instance.TestOn)
        {
            FortressTaskManager.instance.SetTest();
        }
        if (testFortressTaskLabel)
        {
            testFortressTaskLabel.text = FortressTaskManager.instance.TestOn ? "关闭远征测试" : "开启远征测试";
        }
        saveData();
    }

    //vip等级提升
    public void VipLevelUp()
    {
        // The VIP level stops at 8. For example, level 3 becomes 4, and vipExp is set to the "exp"
        // value of row 4 in the VIP table before addVipExp(0) runs. At 8, only the head-setting
        // list refresh happens.
        if ((int)UserData.instance.vipLevel < 8)
        {
            UserData.instance.vipLevel++;
            UserData.instance.vipExp = VipDataManager.staticData.getInt((int)UserData.instance.vipLevel, "exp");
            UserData.instance.addVipExp(0);

            saveData();
        }
        HeadSetting.instance.UpdateGotListOld();
    }

    public void CreateAllDailyTasks()
    {
        DailyTaskDataManager.instance.CreateAllTasks();
        saveData();
    }

    //GM作弊 购买道具的时候直接获得物品
    public void SetPayDebug()
    {
        // isPaying is cleared before the toggle. The SDK debug mode follows PayDebug here, but
        // SetSdkDebug drives the same mode from SdkDebug, so whichever button was clicked last
        // decides it.
        ShopManager.instance.isPaying = false;
        ShopManager.instance.PayDebug = !ShopManager.instance.PayDebug;
        AndroidScript.instance.SetSdkDebugMode(ShopManager.instance.PayDebug);
        if (payDebugLabel)
        {
            payDebugLabel.text = ShopManager.instance.PayDebug ? "正常购买" : "购买直接成功";
        }
    }

    //GM打印SDK调试信息
    public void SetSdkDebug()
    {
        ShopManager.SdkDebug = !ShopManager.SdkDebug;
        AndroidScript.instance.SetSdkDebugMode(ShopManager.SdkDebug);
        if (sdkDebugLabel)
        {
            sdkDebugLabel.text = ShopManager.SdkDebug ? "关闭SDK调试" : "开启SDK调试";
        }
    }

    public void BtnGameWin()
    {
        // A win is triggered with 0f and a loss with 0.5f. Either way the panel hides itself
        // afterwards.
        GameCtrl.instance.GameWin(0f);
        SafeGameObject.SetActiveSafe(gameObject, false);

    }

    public void BtnGameLose()
    {
        GameCtrl.instance.GameLose(0.5f);
        SafeGameObject.SetActiveSafe(gameObject, false);
    }


    public void BtnSetPlayerHitLog ()
    {
        isLogByPlayerHit = !isLogByPlayerHit;
        LevelGM.SetLog(isLogByPlayerHit);
    }

    public void BtnClearPlayerHit()
    {
        LevelGM.ClearLog();
    }

    public void BtnChangeChannel ()
    {
        // The input text is passed on unchecked.
        ChannelMgr.GetInstance ().setChannelId (channelID.value);
    }
    public void BtnAddPvpMoney()
    {
        int new_money = 5000;
        // The 5000 PvP money is recorded under UserFight and not followed by saveData.
        UserData.instance.addMoney(GlobalDef.MoneyType.PVP_MONEY, new_money, UDStatistics.DataKey.UserFight);
    }

    public void BtnClearPvpMoney()
    {
        int myMoney = UserData.instance.getMoney(GlobalDef.MoneyIdx.PVP_MONEY);
        UserData.instance.subMoney(GlobalDef.MoneyIdx.PVP_MONEY, myMoney);
    }

    /// <summary>
    /// Looks up the main hero's equipped item of the given type. An empty slot is silently skipped.
    /// The six buttons below map 01 to 06 onto weapon, body, leg, hand, boot and jewelry.
    /// </summary>
    void UpgradeEquip(GlobalDef.EquipmentTpye tp)
    {
        EquipmentItem item = HeroManager.instance.getMainHero().equipmentList.GetItemByType(tp);
        if (item != null)
        {
            item.TestAddLevel();
        }
    }


    /// <summary>
    /// Same lookup as UpgradeEquip, but raises the item's step level instead of its level.
    /// </summary>
    void AddStepLevel(GlobalDef.EquipmentTpye tp)
    {
        EquipmentItem item = HeroManager.instance.getMainHero().equipmentList.GetItemByType(tp);
        if (item != null)
        {
            item.TestAddStepLevel(); 
        }   
        
    }

    public void BtnUpgradeEquip01()
    {
        UpgradeEquip(GlobalDef.EquipmentTpye.E_WEAPON);
    }

    public void BtnUpgradeEquip02()
    {
        UpgradeEquip(GlobalDef.EquipmentTpye.E_BODY);
    }

    public void BtnUpgradeEquip03()
    {
        UpgradeEquip(GlobalDef.EquipmentTpye.E_LEG);
    }

    public void BtnUpgradeEquip04()
    {
        UpgradeEquip(GlobalDef.EquipmentTpye.E_HAND);
    }

    public void BtnUpgradeEquip05()
    {
        UpgradeEquip(GlobalDef.EquipmentTpye.E_BOOT);
    }

    public void BtnUpgradeEquip06()
    {
        UpgradeEquip(GlobalDef.EquipmentTpye.E_JEWELRY);
    }


    public void BtnAddStepLevel01()
    {   
        AddStepLevel(GlobalDef.EquipmentTpye.E_WEAPON);
    }

    public void BtnAddStepLevel02()
    {
        AddStepLevel(GlobalDef.EquipmentTpye.E_BODY);
    }

    public void BtnAddStepLevel03()
    {
        AddStepLevel(GlobalDef.EquipmentTpye.E_LEG);
    }

    public void BtnAddStepLevel04()
    {
        AddStepLevel(GlobalDef.EquipmentTpye.E_HAND);
    }

    public void BtnAddStepLevel05()
    {
        AddStepLevel(GlobalDef.EquipmentTpye.E_BOOT);
    }

    public void BtnAddStepLevel06()
    {
        AddStepLevel(GlobalDef.EquipmentTpye.E_JEWELRY);
    }

    //各增加1个 药剂
    public void addHaveMedicineNum()
    {
        // The three counters at indices 0 to 2 are incremented directly. The UI is refreshed and
        // base data saved, then one experience medicine with id 550010 is added and saved through
        // its own save call.
        UserData.instance.haveMedicineNum[0] += 1;
        UserData.instance.haveMedicineNum[1] += 1;
        UserData.instance.haveMedicineNum[2] += 1;
        HeroSysUIManager.instance.refreshProperty();
        HeroSysUIManager.instance.refreshMedicineNum();
        LocalData.instance().SaveBaseData();

        //add Exp med
        UserData.instance.AddExpMedicine(550010, 1);
        UserData.instance.SaveExpMedicineData();
    }

    //各增加1个 药剂
    public void addUsedMedicineNum()
    {
        // Unlike addHaveMedicineNum, usage goes through AddUsedMedicineByIdx rather than touching
        // an array directly.
        UserData.instance.AddUsedMedicineByIdx(0, 1);
        UserData.instance.AddUsedMedicineByIdx(1, 1);
        UserData.instance.AddUsedMedicineByIdx(2, 1);
        HeroSysUIManager.instance.refreshProperty();
        HeroSysUIManager.instance.refreshMedicineNum();
        LocalData.instance().SaveBaseData();
    }

    public void ChangeFortressTask()
    {
        FortressTaskManager.instance.GMResetTasks();
    }

    public void DailyRefresh()
    {
        UserData.instance.RefreshDailyTimeStamp();
    }

    //Set RemoteLog
    public void SetRemoteLog()
    {
        // Passes the inverse of the current flag plus the host text, then relabels from the
        // resulting GlobalData.bUseRemoteLog.
        GlobalFunc.SetRemoteLog(!GlobalData.bUseRemoteLog, remoteHost.value);
        UpdateRemoteLog();
    }

    //Update RemoteLog
    public void UpdateRemoteLog()
    {
        // The label offers the opposite of the current state.
        if (remoteTxt)
        {
            if (GlobalData.bUseRemoteLog)
            {
                Debug.Log("UpdateRemoteLog Open!!!");
                remoteTxt.text = "关闭RemoteLog";
            }
            else
            {
                Debug.Log("UpdateRemoteLog Closed!!!");
                remoteTxt.text = "开启RemoteLog";
            }
        }
    }

    /// <summary>
    /// 增加体力
    /// </summary>
    public void AddStamina()
    {
        // Five stamina is added through addMoney, recorded under the GoldByMail key.
        UserData.instance.addMoney(GlobalDef.MoneyType.STAMINA, 5, UDStatistics.DataKey.GoldByMail);
    }

    /// <summary>
    /// 清除体力
    /// </summary>
    public void ClearStamina()
    {
        // Assigns zero directly, bypassing subMoney, then saves base data only.
        UserData.instance.stamina = 0;
        LocalData.instance().SaveBaseData();
    }

    /// <summary>
    /// 增减免费扫荡次数
    /// </summary>
    public void BtnAddClearLevelCount()
    {
        // Adds five free clears and saves them with SaveClearLevel instead of saveData.
        UserData.instance.AddClearLevel(5);
        UserData.instance.SaveClearLevel();
    }
    
    public void ResetPlunder()
    {
        PlunderDataManager.instance.RefreshDaily();
    }


    public void BtnUse1000Medicine1()
    {
        // Records 1000 uses of medicine index 0. The UI refresh is skipped when no
        // HeroSysUIManager exists, but the save still runs.
        UserData.instance.AddUsedMedicineByIdx(0, 1000);
        if (HeroSysUIManager.instance)
        {
            HeroSysUIManager.instance.refreshProperty();
            HeroSysUIManager.instance.refreshMedicineNum();
        }
        LocalData.instance().SaveBaseData();
    }

    public void BtnUse1000Medicine2()
    {
        UserData.instance.AddUsedMedicineByIdx(1, 1000);
        if (HeroSysUIManager.instance)
        {
            HeroSysUIManager.instance.refreshProperty();
            HeroSysUIManager.instance.refreshMedicineNum();
        }
        LocalData.instance().SaveBaseData();
    }

    public void BtnUse1000Medicine3()
    {
        UserData.instance.AddUsedMedicineByIdx(2, 1000);
        if (HeroSysUIManager.instance)
        {
            HeroSysUIManager.instance.refreshProperty();
            HeroSysUIManager.instance.refreshMedicineNum();
        }
        LocalData.instance().SaveBaseData();
    }

    public void BtnProductPriceMin ()
    {
        // OnEnable uses the same label update, so the toggle and panel activation agree.
        GlobalData.bUsePriceMin = !GlobalData.bUsePriceMin;
        UpdateProductPriceMin();
    }

    void UpdateProductPriceMin ()
    {
        if (ProductPriceMinTxt)
        {
            ProductPriceMinTxt.text = GlobalData.bUsePriceMin ? "正常价格购买" : "0.01元购买";
        }
    }

    public void UpdateUserInfo()
    {
        HttpMsgHandler.updateUserInfo(true);
    }

    public void SetTreasureEnabled ()
    {
        // The main hero's skill list is rebuilt after the flip so it reflects the new treasure
        // state.
        TreasureManager.bEnable = !TreasureManager.bEnable;
        if (treasureEnableState)
        {
            treasureEnableState.text = TreasureManager.bEnable ? "关闭秘宝" : "开启秘宝";
        }

        HeroManager.RefreshMainHeroSkillList();
    }




}



/// <summary>
/// Refreshes eight stat labels from the main hero on every frame, so Labels needs at least eight
/// entries. Rate stats are multiplied by 100. For example, 0.25 current and 0.5 max show as
/// "25%/50%".
/// </summary>
public class GMHeroInfo : MonoBehaviour
{
    public UILabel[] Labels;
    void Start()
    {
    }

    void Update()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        HeroData mainHero = MonoInstancePool.getInstance<HeroManager>().getMainHero();

        //攻击力
        Labels[0].text = mainHero.getCurPro(2) + "/" + mainHero.getMaxPro(2);
        //生命值
        Labels[1].text = mainHero.getCurPro(0) + "/" + mainHero.getMaxPro(0);
        //暴击
        Labels[2].text = mainHero.getCurPro(16) * 100f + "%/" + mainHero.getMaxPro(16) * 100f + "%";
        //暴击伤害
        Labels[3].text = mainHero.getCurPro(18) * 100f + "%/" + mainHero.getMaxPro(18) * 100f + "%";
        //防御力
        Labels[4].text = mainHero.getCurPro(3) + "/" + mainHero.getMaxPro(3);
        //魔法攻击
        Labels[5].text = mainHero.getCurPro(1) + "/" + mainHero.getMaxPro(1);
        //魔法暴击伤害
        Labels[6].text = mainHero.getCurPro(19) * 100f + "%/" + mainHero.getMaxPro(19) * 100f + "%";
        //魔法暴击
        Labels[7].text = mainHero.getCurPro(17) * 100f + "%/" + mainHero.getMaxPro(17) * 100f + "%";
    }
}
