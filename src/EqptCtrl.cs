/*
 * Drives the equipment screen. It tracks the hero slot whose type the bag shows (equipedSlot), the
 * selected slot (selectSlot) and which of the enhance, inherit or step panels is open (curPanel).
 * The setters of those three properties do the redrawing: assigning one refreshes the bag, the
 * open panel, the button colours and the red points. OnEnable sets up the screen and selects the
 * weapon slot through DefaultSetting. Equipping or selling changes hero and bag data, saves it and
 * hands the new fight value to EventRefreshFight, which counts the label up through addFightNum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EqptCtrl : MonoBehaviour
{
    // 强化装备新手引导UI

    public Transform GuideEquipClothesBtn;//衣服
    public Transform GuideEquipLevelUpBtn;//铠甲
    public Transform GuideAutoPutBtn;//一键装备
    public Transform GuideLevelUpBtn;//强化按钮
    public Transform GuideCloseBtn;//关闭按钮
    public Transform GuideClosePanelBtn;//关闭二级面板
    public Transform GuideEquipWeaponBtn;//武器按钮
    public Transform GuideChuanChengBtn;//传承按钮
    public Transform GuideStartChuanChengBtn;//传承按钮
    public Transform GuideCloseChuanChengBtn;//关闭传承面板

    public Transform FightPowerEffect; // 战斗力 特效

    [SerializeField]
    //装备包
    public EqptPnlBag pnlBag;
    //强化部分
    [SerializeField]
    EqptPanelEnhance pnlEnhance;
    //传承部分
    [SerializeField]
    EqptPanelInherit pnlInherit;
    //进阶部分
    [SerializeField]
    EqptPanelStep pnlStep;
    //patk pdef
    [SerializeField]
    EqptHero heroEquptList;

    //强化按钮的红点提示
    [SerializeField]
    GameObject goUpgradeRedPoint;
    //传承按钮的红点提示
    [SerializeField]
    GameObject goInheritRedPoint;
    /// <summary>
    /// Set by RefreshInheritRedPoint when some bag item qualifies as an inheritance candidate.
    /// </summary>
    bool hasInheritRP = false;
    //装备按钮的红点提示
    [SerializeField]
    GameObject goEquipRedPoint;

    //选择框
    [SerializeField]
    UISprite prbSelect;
    //装备管理界面存储对应装备槽的选中图片
    UISprite mGoSelected;
    /// <summary>
    /// Local offset given to the selection box each time SetSelectBox moves it under a new slot.
    /// </summary>
    Vector3 selectLocalPos = new Vector3(0, 2, 0);

    //人物面板上显示选中框的图片位置
    [SerializeField]
    KeepPositionForTarget prbSelectByChar;
    KeepPositionForTarget mGoSelectByChar;

    

    [SerializeField]
    GameObject goTipSaleEquip;
    [SerializeField]
    UILabel labTipSaleGold;

    [SerializeField]
    Hero heroModel;

    //战斗力显示
    [SerializeField]
    UILabel labFight;
    [SerializeField]
    EqptSalePanel pnlSale;

    //从哪个数值开始滚动战力数字 
    int oldFightNum = 0;

    //滚动到哪个数值
    int newFightNum = 0;

    /// <summary>
    /// Creates the selection sprite lazily from prbSelect as a child of the selected slot, so the
    /// first access needs selectSlot set. Every access also re-enables the sprite.
    /// </summary>
    UISprite goSelectedByBag
    {
        get
        {
            if (mGoSelected == null)
            {
                mGoSelected = KMTools.AddChild<UISprite>(selectSlot.gameObject, prbSelect, true);
            }
            if (mGoSelected != null)
            {
                mGoSelected.enabled = true;
            }
            return mGoSelected;
        }
    }

    /// <summary>
    /// Returns the scene's prbSelectByChar object itself; no new object is created.
    /// </summary>
    KeepPositionForTarget goSelectByChar
    {
        get
        {
            if (mGoSelectByChar == null)
            {
                mGoSelectByChar = prbSelectByChar;
            }
            return mGoSelectByChar;
        }
    }

    //当前操作的装备界面类型
    EqptPanel mCurPanel = null;
    /// <summary>
    /// Assigning a different panel, or null, redraws state; assigning the same value does nothing.
    /// When a panel opens it is refreshed with the selected item, and all three panel buttons get
    /// colour state true, which the Refresh…BySelectSlot methods use for unavailable. When set to
    /// null, those methods recompute the colours.
    /// </summary>
    EqptPanel curPanel
    {
        get
        {
            return mCurPanel;
        }
        set
        {
            if (value != mCurPanel)
            {
                mCurPanel = value;
                //有二级界面被打开
                if (mCurPanel != null)
                {
                    mCurPanel.Refresh(selectSlot.item);
                    btnToInherit.SetColor(true);
                    if(isSetUpgradeButton)
                    {
                        btnToUpgrade.SetColor(true);
                    }
                    btnToStep.SetColor(true);
                }
                else //所有二级界面被关闭
                {
                    RefreshToEnhanceButtonBySelectSlot();
                    RefreshToInheritButtonBySelectSlot();
                    RefreshToStepButtonBySelectSlot();
                }
                RefreshUpgradeRedPoint();
                RefreshInheritRedPoint();
                RefreshEquipRedPoint();

                SetSaleNEquipButton();
            }
        }
    }

    [SerializeField]
    GameObject goParclose;

    EqptHeroSlot mEquipedSlot = null;
    /// <summary>
    /// Setting a new hero slot switches the bag to that equipment type and moves the hero-side
    /// marker onto the slot. The value must be non-null because its equipType is read.
    /// </summary>
    EqptHeroSlot equipedSlot
    {
        get
        {
            return mEquipedSlot;
        }
        set
        {
            if (mEquipedSlot != value)
            {
                mEquipedSlot = value;
                pnlBag.Refresh(mEquipedSlot.equipType);//设置须添加新装备的装备包括
                if (goSelectByChar)
                {
					// The marker is hidden while its target, position and scale change, and shown
					// again afterwards.
					SafeGameObject.SetActiveSafe(goSelectByChar.gameObject, false);
                    goSelectByChar.target = equipedSlot.transform;
                    goSelectByChar.transform.position = equipedSlot.transform.position;
                    goSelectByChar.transform.localScale = Vector3.one;
                    SafeGameObject.SetActiveSafe(goSelectByChar.gameObject, true);
                }
            }
        }
    }

    EqptSlot mSlot = null;
    //装备界面选中装备的slot
    public EqptSlot selectSlot
    {
        get
        {
            return mSlot;
        }
        // Selecting a hero slot while no panel is open redirects the selection to the bag slot
        // that mirrors that equipment type, so the box lands on the bag icon. With a panel open,
        // or with no such bag slot, the hero slot stays selected and the box is not moved. Then
        // the open panel is refreshed for the new item, or, with none open, the info slot and the
        // three panel buttons.
        private set
        {
            if (mSlot != value)
            {
                mSlot = value;
                bool isSetBox = mSlot != null;
                //装备栏只显示装备部位的图标， 选中表抓取对应的装备包图标
                if (mSlot is EqptHeroSlot)
                {
                    // pnlBag.equipedSlot is indexed by equipment type and can hold null for a
                    // type.
                    EqptSlot bagSlot = pnlBag.equipedSlot[(mSlot as EqptHeroSlot).equipType];
                    if (curPanel == null && bagSlot != null)
                    {
                        // Assigned after the inequality check, so mSlot ends up as the bag slot
                        // even though the caller passed the hero slot.
                        mSlot = bagSlot;
                    }
                    else
                    {
                        isSetBox = false;
                    }
                }
                if (isSetBox)
                {
                    SetSelectBox(mSlot.transform);
                }
                //判断是否隐藏强化按钮上的红点
                if (mSlot != null)
                {
                    if (curPanel != null) //有二级面板被打开
                    {
                        curPanel.Refresh(mSlot.item);
                    }
                    else//选择二级面板均未被打开
                    {
                        curSlotInfo.Refresh(mSlot.item);
                        RefreshToEnhanceButtonBySelectSlot();
                        RefreshToInheritButtonBySelectSlot();
                        RefreshToStepButtonBySelectSlot();
                    }
                }
                else if (curPanel != null)
                {
                    // Clearing the selection while a panel is open leaves that panel showing no
                    // item.
                    curPanel.Refresh(null);
                }
                RefreshUpgradeRedPoint();
                RefreshInheritRedPoint();
                RefreshEquipRedPoint();
                //处理卖出和装备按钮的显示控制
                SetSaleNEquipButton();
            }
        }
    }

    //单例
    static EqptCtrl mInstance;
    /// <summary>
    /// When no instance is registered yet, the equipment window is shown first and the controller
    /// is then looked up in the scene, so reading this property can open the window.
    /// </summary>
    public static EqptCtrl instance
    {
        get
        {
            if (mInstance == null)
            {
                FuncWindowControl.Show(GlobalDef.UIState.UI_EQUIPMENTSYS_WINDOW);
                mInstance = FindObjectOfType(typeof(EqptCtrl)) as EqptCtrl;
            }
            return mInstance;
        }
    }

    //当前装备槽的信息图标
    [SerializeField]
    EqptSlot curSlotInfo = null;//current EquipMent Table Type  display

    [SerializeField]
    bool isSetUpgradeButton = false;

    [SerializeField]
    UIWidgetColorCtrl btnToUpgrade = null;
    [SerializeField]
    UIWidgetColorCtrl btnToInherit = null;
    [SerializeField]
    UIWidgetColorCtrl btnToStep = null;
    [SerializeField]
    UIWidgetColorCtrl btnPutOn = null;
    [SerializeField]
    UIWidgetColorCtrl btnSale = null;

    int oldDepth = 0;
    /// <summary>
    /// Tick counter for addFightNum, reset to 0 before each count-up.
    /// </summary>
    private int times = 0;
    private int speed = 1;
    void Awake()
    {
        // Only the first controller to wake registers itself; later ones leave the existing
        // instance in place.
        if (mInstance == null)
        {
            mInstance = this;
        }
        if (PlayerUI.Instance)
        {
            heroModel = PlayerUI.Instance.myPlayer;
        }
    }

    void OnEnable()
    {
        UIManager.ResumeRenderTextureCamera();
        UIManager.HideMainCamera();
        HeroManager.isRefreshEquipListState = true; //更新一下状态
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        //筹码
        oldDepth = UICurrencyManager.getCurDepth();
        UICurrencyManager.ShowRightVisble(false);
        UICurrencyManager.Show(this.transform, panel.depth, false);
        //设置面板可见
        pnlBag.Init();
        pnlEnhance.ResetMat();
        SafeGameObject.SetActiveSafe(pnlEnhance.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlInherit.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlStep.gameObject, false);
        HeroData data = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        int fight = data.calcFight();
        // Both values start equal, so no count-up runs when the screen opens.
        oldFightNum = newFightNum = fight;
        if (labFight)
            labFight.text = fight.ToString();
        DefaultSetting();
        SetUIParclose(false);
        // Has an effect only if a panel is still recorded, because the setter ignores an unchanged
        // value.
        curPanel = null;

        PlayerUI pui = PlayerUI.Instance;
        if (pui != null)
        {
            pui.showPlatform();
        }

        if (GeneralShowUI.instance != null)
        {
            GeneralShowUI.instance.hideGeneral();
            GeneralShowUI.instance.hideScene();
        }
    }

    void OnDisable()
    {
        //当在游戏的其他界面点击返回时 界面先遍历所有gameobject 先调用这个OnDisable 但是这个UIManager为空 这是为了处理当在游戏里退出游戏 UIManager先销毁的问题
        if (UIManager.instance == null)
        {
            return;
        }
        //如果裝備面板被打開，關閉面板
        BtnCloseSecondPanel();

        // Returns the currency bar to the depth saved in OnEnable.
        UICurrencyManager.setDepth(oldDepth);
        UICurrencyManager.ShowRightVisble(true);

        BtnCloseSecondPanel();

        // Cancelled after the panels are closed, because BtnCloseSecondPanel recomputes the fight
        // value and can start a new count-up through EventRefreshFight.
        CancelInvoke("addFightNum");
        // EventRefreshFight parses this label as its start value, and a start of 0 or less makes
        // it write the new value directly.
        labFight.text = "0";
        UIManager.instance.hide("FightNum");
        if (FightPowerEffect != null)
        {
			SafeGameObject.SetActiveSafe(FightPowerEffect.gameObject, false);
        }
        //if app quit.UIManager.instance no null
        if(!GlobalData.bAppQuit)
        {
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
        }
		
    }

    //默认设置
    void DefaultSetting()
    {
        // Refresh rebuilds equipDict, so the weapon slot lookup below works only after it.
        heroEquptList.Refresh();
        // equipedSlot is set before selectSlot because the selectSlot setter reads equipedSlot
        // through the red point methods.
        equipedSlot = heroEquptList.equipDict[GlobalDef.EquipmentTpye.E_WEAPON];
        selectSlot = equipedSlot;
        RefreshModel();
    }
	
	//刷新模型
	void RefreshModel()
	{
		// The model comes from PlayerUI when one exists; otherwise the Hero already held is used.
		if (PlayerUI.Instance)
        {
            heroModel = PlayerUI.Instance.myPlayer;
        }
        if(heroModel)
        {
            HeroData data = HeroManager.instance.getMainHero();
            heroModel.templateID = data.templateID;
            heroModel.setStandAni();
            heroModel.setWeapon(data, 8, true);
        }
	}

    //这个战力是就表示英雄的战力，而不是这个界面的战力
    void EventRefreshFight(int fight)
    {
        // The start value is read from the label text rather than a stored number, so the label
        // must hold an integer. A rise flashes the effect, resets the tick counter and calls
        // addFightNum every 0.01 s. A drop is written at once. Both a rise and a drop show the
        // FightNum popup with the old and new values.
        if (labFight && UIManager.instance)
        {
            oldFightNum = int.Parse(labFight.text);
            newFightNum = fight;
            if (oldFightNum <= 0 || oldFightNum == newFightNum)
            {
                labFight.text = fight.ToString();
            }
            else if (oldFightNum < newFightNum)
            {
                if (FightPowerEffect != null)
                {
					// Switching the effect off before on re-activates it even when it is already
					// active.
					SafeGameObject.SetActiveSafe(FightPowerEffect.gameObject, false);
					SafeGameObject.SetActiveSafe(FightPowerEffect.gameObject, true);
                }

                speed = (newFightNum - oldFightNum) / 50;
                if(speed < 1)
                {
                    speed = 1;
                }
                times = 0;
                // A delay of 0 makes the first increment happen right away; addFightNum cancels
                // itself.
                InvokeRepeating("addFightNum", 0f, 0.01f);
                FightChange fightChange;
                Transform tranFight = UIManager.instance.show("FightNum", true);
                if (tranFight != null)
                {
                    fightChange = tranFight.GetComponent<FightChange>();
                    if (fightChange != null)
                    {
                        fightChange.beginAni(oldFightNum, newFightNum);
                    }

                }
            }
            else
            {
                labFight.text = fight.ToString();
                FightChange fightChange;
                Transform tranFight = UIManager.instance.show("FightNum", true);
                if (tranFight != null)
                {
                    fightChange = tranFight.GetComponent<FightChange>();
                    if (fightChange != null)
                    {
                        fightChange.beginAni(oldFightNum, newFightNum);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Pressing the button of the panel already open closes it. Otherwise curPanel is assigned
    /// first, which refreshes the panel with the selected item, and then only that panel is made
    /// active. BtnToInherit and BtnToStep follow the same pattern.
    /// </summary>
    public void BtnToEnhance()
    {
        if (curPanel == pnlEnhance)
        {
            BtnCloseSecondPanel();
            return;
        }
        curPanel = pnlEnhance;
        SafeGameObject.SetActiveSafe(pnlEnhance.gameObject, true);
        SafeGameObject.SetActiveSafe(pnlInherit.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlStep.gameObject, false);
    }
    public void BtnToInherit()
    {
        if (curPanel == pnlInherit)
        {
            BtnCloseSecondPanel();
            return;
        }
        curPanel = pnlInherit;
        SafeGameObject.SetActiveSafe(pnlEnhance.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlInherit.gameObject, true);
        SafeGameObject.SetActiveSafe(pnlStep.gameObject, false);
    }

	 //武器栏中的点击，进入二级界面只有再次点击武器栏中的武器装备或者点击其它装备栏才会修改
    public void BtnToStep()
    {
        if (curPanel == pnlStep)
        {
            BtnCloseSecondPanel();
            return;
        }
        curPanel = pnlStep;
        SafeGameObject.SetActiveSafe(pnlEnhance.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlInherit.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlStep.gameObject, true);
    }

    /// <summary>
    /// Closing refreshes buttons and red points through the curPanel setter and hides all three
    /// panels. It also recomputes hero properties, so changes made inside a panel reach the fight
    /// label.
    /// </summary>
    public void BtnCloseSecondPanel()
    {
        curPanel = null;
        SafeGameObject.SetActiveSafe(pnlEnhance.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlInherit.gameObject, false);
        SafeGameObject.SetActiveSafe(pnlStep.gameObject, false);
        if (MonoInstancePool.getInstance<HeroManager>() != null)
        {
            HeroData data = MonoInstancePool.getInstance<HeroManager>().getMainHero();
            data.refreshProperty();
            EventRefreshFight(data.calcFight());
        }
    }

    //装备栏每个装备上的点击 人物装备栏和工具装备栏都用的这个方法
    public void BtnTapEquip(EqptSlot slot)
    {
		// While the step panel is open, taps on slots are ignored. In the inherit panel a tapped
		// slot becomes the cost item instead of the selection.
		if (curPanel == pnlStep) { return; }
        if (curPanel == pnlInherit)
        {
            pnlInherit.SetCostItem(slot);
        }
        else
        {
            selectSlot = slot;
        }
    }

    //左侧通过的一键装备方法，为空时不用
    public void BtnEquipForHero(EqptHeroSlot slot, GlobalDef.EquipmentTpye equipType)
    {
        // equipedSlot is set before the tap, so the bag already shows this type when the selection
        // setter looks up its bag slot.
        equipedSlot = slot;
        BtnTapEquip(slot);
    }

    //通用的一键装备方法，通过左侧人物栏调用
    public void BtnEquipForHero(GlobalDef.EquipmentTpye equipType)
    {
        // Activating the window runs OnEnable and with it heroEquptList.Refresh, which fills the
        // dictionary that GetSlot reads.
        if (!gameObject.activeSelf)
        {
			SafeGameObject.SetActiveSafe(gameObject, true);
        }
        EqptHeroSlot slot = heroEquptList.GetSlot(equipType);
        BtnEquipForHero(slot, equipType);
    }

    //左侧人在栏的装备
    public void BtnPutOnEquip()
    {
        // Equipping is only allowed while no panel is open.
        if (curPanel != null) { return; }
        PutOnEquip(selectSlot);
    }
    //设置当前装备栏为选中，刷新装备包
    public void SelectToEquiped()
    {
        // Looks up by the current hero slot's type. The selectSlot setter ignores an unchanged
        // slot and skips the info slot while a panel is open, so curSlotInfo is refreshed
        // explicitly below.
        selectSlot = pnlBag.equipedSlot[equipedSlot.equipType];

        curSlotInfo.Refresh(selectSlot.item);
    }

    public void PutOnEquip(EqptSlot selSlot)
    {
        EqptSlot oldSlot = selSlot;
        // Rejects a slot whose item is already worn, then an empty slot.
        if (equipedSlot.item == selSlot.item)
        {
            UITipManager.instance.ShowNormal("Tip_Equiped");
            return;
        }
        if (oldSlot.item == null)
        {
            UITipManager.instance.ShowNormal("Tip_EnhanceEquipNull");
            return;
        }
		
        // SwitchItem returns the item taken off, which is written into the bag slot the new item
        // came from, so the two items trade places.
        EquipmentItem oldItem = HeroManager.instance.getMainHero().equipmentList.SwitchItem(oldSlot.item, true);
        equipedSlot.Refresh(oldSlot.item);
        // The bag's mirror slot for the equipped type shows the new item too. Selection then moves
        // to it, or to the hero slot when the bag has none.
        EqptSlot equipedBagSlot = pnlBag.equipedSlot[equipedSlot.equipType];
        if(equipedBagSlot != null)
        {
            equipedBagSlot.Refresh(oldSlot.item);
        }
        oldSlot.Refresh(oldItem);
        selectSlot = equipedBagSlot != null ? equipedBagSlot : (EqptSlot)equipedSlot;
        // A weapon change reloads the model through RefreshModel; other types only redraw the
        // attribute effect on the current model.
        if (equipedSlot.equipType == GlobalDef.EquipmentTpye.E_WEAPON)
        {
            //替换衣服相关的部分
            RefreshModel();
        }
        else
        {
            HeroData data = HeroManager.instance.getMainHero();
            //刷新身上装备的光效
            heroModel.RefreshAttributeEffect(data, true);
        }

        // Hero and equipment bag are saved before the fight value is recomputed from the refreshed
        // properties.
        HeroManager.instance.saveMainHero();
        BagManager.instance.saveByType(GlobalDef.ItemType.EQUIPMENT);
        HeroData data2 = HeroManager.instance.getMainHero();
        data2.refreshProperty();
        EventRefreshFight(data2.calcFight());

        data2.equipmentList.RefreshHeroEquipmentStateByType(equipedSlot.equipType);

        RefreshInheritRedPoint();
        pnlBag.RefreshIsStarTip();
    }

    public void BtnSaleEquip()
    {
        // Selling needs no open panel, an item in the slot, and a slot that is not the bag's
        // mirror of the worn item.
        if (curPanel != null) { return; }
        if (selectSlot.item == null)
        {
            UITipManager.instance.ShowNormal("Tip_EnhanceEquipNull");
            return;
        }
        if (selectSlot == pnlBag.equipedSlot[equipedSlot.equipType])
        {
            UITipManager.instance.ShowNormal("Tip_CantSaleEquiped");
            return;
        }
        // The item's sellsystem value is shown in the confirmation as the gold the sale gives.
        labTipSaleGold.text = selectSlot.item.sellsystem.ToString();
        // The confirm button runs EventSale; the second button opens the batch sale panel.
        UITipManager.instance.ShowAreYouSure(goTipSaleEquip, string.Empty, new UITipManager.DelOnClick(EventSale), new UITipManager.DelOnClick(OpenHighSalePanel), "Tip_OK", "Tip_Button_Batch_Sale", 10, 0, true);

    }
    void OpenHighSalePanel()
    {
        SafeGameObject.SetActiveSafe(pnlSale.gameObject, true);
    }
    public void BtnClosePanel()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }





    /// <summary>
    /// The item is read before the slot is cleared. Gold is added and the item is removed from the
    /// equipment bag. The selection then returns to the hero slot of the current type, which the
    /// selectSlot setter may redirect to that type's bag slot, and the bag list is rebuilt before
    /// saving.
    /// </summary>
    void EventSale()
    {
        EqptSlot ecqSlot = selectSlot;
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_GOLD, ecqSlot.item.sellsystem, UDStatistics.DataKey.GoldByOther);
        BagManager.instance.getEquipmentBag().RemoveItem(ecqSlot.item);
        ecqSlot.Refresh(null);
        selectSlot = heroEquptList.equipDict[equipedSlot.equipType];
        pnlBag.Refresh(equipedSlot.equipType);

        BagManager.instance.saveByType(GlobalDef.ItemType.EQUIPMENT);
    }

    public void SetUIParclose(bool isActive)
    {
        if (goParclose)
        {
			SafeGameObject.SetActiveSafe(goParclose, isActive);
        }
    }

    /// <summary>
    /// Called repeatedly by EventRefreshFight. Each tick raises the label by 1, and the 50th tick
    /// jumps to the target. Example: from 1000 to 1200 the label reaches 1049 after 49 ticks and
    /// shows 1200 on the 50th. From 1000 to 1010 it reaches 1010 on the 10th tick, and the 11th
    /// tick cancels.
    /// </summary>
    public void addFightNum()
    {
        times++;
        if (times >= 50)
        {
            labFight.text = string.Empty + newFightNum;
            oldFightNum = newFightNum;
            CancelInvoke("addFightNum");
            return;
        }
        // A value of 0 or less on either side stops counting without writing the target.
        if (oldFightNum <= 0 || newFightNum <= 0)
        {
            CancelInvoke("addFightNum");
            return;
        }
        if (oldFightNum < newFightNum)
        {
            oldFightNum++;
            labFight.text = string.Empty + oldFightNum;
        }
        else
        {
            CancelInvoke("addFightNum");
        }

    }

    //更新强化储存数据和红点提示
    public void RefreshUpgradeRedPoint()
    {
        // The badge needs the hero's isTipRedPoint flag, no open panel, the selection holding the
        // same item as the current hero slot, and an item that CanEnhanceLevel accepts.
        if (goUpgradeRedPoint)
        {
            if (HeroManager.instance.getMainHero().equipmentList.isTipRedPoint && curPanel == null && equipedSlot != null && mSlot != null && equipedSlot.item == mSlot.item && EquipmentItem.CanEnhanceLevel(equipedSlot.item))
            {
                SafeGameObject.SetActiveSafe(goUpgradeRedPoint, true);
            }
            else
            {
                SafeGameObject.SetActiveSafe(goUpgradeRedPoint, false);
            }
        }
    }

    //更新传承红点提示
    public void RefreshInheritRedPoint()
    {
        // Reset first, so a skipped scan leaves it false.
        hasInheritRP = false;
        if (goInheritRedPoint)
        {
            // equipedSlot and selectSlot must both be set, as both are read without checks.
            bool isInheritActive = curPanel == pnlInherit;
            bool hasItem = equipedSlot.item != null;
            bool isSelectMatchEquiped = selectSlot.item == equipedSlot.item;
            bool hasLevel = false;

            if (isSelectMatchEquiped && hasItem)
            {
                hasLevel = !HeroManager.instance.getMainHero().equipmentList.IsHighStarByType(equipedSlot.item.e_Type);
            }

            // Candidates are searched only when the selection is the worn item, its type is not
            // high-star, and its level is below the hero's level.
            if (hasItem && hasLevel && isSelectMatchEquiped && equipedSlot.item.level < HeroManager.instance.getMainHero().level)
            {
                List<EqptSlot> curEquipment = pnlBag.GetCurEquipment();
                for (int i = 0; i < curEquipment.Count; ++i)
                {
                    // A bag item counts when it differs from the worn item, has fewer stars and
                    // has a showLevel above 1. Its own red point shows only while the inherit
                    // panel is open.
                    if (curEquipment[i].item != equipedSlot.item && curEquipment[i].item != null
                        && curEquipment[i].item.star < equipedSlot.item.star)
                    {
                        if (curEquipment[i].item.showLevel > 1)
                        {
                            if (isInheritActive)
                            {
                                curEquipment[i].SetRedPoint(true);
                            }
                            else
                            {
                                curEquipment[i].SetRedPoint(false);
                            }
                            hasInheritRP = true;
                        }
                        else
                        {
                            curEquipment[i].SetRedPoint(false);
                        }
                    }
                    else
                    {
                        curEquipment[i].SetRedPoint(false);
                    }
                }
            }

            // Outside the inherit panel, all bag red points are cleared through
            // HideRPFromEquipment.
            if (!isInheritActive)
            {
                pnlBag.HideRPFromEquipment();
            }

            // The inherit button's badge shows only when a candidate exists and no panel is open.
            if (!isInheritActive && hasInheritRP)
            {
                if (curPanel == null)
                {
					SafeGameObject.SetActiveSafe(goInheritRedPoint, true);
                }
                else
                {
					SafeGameObject.SetActiveSafe(goInheritRedPoint, false);
                }
            }
            else
            {
				SafeGameObject.SetActiveSafe(goInheritRedPoint, false);
            }
        }
    }

    //更新装备红点提示 
    public void RefreshEquipRedPoint()
    {
        // Shows the equip badge when no panel is open and the selected item has more stars than
        // the worn one; an empty hero slot counts as 0 stars. Example: worn 3 stars, selected 4
        // means shown; selected 3 means hidden.
        if (goEquipRedPoint)
        {
            int  star =0;
            if (equipedSlot.item != null)
            {
                star = equipedSlot.item.star;
            }
            if (curPanel == null && selectSlot != null && selectSlot.item != null && selectSlot.item.star > star)
            {
                SafeGameObject.SetActiveSafe(goEquipRedPoint, true);
            }
            else
            {
                SafeGameObject.SetActiveSafe(goEquipRedPoint, false);
            }
        }
    }

    //whether item is equiped
    public bool IsEquiped(EquipmentItem item)
    {
        // Compares references, so a different object with equal data is not reported as equipped.
        bool isEquiped = false;
        List<EquipmentItem> Equipments = HeroManager.instance.getMainHero().equipmentList.GetEquipment();
        for (int i = 0; i < Equipments.Count; i++)
        {
            if (Equipments[i] == item)
            {
                return true;
            }
        }
        return isEquiped;
    }

    //设置上面卖出和装备按钮的状态
    void SetSaleNEquipButton()
    {
        // Put-on and sale buttons get the active colour (false) only for a selected item that is
        // not the worn one, with no panel open.
        if (selectSlot != null && selectSlot.item != null && selectSlot.item != equipedSlot.item && curPanel == null)
        {
            btnPutOn.SetColor(false);
            btnSale.SetColor(false);
        }
        else
        {
            btnPutOn.SetColor(true);
            btnSale.SetColor(true);
        }
    }

    /// <summary>
    /// A null target hides the box. Otherwise the box is hidden, reparented under the target at
    /// selectLocalPos with unit scale, and shown again.
    /// </summary>
    public void SetSelectBox(Transform target)
    {
        //target为空表示隐藏选中框
        if (goSelectedByBag)
        {
            if (target == null)
            {
				SafeGameObject.SetActiveSafe(goSelectedByBag.gameObject, false);
            }
            else
            {
				SafeGameObject.SetActiveSafe(goSelectedByBag.gameObject, false);
                goSelectedByBag.transform.parent = target;
                goSelectedByBag.transform.localPosition = selectLocalPos;
                goSelectedByBag.transform.localScale = Vector3.one;
                SafeGameObject.SetActiveSafe(goSelectedByBag.gameObject, true);
            }
        }
    }

    void RefreshToEnhanceButtonBySelectSlot()
    {
        // Only updated when isSetUpgradeButton is set in the inspector. Enhancement is offered for
        // an item that is neither high nor max level. selectSlot.item is read directly, so a
        // selection must exist.
        if (btnToUpgrade && isSetUpgradeButton)
        {
            bool btnToUpState = selectSlot.item != null && !selectSlot.item.IsHighLevel() && !selectSlot.item.IsMaxLevel();
            btnToUpgrade.SetColor(!btnToUpState);
        }
    }

    void RefreshToInheritButtonBySelectSlot()
    {
        // With no selected item, the button keeps its previous colour.
        if (selectSlot != null && selectSlot.item != null)
        {

            // Inheritance is offered when the selection is below both high and max level and some
            // other bag slot holds an item with showLevel above 1.
            if (selectSlot.item.IsHighLevel() || selectSlot.item.IsMaxLevel())
            {
                btnToInherit.SetColor(true);
            }
            else
            {
                List<EqptSlot> curEquipment = pnlBag.GetCurEquipment();
                foreach (EqptSlot Equipment in curEquipment)
                {
                    if (Equipment != selectSlot)
                    {
                        if (Equipment.item != null && Equipment.item.showLevel > 1)
                        {
                            btnToInherit.SetColor(false);
                            return;
                        }
                    }
                }
                btnToInherit.SetColor(true);
            }

        }
    }

    /// <summary>
    /// Step is offered when the selected item can step, every item of its template that is found
    /// can step, and the scan leaves entries in oldStepEquipmentList besides the highest one. The
    /// item with the highest stepLevel becomes the target, and the rest are handed to pnlStep as
    /// old equipment.
    /// </summary>
    void RefreshToStepButtonBySelectSlot()
    {
        if (selectSlot == null)
        {
            btnToStep.SetColor(true);
            return;
        }
        if (selectSlot.item == null)
        {
            btnToStep.SetColor(true);
            return;
        }
        int templateId = selectSlot.item.templateID;
        if (selectSlot.item.CanStep())
        {
            bool isOnEquipped = false;
            bool hasEquippedBefore = false;
            EqptSlot equippedSlot = null;
            List<EquipmentItem> oldStepEquipmentList = new List<EquipmentItem>();
            EquipmentItem highStepEquipment = null;
            // The worn item of the same template seeds the highest. If it cannot step, the button
            // is unavailable.
            if (equipedSlot.item != null && equipedSlot.item.templateID == templateId)
            {
                isOnEquipped = true;
                highStepEquipment = equipedSlot.item;
                if (!highStepEquipment.CanStep())
                {
                    btnToStep.SetColor(true);
                    return;
                }
            }
            List<EqptSlot> curEquipment = pnlBag.GetCurEquipment();
            for (int i = 1; i < curEquipment.Count; ++i)
            {
                EquipmentItem data = curEquipment[i].item;
                // Any same-template item that cannot step makes the button unavailable. Ties on
                // stepLevel go to the old list. Example: with the highest at step 2, a step-3 item
                // replaces it and the step-2 item moves to the old list, while another step-2 item
                // goes straight to the old list.
                if (data != null && templateId == data.templateID)
                {
                    if (data.CanStep())
                    {
                        if (highStepEquipment == null)
                        {
                            highStepEquipment = data;
                        }
                        else if (data.stepLevel > highStepEquipment.stepLevel)
                        {
                            // When the worn item shares the template and a bag item overtakes the
                            // current highest, hasEquippedBefore is set and equippedSlot records
                            // that bag item's slot.
                            if (isOnEquipped)
                            {
                                hasEquippedBefore = true;
                                equippedSlot = pnlBag.GetSlotByItem(data);
                            }
                            oldStepEquipmentList.Add(highStepEquipment);
                            highStepEquipment = data;
                        }
                        else
                        {
                            oldStepEquipmentList.Add(data);
                        }

                    }
                    else
                    {
                        btnToStep.SetColor(true);
                        return;
                    }
                }
            }

            if (oldStepEquipmentList.Count > 0)
            {
                // true only when the worn item shares the template, no bag item overtook the
                // highest, and the selection is not the worn item.
                bool isEquipped = isOnEquipped && !hasEquippedBefore && selectSlot.item != equipedSlot.item;
                pnlStep.SetStepEquipment(oldStepEquipmentList, highStepEquipment, isEquipped, hasEquippedBefore, equippedSlot);
                btnToStep.SetColor(false);
            }
            else
            {
                btnToStep.SetColor(true);
            }
        }
        else
        {
            btnToStep.SetColor(true);
        }
    }

    //获取当前钜子所装备装备类型
    public GlobalDef.EquipmentTpye GetCurEquipType()
    {
        // equipedSlot must be set, as its type is read directly.
        return equipedSlot.equipType;
    }

    void KMDebug()
    {
        // Adds six items with consecutive template IDs starting at 650001 to the equipment bag,
        // then saves the bag.
        for (int i = 0; i < 6; i++)
        {
            int tip = UnityEngine.Random.Range(0, 1);
            EquipmentItem itemdata = new EquipmentItem(new LocalEquipData(650001 + i, tip, 0, 0));
            BagManager.instance.getEquipmentBag().AddItem(itemdata);
        }
        BagManager.instance.saveByType(GlobalDef.ItemType.EQUIPMENT);
        Debug.Log(" ----------- add to equipment ");
    }

    void KMEditor()
    {
        HeroManager.instance.getMainHero().equipmentList.TestEquipmentTOMax();
        Debug.Log("_____________Test add exp to equipment");
    }

}
