/*
 * Drives the hero training screen, made up of a row of training item widgets, a detail panel for
 * the selected slot and a model of the main hero. Enabling the screen hides the right-hand
 * currency display and refreshes everything; disabling it shows that display again. Picking a slot
 * moves the selector and redraws the panel. The train button spends gold or diamonds from UserData
 * to raise that slot's level, then persists the change and updates the hero's properties, the item
 * widget and the panel.
 */
using UnityEngine;

public class TrainSystemUI : MonoBehaviour {

    public TrainSystemItemUI[] skillItems;
    public Hero model;
    public UISprite selector;
    public UISprite curIcon;
    public UILabel curLevel;
    public UILabel curName;
    public UISprite curCostIcon;
    public UILabel curCost;
    public UILabel curPropertyName;
    public UILabel curPropertyValue;
    public UILabel curDescribe;

    /// <summary>
    /// Index of the slot shown in the detail panel and upgraded by the train button; it starts at
    /// slot 0.
    /// </summary>
    private int curSelectIdx = 0;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }

    void OnEnable()
    {
        UICurrencyManager.ShowRightVisble(false);
        refresh();
    }

    void OnDisable()
    {
        UICurrencyManager.ShowRightVisble(true);
    }

    /// <summary>
    /// Unlike selectIdx, this does not move the selector sprite.
    /// </summary>
    public void setCurSelectIdx(int idx)
    {
        curSelectIdx = idx;
        refreshCurInfo(curSelectIdx);
    }

    public void refresh()
    {
        refreshCurInfo(curSelectIdx);

        HeroData data = MonoInstancePool.getInstance<HeroManager>(true).getMainHero();
        model.templateID = data.templateID;
        model.setStandAni();
        model.setWeapon(data, 8, true);
        // Item i shows training slot i, so skillItems must be ordered by slot index.
        for (int i = 0; i < skillItems.Length; ++i) {
            skillItems[i].refresh(i);
        }
    }

    private void refreshCurInfo(int idx)
    {
        TrainData data = TrainData.GetData(idx);
        int level = MonoInstancePool.getInstance<UserData>(true).getTrainLevelByIdx(idx);
        curIcon.spriteName = data.icon;
        // At or above max_lv the level reads "MAX", but the price label is still written from
        // data.getPrice(level).
        if (level >= data.max_lv) {
            curLevel.text = "MAX";
        } else {
            curLevel.text = string.Empty + level;
        }
        curName.text = data.name;
        curCost.text = string.Empty + data.getPrice(level);
        // The property labels are only updated when propertyID is a valid index into the hero
        // property name table; otherwise they keep their previous text.
        if (data.propertyID >= 0 && data.propertyID < GlobalFunc.GetNewHeroPropertyNameLen()) {
            curPropertyName.text = GlobalFunc.GetNewHeroPropertyName(data.propertyID);
            // These four ids are shown as percentages, so a value of 0.05 displays as "+ 5%".
            if (data.propertyID == 16 || data.propertyID == 17 || data.propertyID == 18 || data.propertyID == 19) {
                curPropertyValue.text = "+ " + (data.getPropertyValue(level) * 100f) + "%";
            } else {
                curPropertyValue.text = "+ " + data.getPropertyValue(level);
            }
        }
        curDescribe.text = data.describe;
        setCostIcon(level);
    }
    private void setCostIcon(int level)
    {
        int my1 = StaticTrain.Instance().getInt(level, "money1");
        int my2 = StaticTrain.Instance().getInt(level, "money2");
        // This uses money1 > 0 for the icon, matching clickTrainBtn, which charges gold only when
        // money1 > 0.
        if (my1 > 0) {
            curCostIcon.spriteName = "ui_mon_yinliang";
        } else {
            curCostIcon.spriteName = "ui_mon_yuanbao";
        }
    }

    public void clickSkill_1()
    {
        selectIdx(0);
    }

    public void clickSkill_2()
    {
        selectIdx(1);
    }

    public void clickSkill_3()
    {
        selectIdx(2);
    }

    public void clickSkill_4()
    {
        selectIdx(3);
    }

    public void clickSkill_5()
    {
        selectIdx(4);
    }

    public void clickSkill_6()
    {
        selectIdx(5);
    }

    private void selectIdx(int idx)
    {
        curSelectIdx = idx;
        // The item's local position is copied, so the selector and the items must share a parent
        // coordinate space to line up.
        selector.transform.localPosition = skillItems[idx].transform.localPosition;
        refreshCurInfo(idx);
    }

    public void clickTrainBtn()
    {
        int level = MonoInstancePool.getInstance<UserData>(true).getTrainLevelByIdx(curSelectIdx);
        TrainData data = TrainData.GetData(curSelectIdx);
        // A maxed slot only shows a tip, and nothing is charged.
        if (level >= data.max_lv) {
            UITipManager.instance.ShowNormal("Tip_LevelMax");
        } else {
            // Costs are looked up at the current level, so this is the price of going from level
            // to level + 1.
            int my1 = StaticTrain.Instance().getInt(level, "money1");
            int my2 = StaticTrain.Instance().getInt(level, "money2");
            int subType;
            int subCost;
            if (my1 > 0) {
                subType = (int)GlobalDef.MoneyType.MONEY_GOLD;
                subCost = my1;
            } else {
                subType = (int)GlobalDef.MoneyType.MONEY_DOMD;
                subCost = my2;
            }
            int Cur = MonoInstancePool.getInstance<UserData>(true).getMoney(subType);
            // When the balance is short, the tip names diamonds or gold to match the chosen
            // currency, and no state changes.
            if (subCost > Cur) {
                UITipManager.instance.ShowMoneyNotEnough(subType == (int)GlobalDef.MoneyType.MONEY_DOMD ? "Tip_NoDiamond" : "Tip_NoMoney", (GlobalDef.MoneyType)subType);
            } else {
                // After payment, the new level is stored and the hero's properties are recomputed
                // so the bonus applies. The widgets are then redrawn, the training levels are
                // saved locally, daily task 10 gains one step, and a statistics record is added
                // and saved.
                level = level + 1;
                MonoInstancePool.getInstance<UserData>(true).subMoney((GlobalDef.MoneyType)subType, subCost);
                MonoInstancePool.getInstance<UserData>(true).setTrainLevelByIdx(curSelectIdx, level);
                MonoInstancePool.getInstance<HeroManager>(true).getMainHero().refreshProperty();
                skillItems[curSelectIdx].refresh(curSelectIdx);
                refreshCurInfo(curSelectIdx);
                LocalData.instance().saveTrainSkill();
                DailyTaskDataManager.instance.DoDailyTask(10, 1);

                DataStatistics.instance.AddRecord ("heroTraining", 1, false);
                DataStatistics.instance.SaveLocalData();
            }
        }
    }
}
