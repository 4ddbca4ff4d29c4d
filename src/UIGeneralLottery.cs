/*
 * Hero and equipment lottery screen that wires the four draw panels to its OnDraw handlers. Each
 * handler checks limits, roster capacity and currency, charges the player, records statistics and
 * daily-task progress, performs the draw and switches from the main view to the result view.
 * bShowResult tracks which view is up, so the back button and the next enable know whether to
 * return to the main view or to close. Enabling hides the main and render-texture cameras and the
 * right currency bar; disabling restores them and returns to the main menu unless the app is
 * quitting.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGeneralLottery : MonoBehaviour {

    public  UIButton GuideFreeBtn;
    public UIButton GuideGoldBtn;
    public UIButton GuideDimaonBtn;
    public UIButton GuideResultClostBtn;

    public UIGeneralLotteryMain uiMain;
    public UIGeneralLotteryResult uiResult;

    public UIGeneralLotteryOne one;
    public UIGeneralLotteryTen ten;
    public UIGeneralLotterySpecial special;
    public UIEquipmentSetLottery equipmentSet;

    private bool bShowResult = false;

    [SerializeField]
    private GameObject activityObj;

    [SerializeField]
    private UILabel activityTxt;


	// Use this for initialization
	void Start () {
        // Each panel's button calls back into these handlers, and the result view's back button
        // shares OnBackBtnClick with the screen.
        one.onClick = OnDrawOne;
        ten.onClick = OnDrawTen;
        special.onClick = OnDrawSpecial;
        equipmentSet.onClick = OnDrawEquipmentSet;

        uiResult.onClick = OnBackBtnClick;
	}

    void OnEnable()
    {
        UIManager.HideRenderTextureCamera();
        UIManager.HideMainCamera();

        UICurrencyManager.ShowRightVisble(false);

        // If the screen was closed while a result was showing, it reopens on the main view.
        if (bShowResult)
        {
            bShowResult = false;
            uiMain.Show();
            uiResult.Hide();
        }

        // A positive level means the lottery bonus activity is running; the banner shows level
        // times 100, so level 2 formats as 200.
        int level = ActivityDataManager.getInstance().checkLotterDoubleActivity();
        SafeGameObject.SetActiveSafe(activityObj, level > 0);
        if (level > 0)
        {
            string str = TextDataManager.GetText("UI_TEXT_LOTTERY_NB_GENERAL");
            activityTxt.text = string.Format(str, level * 100);
        }
    }

    void OnDisable()
    {
        // Skipped during app quit, so no camera or menu changes happen at shutdown.
        if (!GlobalData.bAppQuit)
        {
            UICurrencyManager.ShowRightVisble(true);
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
        }
    }

    public void OnDrawOne()
    {
        // bDraw becomes true at the first source that can pay; each later source is tried only
        // while it is still false.
        bool bDraw = false;
        int vipLimit = StaticGlobal_parameter.Instance().getInt(850135, "parameter");
        UserData ud = UserData.instance;
        // A guide card draw skips the daily limit, capacity and payment checks, and it is not
        // counted toward the daily limit below.
        bool ret = MonoInstancePool.getInstance<GuideLocalData>(true).isGuideCard(); 
        if (ret == true)
        {
            bDraw = true;
        }
        else if(vipLimit <= ud.lotteryNormalDailyCount)
        {
            // Reached when today's normal draw count has reached the configured limit, for example
            // 10 used against a limit of 10.
            UITipManager.instance.ShowNormal("UI_TEXT_DAILY_BUY_LIMIT_NON");
        }
        else if (HeroManager.instance.CheckGeneralMaxLimit())
        {
            UITipManager.instance.ShowNormal("Tip_GENERAL_COUNT_OVERFLOW");
        }
        else
        {
            // Payment order is a free draw, then a normal lottery card, then gold; a free draw
            // saves its timestamp locally so the cooldown survives a restart.
            bool bFree = ud.CheckGeneralLotteryCanFree();
            if (bFree)
            {
                bDraw = true;
                ud.lotteryUsedFreeCount++;
                ud.lotteryOneFreeTime = GlobalFunc.getNowTimestamp();
                LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_ONEFREE_TIME);
            }
            if (!bDraw)
            {
                int bNormalCardNum = ud.lotteryNormalCard;
                if (bNormalCardNum > 0)
                {
                    bDraw = true;
                    ud.lotteryNormalCard--;
                }
            }
            if (!bDraw)
            {
                int nGold = (int)ud.gold;
                int drawPrice = StaticGlobal_parameter.Instance().getInt(850004, "parameter");
                if (nGold >= drawPrice)
                {
                    bDraw = true;
                    ud.subMoney(GlobalDef.MoneyType.MONEY_GOLD, drawPrice);
                    int type = 1;
                    AndroidScript.instance.onPurchase("抽卡", type.ToString(), drawPrice.ToString());
                }
                else
                {
                    // Nothing is charged and bDraw stays false, so no draw happens.
                    UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
                }
            }
        }

        if (bDraw)
        {
            HeroManager heroMgr = HeroManager.instance;

            // Marks the free-draw state dirty so other UI rechecks whether a free draw is
            // available.
            ud.bIsGeneralLotteryFreeStateDirty = true;
            HeroData data = heroMgr.DrawOneNormalGeneral(true);
            // A single normal draw also adds one material item with this fixed id to the material
            // bag and saves the bag; the id stays on UserData and the medicine id is cleared for
            // the result view.
            ud.LotteryCostAwardID = 510001;
            BagStruct bag1 = BagManager.instance.getMaterialBag();
            EquipMatItem item1 = new EquipMatItem(ud.LotteryCostAwardID, 1);
            bag1.addItem(item1, UDStatistics.DataKey.ItemByOther);
			BagManager.instance.saveData();
            ud.LotteryMedicineID = 0;

            uiResult.Show(data, false);
            bShowResult = true;

            DailyTaskDataManager.instance.DoDailyTask(11, 1);
            DataStatistics.instance.AddRecord("generalLottery", 1);
            DataStatistics.instance.SaveLocalData();

            // Only draws made outside the guide, and only in non-overseas builds, count toward the
            // daily limit.
            if (!ret && !GlobalData.bOverseas)
            {
                ud.AddLotteryNormalDailyCount(1);
                ud.SaveLotteryDailyCount();
            }

            one.UpdateUI();
        }
    }

    public void OnDrawTen()
    {
        UserData ud = MonoInstancePool.getInstance<UserData>(true);
        int nGold = (int)ud.gold;
        int drawPrice = StaticGlobal_parameter.Instance().getInt(850006, "parameter");
        // A ten-draw has no daily limit; gold is checked before roster capacity, so a player short
        // on gold sees the money tip even with a full roster.
        if (nGold >= drawPrice)
        {
            if (HeroManager.instance.CheckGeneralMaxLimit())
            {
                UITipManager.instance.ShowNormal("Tip_GENERAL_COUNT_OVERFLOW");
            }
            else
            {
                ud.subMoney(GlobalDef.MoneyType.MONEY_GOLD, drawPrice);
                int type = 1;
                AndroidScript.instance.onPurchase("抽卡", type.ToString(), drawPrice.ToString());        
                // With a cost-award id of zero, a ten-draw adds no bonus material.
                ud.LotteryCostAwardID = 0;
                ud.LotteryMedicineID = 0;

                List<HeroData> lstGenerals = MonoInstancePool.getInstance<HeroManager>(true).DrawTenNormalGeneral();

                uiResult.Show(lstGenerals);
                bShowResult = true;

                DailyTaskDataManager.instance.DoDailyTask(11, 1);

                // Statistics count ten draws, while the activity counter advances by one.
                DataStatistics.instance.AddRecord("generalLottery", 10);
                ActivityData.getInstance().updateLotteryNumber(1);
                DataStatistics.instance.SaveLocalData();

            }

        }
        else
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
        }
    }
    

    public void OnDrawSpecial()
    {

        int vipLimit = StaticGlobal_parameter.Instance().getInt(850136, "parameter");
        if (vipLimit <= UserData.instance.lotterySpecialDailyCount)
        {
            UITipManager.instance.ShowNormal("UI_TEXT_DAILY_BUY_LIMIT_NON");
            return;
        }

        UserData ud = MonoInstancePool.getInstance<UserData>(true);
        int nDiamond = (int)ud.diamond;
        int drawPrice = StaticGlobal_parameter.Instance().getInt(850005, "parameter");

        int specialNum = ud.lotterySpecialCard;
        // A special lottery card is spent before diamonds; while the player holds at least one
        // card, the diamond balance is not checked.
        if (specialNum > 0 || nDiamond >= drawPrice)
        {
            if (HeroManager.instance.CheckGeneralMaxLimit())
            {
                UITipManager.instance.ShowNormal("Tip_GENERAL_COUNT_OVERFLOW");
            }
            else
            {   
                if (specialNum > 0)
                {
                    ud.lotterySpecialCard--;
                }
                else
                {
                    ud.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, drawPrice);
                    int type = 2;
                    AndroidScript.instance.onPurchase("抽卡", type.ToString(), drawPrice.ToString());
                    // Draw statistics and activity progress are recorded only when diamonds are
                    // spent.
                    DataStatistics.instance.AddRecord("generalLottery", 1);
                    ActivityData.getInstance().updateSpecialLotteryNumber(1);
                    DataStatistics.instance.SaveLocalData();
                }
                DailyTaskDataManager.instance.DoDailyTask(11, 1);

                UserData.instance.LotteryCostAwardID = 510002;
                BagStruct bag1 = BagManager.instance.getMaterialBag();
                EquipMatItem item1 = new EquipMatItem(UserData.instance.LotteryCostAwardID, 1);
                bag1.addItem(item1, UDStatistics.DataKey.ItemByOther);
                BagManager.instance.saveData();
                UserData.instance.LotteryMedicineID = 0;

                HeroData data = HeroManager.instance.DrawOneSpecialGeneral();
                uiResult.Show(data, true);
                bShowResult = true;

                if (!GlobalData.bOverseas)
                {
                    ud.AddLotterySpecialDailyCount(1);
                    ud.SaveLotteryDailyCount();
                }

                special.UpdateUI();
            }
        }
        else
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
        }
    }

    public void OnDrawEquipmentSet() { 
        // The limit and the price come from the same global parameters that UIEquipmentSetLottery
        // displays.
        int vipLimit = StaticGlobal_parameter.Instance().getInt(850137, "parameter");
        if (vipLimit <= UserData.instance.lotteryEquipmentDailyCount)
        {
            UITipManager.instance.ShowNormal("UI_TEXT_DAILY_BUY_LIMIT_NON");
            return;
        }

        UserData ud = UserData.instance;
        int nDiamond = (int)ud.diamond;
        int drawPrice = StaticGlobal_parameter.Instance().getInt(850094, "parameter");

        if (nDiamond >= drawPrice)
        {
            ud.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, drawPrice);
            int type = 2;
            AndroidScript.instance.onPurchase("抽卡", type.ToString(), drawPrice.ToString());
            DataStatistics.instance.AddRecord("equipmentSetLottery", 1);
            ActivityData.getInstance().updateEquipmentSetLotteryNumber(1);
            DataStatistics.instance.SaveLocalData();

            DailyTaskDataManager.instance.DoDailyTask(11, 1);

            UserData.instance.LotteryCostAwardID = 510003;
            BagStruct bag1 = BagManager.instance.getMaterialBag();
            EquipMatItem item1 = new EquipMatItem(UserData.instance.LotteryCostAwardID, 1);
            bag1.addItem(item1, UDStatistics.DataKey.ItemByOther);
            BagManager.instance.saveData();

            UserData.instance.LotteryMedicineID = 0;
            // Random.Range with int bounds returns 0 to 9999, so dailyLotteryMedicineProbability
            // is out of 10000; a value of 2500 grants the daily potion on about one draw in four.
            int ret = UnityEngine.Random.Range(0, 10000);
            if (ret < UserData.instance.dailyLotteryMedicineProbability)
            {
                // LotteryMedicineID, reset to 0 before the roll, stays set after a win so the
                // result view can show the bonus potion.
                UserData.instance.LotteryMedicineID = UserData.instance.dailyLotteryMedicineID;
                UserData.instance.AddMedicineByID(UserData.instance.LotteryMedicineID, 1);
                UserData.instance.SaveMedicineData();
            }

            // The drawn set id becomes a new equipment item whose other LocalEquipData values are
            // zero, and the bag is saved before the result is shown.
            int id = EquipmentSetManager.instance.Draw();
            EquipmentBag eqBag = BagManager.instance.getEquipmentBag();
            EquipmentItem item = new EquipmentItem(new LocalEquipData(id, 0, 0, 0));
            eqBag.AddItem(item);
            BagManager.instance.saveData();

            uiResult.ShowEquipment(id);
            bShowResult = true;

            if (!GlobalData.bOverseas)
            {
                ud.AddLotteryEquipmentDailyCount(1);
                ud.SaveLotteryDailyCount();
            }

            equipmentSet.UpdateUI();
        }
        else
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
        }
    }

    public void OnBackBtnClick()
    {
        // From the result view this returns to the main view; otherwise the whole screen closes,
        // which runs OnDisable.
        if (bShowResult)
        {
            bShowResult = false;
            uiMain.Show();
            uiResult.Hide();
            GuideManager ger = (GuideManager)FindObjectOfType(typeof(GuideManager));
            int currentGuide = (int)MonoInstancePool.getInstance<GuideLocalData>(true).curGuideModule;
            // During guide module 3, 12 or 17, the current guide step is advanced and saved when
            // the player leaves the result.
            if (ger != null && (currentGuide == 3 || currentGuide == 12 || currentGuide == 17))
            {
                GuiModuleBase gm = ger.getCurEvent();
                if (gm != null)
                {
                    gm.next();
                    gm.save();
                }
            }
        }
        else
        {
            SafeGameObject.SetActiveSafe(gameObject, false);
        }
    }
}
