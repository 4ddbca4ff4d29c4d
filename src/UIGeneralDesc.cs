/*
 * Drives the shop detail panel for one hero. UpdateUI stores a shop item id, and RefreshUI
 * rebuilds the panel from it using the shop item, the hero's static data parsed into m_data,
 * ownership and VIP level. The shared m_data feeds the name, the star row, the three skill icons
 * and the skill popup opened by the OnSkill click handlers. The 3D model is shown one Invoke
 * later, and OnDisable cancels that, hides the model and restores the player UI. Purchases start
 * at OnBuyClick, with an optional diamond confirmation, and reach ShopManager.Buy with the stored
 * id.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIGeneralDesc : MonoBehaviour
{

    [SerializeField]
    DragModerRender dragModerRender;

    [SerializeField]
    private GameObject btnBuyObj = null;
    [SerializeField]
    private GameObject txtHasObj = null;

    [SerializeField]
    private UILabel heroName;
    [SerializeField]
    private UILabel priceNum;
    [SerializeField]
    private GameObject diamondObj = null;
    [SerializeField]
    private UILabel diamondNum;

    [SerializeField]
    private List<UIGeneralSkillIcon> skillIconList = new List<UIGeneralSkillIcon>();
    [SerializeField]
    private UIShopSkillInfo uiShopSkillInfo;
    [SerializeField]
    private UILabel vipOnlyTip = null;

    [SerializeField]
    private List<GameObject> starList = new List<GameObject>();
    [SerializeField]
    private UIGrid starGrid;

    /// <summary>
    /// Highlight object of the list entry selected now; SetCurrentGeneral hides it when a different
    /// entry is chosen.
    /// </summary>
    GameObject LastChosen = null;
	/// <summary>
	/// Stays -1 until UpdateUI runs; RefreshUI, the buy path and the take button all read this id.
	/// </summary>
	int m_shopItemId = -1;
    //当前激活的武将或者装备 主要是给蛋扭蛋界面调用的
    public int activeIndex = -1;
    // 当前点击的技能Icon
    UIGeneralSkillIcon curSelectSkillIcon;

    #region 单例模式
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance returns null once the panel is destroyed.
    /// </summary>
    static UIGeneralDesc _instance;
    public static UIGeneralDesc Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    HeroData m_data = new HeroData();
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        if (btnTakeTxt)
        {
            btnTakeTxt.text = TextDataManager.GetText("DIAMOND_CARD_TAKE_TEXT");
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnDestroy()
    {
        _instance = null;
    }
    void OnEnable()
    {
     
    }
    void OnDisable()
    {
        // Drops a model display still queued by RefreshUI, so the model cannot appear after the
        // panel has closed.
        CancelInvoke("ShowGeneralDelay");
		if (GeneralShowUI.instance)
        {
			GeneralShowUI.instance.hideGeneral();
        }
        if (PlayerUI.Instance)
        {
            SafeGameObject.SetActiveSafe(PlayerUI.Instance.gameObject ,true);
        }

        if (dragModerRender)
        {
            // Hands drag rotation back to the player's own model, which ShowGeneralDelay had
            // replaced with the hero model.
            dragModerRender.myTarget = PlayerUI.Instance.myPlayer.gameObject;
        }
    }

	public void UpdateUI(int shopItemID)
    {
        m_shopItemId = shopItemID;
		RefreshUI();
    }

    #region 刷新界面

    public void RefreshUI()
    {
        ShopItem shopItem = ShopManager.instance.GetItem(m_shopItemId);
        // The shop item's itemId is used as the hero id for every hero lookup below.
        int heroID = (int)shopItem.itemId;

		bool hasHero = HeroManager.instance.hasHero(heroID);
        // An itemMax of -1 marks a hero that cannot be bought and can only be taken at a VIP
        // level.
        bool bVipOnly = shopItem.itemMax == -1;
        int vipOnlyLvl = VipDataManager.GetVipLevelByItemType(heroID, 5);

        SetState(hasHero,bVipOnly, vipOnlyLvl);

        m_data.parseData(heroID);

        // 名称
        if (heroName)
        {
            heroName.text = m_data.name;
        }

        if (shopItem.costType == CostType.Diamond)
        {
            bPayByDiamond = true;

            // Truncated to a whole number for the confirmation text, so a cost of 12.7 shows as
            // 12.
            costNum = (int)(float)shopItem.cost;
            if (priceNum) SafeGameObject.SetActiveSafe(priceNum.gameObject, false);
            if (diamondObj) SafeGameObject.SetActiveSafe(diamondObj, true);
            if (diamondNum) diamondNum.text = shopItem.cost.ToString();
        }
        else
        {
            bPayByDiamond = false;

            if (priceNum)
            {
                SafeGameObject.SetActiveSafe(priceNum.gameObject, true);

                
                priceNum.text = TextDataManager.GetPriceText(shopItem.cocospay, (float)shopItem.cost, "UI_TEXT_RMB_BUY");
                // Overseas builds overwrite the formatted price with the price string the Android
                // store returns for the product.
                if (GlobalData.bOverseas)
                {
                    string txt = AndroidScript.instance.GetProductShowPriceAndroid(shopItem.cocospay);
                    priceNum.text = txt;
                }
            }
            if (diamondObj) SafeGameObject.SetActiveSafe(diamondObj, false);
        }

        // Shows only as many stars as starList has entries, even if init_star is higher.
        SetStar(m_data.init_star);

        UpdateSkillIcon();
        HideSkillInfo();

        // Invoke cannot pass arguments, so the hero id waits in this field for ShowGeneralDelay.
        tmpHeroId = heroID;
        Invoke("ShowGeneralDelay", 0);
    }

    int tmpHeroId;
    void ShowGeneralDelay()
    {
        // 同时显示模型
        GameObject animalModel = GeneralShowUI.instance.showGeneral(tmpHeroId);
        // The player UI stays hidden while the hero model is shown; OnDisable turns it back on.
        SafeGameObject.SetActiveSafe(PlayerUI.Instance.gameObject ,false);
        // PlayerUI还是进入UIGeneralDesc界面就关闭了
        if (dragModerRender)
        {
            dragModerRender.myTarget = animalModel;
        }
    }

    // 设置当前左侧武将种类目录的选中
    public void SetCurrentGeneral(GameObject obj ,int index)
    {
        // Clicking the entry that is already chosen changes nothing, including activeIndex.
        if (LastChosen == obj)
        {
            return;
        }
        if (LastChosen != null)
        {
            // Only the previous highlight is hidden here; the caller shows the new one before
            // calling.
            SafeGameObject.SetActiveSafe(LastChosen, false);
        }
        activeIndex = index;
        LastChosen = obj;
    }

    // 设置状态
    void SetState(bool bHas ,bool bVipOnly, int vipOnlyLvl)
    {
        // The three states exclude each other. Example: not owned, VIP-only, required level 5,
        // player level 3: no buy button, no take button, VIP tip shown.
        if (btnBuyObj) SafeGameObject.SetActiveSafe(btnBuyObj, !bHas && !bVipOnly);
        // Reaching the level exactly is enough: VIP 5 against a required 5 counts as having it.
        bool bHasLvl = (int)UserData.instance.vipLevel >= vipOnlyLvl;
        if (btnTakeObj) btnTakeObj.SetActive(!bHas && bVipOnly && bHasLvl);
        if (txtHasObj) SafeGameObject.SetActiveSafe(txtHasObj, bHas);
        if (vipOnlyTip)
        {
            SafeGameObject.SetActiveSafe(vipOnlyTip.gameObject, !bHas && bVipOnly && (!bHasLvl));
            // The text is filled even when the tip is hidden, so it is ready if the state changes.
            vipOnlyTip.text = string.Format(TextDataManager.GetText("SHOP_VIP_ONLY_TEXT"), vipOnlyLvl);
        }
    }

    // 设置星级
    void SetStar(int _star)
    {
        // With five star objects and _star 3, the first three show and the last two hide; 0 or
        // less hides all.
        for (int i = 0; i < starList.Count; i++)
        {
            SafeGameObject.SetActiveSafe(starList[i], i < _star);
        }
        if (starGrid)
        {
            // Asks the grid to lay the visible stars out again, since hidden ones leave gaps.
            starGrid.repositionNow = true;
        }
    }

    // 更新技能ICON
    private void UpdateSkillIcon()
    {
        // Needs at least three icons and a non-empty skillid_set: slot 0 is the passive trainid,
        // slot 1 the first skill, slot 2 topskillid.
        skillIconList[0].Show(m_data.trainid, 0);
        skillIconList[1].Show(m_data.skillid_set[0], 1);
        skillIconList[2].Show(m_data.topskillid, 2);
    }

    // 技能1点击事件
    public void OnSkill1Click()
    {
        if (uiShopSkillInfo)
        {
            if (curSelectSkillIcon)
            {
                curSelectSkillIcon.SetSelect(false);
            }
            curSelectSkillIcon = skillIconList[0];
            curSelectSkillIcon.SetSelect(true);

            int skillId = m_data.trainid;
            // The first icon reads from the passive table; the other two handlers read from the
            // skill table.
            string name = TextDataManager.GetStrFromStaticData(StaticPassive.Instance(), skillId, "name");
            string description = TextDataManager.GetStrFromStaticData(StaticPassive.Instance(), skillId, "describe");
            // The popup receives the icon's transform so it can be placed next to the clicked
            // icon.
            uiShopSkillInfo.UpdateUI(name, description, curSelectSkillIcon.transform);
        }
    }
    // 技能2点击事件
    public void OnSkill2Click()
    {
        if (uiShopSkillInfo)
        {
            if (curSelectSkillIcon)
            {
                curSelectSkillIcon.SetSelect(false);
            }
            curSelectSkillIcon = skillIconList[1];
            curSelectSkillIcon.SetSelect(true);

            int skillId = m_data.skillid_set[0];
            string name = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "name");
            string description = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "describe");
            uiShopSkillInfo.UpdateUI(name, description, curSelectSkillIcon.transform);
        }
    }
    // 技能3点击事件
    public void OnSkill3Click()
    {
        if (uiShopSkillInfo)
        {
            if (curSelectSkillIcon)
            {
                curSelectSkillIcon.SetSelect(false);
            }
            curSelectSkillIcon = skillIconList[2];
            curSelectSkillIcon.SetSelect(true);

            int skillId = m_data.topskillid;
            string name = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "name");
            string description = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "describe");
            uiShopSkillInfo.UpdateUI(name, description, curSelectSkillIcon.transform);
        }
    }

    // 隐藏技能信息
    public void HideSkillInfo()
    {
        // Clears the selection so the next skill click has no stale icon to deselect.
        if (curSelectSkillIcon)
        {
            curSelectSkillIcon.SetSelect(false);
            curSelectSkillIcon = null;
        }
        if (uiShopSkillInfo)
        {
            uiShopSkillInfo.Hide();
        }
    }

    #endregion

    #region 购买
    protected bool bPayByDiamond = false;
    protected int costNum = 0;

    // 购买按钮点击事件
    public void OnBuyClick()
    {
        // The confirmation dialog shows only for diamond prices and when ShopManager asks for
        // confirmation; otherwise the purchase starts at once.
        if (bPayByDiamond && ShopManager.bNeedConfirmByPayDiamond)
        {
            string text = string.Format(TextDataManager.GetText("Tip_PayByDiamond"), costNum);
            UITipManager.instance.ShowAreYouSure(null, text, OnPayByDiamondConfirm, null);
        }
        else
        {
            CallShopMngPay();
        }
    }

    // 如果消耗的是钻石而且有二次确认提示的 点击确认之后的脚本
    public void OnPayByDiamondConfirm()
    {
        // Repeated confirms before the deferred call runs are ignored, because the flag stays
        // false until CallShopMngPay resets it.
        if (bEnablePay)
        {
            bEnablePay = false;
            Invoke("CallShopMngPay", 0);
        }
    }

    bool bEnablePay = true;// 为了防止频繁操作，建立一个开关，确认购买后，把开关关闭，这样频繁点击的情况下，只调用的shopmanager的一次pay
    /// <summary>
    /// Reopens the gate for the next confirm. The direct path from OnBuyClick does not go through
    /// the gate at all.
    /// </summary>
    void CallShopMngPay()
    {
        bEnablePay = true;
		ShopManager.instance.Buy(m_shopItemId, CostType.None);
    }

    #endregion

    #region 玩家当前没有这个武将的情况，通过抽杀武扭蛋的方式，给一张钻石免费卡，点这个按钮就能把武将拿到手
    [SerializeField]
    private GameObject btnTakeObj;
    [SerializeField]
    private UILabel btnTakeTxt;

    public void OnBtnTakeClick()
    {
        // RefreshUI runs afterwards, so the buttons reflect the ownership state as it is after the
        // take.
        ShopManager.instance.BuySuccess(m_shopItemId);
        RefreshUI();
    }
    #endregion
}
