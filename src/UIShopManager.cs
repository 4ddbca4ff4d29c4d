/*
 * Drives the shop window. Awake publishes the instance; OnEnable hides the main camera and
 * currency bar, routes ShopManager.OnBuySuccess to ShowBuySuccess and builds the active tab;
 * OnDisable brings the main menu back. UpdateUI syncs the tab index with ShopManager, hides every
 * cell under the tab's table and refills them in order through GetCell, which reuses children by
 * index, so curShowItemCount is both the filled count and the next child index. Update runs
 * DelayShow to reveal the tab background and reset scrolling a few frames later, and rebuilds
 * whenever ShopManager.isDirty is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIShopManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; Instance returns null until a shop window has woken.
    /// </summary>
    private static UIShopManager _instance;

    /// <summary>
    /// TabBacks, CellPrefabs, CellParents and Tabs are all indexed by activeTabIndex, so each needs
    /// an entry for every tab index that can be activated.
    /// </summary>
    public GameObject[] TabBacks;
    public GameObject[] CellPrefabs;
    public GameObject[] CellParents;
    public UIShopTab[] Tabs;
    [SerializeField]
    private UITabTable tabMng;

    public UILabel ShopName;
    public UIShopVipBar VipBar;

    private GameObject _Success;

    public Transform HeroModel;

    //===============================
    // 1、先执行能看到的item显示，然后在排序
    // 2、延迟展开排序后隐藏的item

    bool showNow = false;
    /// <summary>
    /// Counts Update frames after a rebuild while showNow is set; DelayShow acts when it reaches 1
    /// and 2.
    /// </summary>
    int delay = 0;

    //===============================

    int curShowItemCount = 0;

    // Maps a shown item id to the child index of the cell that displays it.
    private Dictionary<int, int> shownCellIndex = new Dictionary<int, int>();

    [SerializeField]
    private GameObject tipObj = null;

    [SerializeField]
    private GameObject tabObj = null;
    [SerializeField]
    private GameObject shpNameObj = null;

    [SerializeField]
    private GameObject firstPayObj = null; //首冲项目

    public UILabel Phone;

    /// <summary>
    /// bNeedPlayVipEffect and bPayUseMoney are set in ShowBuySuccess and read later by the
    /// callbacks that run when its success windows close.
    /// </summary>
    bool bNeedPlayVipEffect = false;
    bool bPayUseMoney = false;

    //////////////////////////////////////////
    // new pay type
    [SerializeField]
    private UIShopPayTab m_shotMsgPayTab = null;
    [SerializeField]
    private UIShopPayTab m_thirdpartyPayTab = null;
    /// <summary>
    /// The pay tab whose sign is currently shown; UIShopPayTab sets it and SwitchShopIdx hides its
    /// sign.
    /// </summary>
    [SerializeField]
    private UIShopPayTab m_curPayTab = null;

    public UIShopPayTab curPayTab
    {
        get { return m_curPayTab; }
        set { m_curPayTab = value; }
    }

    /// <summary>
    /// Shop title text keys, indexed by tab; Start also writes one tab label per entry.
    /// </summary>
    string[] shops = { "UI_TEXT_SHOP_NAME_DIAMOND", "UI_TEXT_SHOP_NAME_GIFT", "UI_TEXT_SHOP_NAME_GOLD", "UI_TEXT_SHOP_NAME_EQUIPMENT", "UI_TEXT_SHOP_NAME_MATERIAL", "UI_TEXT_SHOP_NAME_GENERAL", "UI_TEXT_SHOP_NAME_FASHION", "UI_TEXT_SHOP_NAME_TREASURE" };

    public static UIShopManager Instance
    {
        get
        {
            return _instance;
        }
    }

    string GetShopName(int _idx)
    {
        string key = shops[_idx];
        return TextDataManager.GetText(key);
    }

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Overseas builds show the contact mail, others the customer service phone number.
        if(GlobalData.bOverseas)
            Phone.text = TextDataManager.GetText("GAME_CUSTOMER_EMAIL_TITLE") + GlobalFunc.GetContactMail();
        else
            Phone.text = TextDataManager.GetText("GAME_CUSTOMER_SERVICE_TELEPHONE_TITLE2") + GlobalData.CUSTOMER_SERVICE_TELEPHONE;

        if (tabMng)
        {
            for (int i = 0; i < shops.Length; i++)
            {
                tabMng.SetTabText(i, GetShopName(i));
            }
            // With bNoFemale the Male sub tab is hidden.
            if (GlobalData.bNoFemale)
            {
                tabMng.HideSubTab((int)ShopManager.ShopType.Male);
            }
        }
    }

    /// <summary>
    /// Starts at 0, so tab 0 is built first unless ShopManager.changeTab asks for another.
    /// </summary>
    public int activeTabIndex
    {
        get;
        private set;
    }

    private GameObject CellPrefab
    {
        get { return CellPrefabs[activeTabIndex]; }
    }

    private GameObject CurrentTable
    {
        get { return CellParents[activeTabIndex]; }
    }

    void OnEnable()
    {

        UICurrencyManager.Hide();

        UIManager.ResumeRenderTextureCamera();
        UIManager.HideMainCamera();
        // Assigning the delegate replaces any earlier handler, so purchase success reports reach
        // this window.
        ShopManager.instance.OnBuySuccess = ShowBuySuccess;
        UpdateUI();
        VipBar.UpdateUI();
        PlayerUI player = (PlayerUI)FindObjectOfType(typeof(PlayerUI));
        if (player != null)
            player.hidePlatform();

        if (GeneralShowUI.instance != null)
            GeneralShowUI.instance.hideGeneral();

        if (GeneralShowUI.instance != null)
            SafeGameObject.SetActiveSafe(GeneralShowUI.instance.sceneGameObj, false);
        if (tipObj)
        {
            // The tip shows only on an open that ShopManager reports as the first, and that open
            // is saved at once so later opens keep the tip hidden.
            bool bReveal = ShopManager.instance.IsFirstOpen();
            SafeGameObject.SetActiveSafe(tipObj, bReveal);
            if (bReveal)
            {
                ShopManager.instance.SaveFirstOpen();
            }
        }
    }

    void OnDisable()
    {
        // Main menu restoration is skipped while GlobalData.bAppQuit is set.
        ShopManager.instance.isPaying = false;
        if (!GlobalData.bAppQuit)
        {
            UIManager.ResumeMainCamera();
            // The general tab hid PlayerUI; it is shown again before Back2MainMenu sets its model.
            if (PlayerUI.Instance)
                SafeGameObject.SetActiveSafe(PlayerUI.Instance.gameObject, true);
            MainMenuManager.Back2MainMenu();
            UICurrencyManager.Show();
            
            if (GeneralShowUI.instance != null)
                SafeGameObject.SetActiveSafe(GeneralShowUI.instance.sceneGameObj, true);
            if (MainMenuManager.instance != null)
                MainMenuManager.instance.refreshModel();
            if (PlayerUI.Instance)
                PlayerUI.Instance.hidePlatform();
        }
    }

    void Update()
    {
        DelayShow();
        if (ShopManager.instance.isDirty)
        {
            UpdateUI();
            ShopManager.instance.isDirty = false;
        }
    }


    void HideAllChildren(Transform parent)
    {
        // Hidden cells stay as children so GetCell can reactivate them by index.
        int n = parent.childCount;
        for (int i = 0; i < n; i++)
        {
            SafeGameObject.SetActiveSafe(parent.GetChild(i).gameObject, false);
        }
    }

    void ShowAllChildren(Transform parent)
    {
        int n = parent.childCount;
        for (int i = 0; i < n; i++)
        {
            SafeGameObject.SetActiveSafe(parent.GetChild(i).gameObject, true);
        }
    }

    UIBaseItem GetCell(Transform parent, int itemIdx)
    {
        GameObject go = null;
        // Callers ask for indices in order from 0, so a newly instantiated cell becomes the child
        // at exactly itemIdx.
        int childCount = parent.childCount;
        if (itemIdx < childCount)
        {
            go = parent.GetChild(itemIdx).gameObject;
            SafeGameObject.SetActiveSafe(go, true);
        }
        else
        {
            go = (GameObject)Instantiate(CellPrefab);
            SafeGameObject.SetActiveSafe(go, true);
            Transform trans = go.transform;

            // New cells go under CurrentTable, the parent every caller passes, with unit scale and
            // zero position; the table or grid lays them out afterwards.
            trans.parent = CurrentTable.transform;
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
        }

        return go.GetComponent<UIBaseItem>();
    }

    public void UpdateUI()
    {
        // Every tab background starts hidden; DelayShow reveals the active one once cells exist.
        int n = TabBacks.Length;
        for (int i = 0; i < n; i++)
        {
            if (TabBacks[i] == null)
            {
                continue;
            }
            SafeGameObject.SetActiveSafe(TabBacks[i], false);
        }

        ShopManager mng = ShopManager.instance;

        mng.CheckShotMsgPriceLimit();

        // When ShopManager.changeTab is set, its activeTab wins: the old tab is deactivated and
        // the requested one activated. In either case activeTab is written back, so ShopManager
        // holds the shown index.
        Tabs[activeTabIndex].ActiveTab();
        if (ShopManager.instance.changeTab)
        {
            Tabs[activeTabIndex].InActivate();
            activeTabIndex = ShopManager.instance.activeTab;
            Tabs[activeTabIndex].ActiveTab();
            ShopManager.instance.changeTab = false;
        }
        ShopManager.instance.activeTab = activeTabIndex;

        Transform parent = CurrentTable.transform;
        HideAllChildren(parent);

        if (ShopName != null)
        {
            ShopName.text = GetShopName(activeTabIndex);
        }

        // A null list leaves the tab with every cell hidden and skips the reposition, hero refresh
        // and delayed reveal.
        List<int> shopList = mng.GetShopList(activeTabIndex);
        if (shopList == null)
            return;
        // The counter and id map are cleared before any filler runs, so indices recorded in
        // shownCellIndex start at 0 for this rebuild.
        curShowItemCount = 0;
        shownCellIndex.Clear();

        int shopKind = ShopManager.instance.GetShopKind();

        // Tab 0 adds the first-pay banner and tab 1 adds the special gift bags before the common
        // list; every other tab uses the common list alone.
        switch (activeTabIndex)
        {
            case 0:
                UpdateDiamond(shopKind, shopList, mng, parent);
                break;
                
            case 1:
                UpdateGift(shopKind, shopList, mng, parent);
                break;
                
            default:
                UpdateCommon(shopKind, shopList, mng, parent);
                break;
        }


        // Tabs 5 and 6 (the general and fashion entries of shops) get one more cell after the
        // listed items, filled with id -1.
        if (activeTabIndex == 5 || activeTabIndex == 6)
        {
            UIBaseItem item = GetCell(parent, curShowItemCount);
            item.GetComponent<UIBaseItem>().UpdateUI(-1);
        }

        // reposition
        UITable table = CurrentTable.GetComponent<UITable>();
        // Setting repositionNow makes NGUI lay out the refilled children again.
        if (table != null)
        {
            table.repositionNow = true;
        }
        UIGrid grid = CurrentTable.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }

        RefreshHero();

        // Starts the DelayShow frame count.
        showNow = true;

        // With shop kind 2 on tab 0 or 1, the pay-type tab row replaces the shop name; in any
        // other layout the first-open tip is hidden.
        bool bOpenPrefer = shopKind == 2 && activeTabIndex < 2;
        SafeGameObject.SetActiveSafe(tabObj, bOpenPrefer);
        SafeGameObject.SetActiveSafe(shpNameObj, !bOpenPrefer);

        if (!bOpenPrefer && tipObj)
        {
            SafeGameObject.SetActiveSafe(tipObj, false);
        }
    }

    /// <summary>
    /// Adds one cell per shop id that passes the kind and ownership filters. A cell whose UpdateUI
    /// fails is hidden and curShowItemCount is not advanced, so the next item reuses and
    /// reactivates the same child. The first cell that fills is selected.
    /// </summary>
    void UpdateCommon(int shopKind, List<int> arr, ShopManager mng, Transform parent)
    {
        if (firstPayObj)
        {
            SafeGameObject.SetActiveSafe(firstPayObj, false);
        }

        // normal update
        UIBaseItem firstShowItem = null;
        int n = arr.Count;
        for (int i = 0; i < n; i++)
        {
            int id = arr[i];
            ShopItem data = ShopManager.instance.GetItem(id);
            
            // In shop kind 2, a money gift bag priced above mShotMsgPriceLimit is switched to
            // third-party payment and takes the cost of the Prefer list entry at the same position
            // i, so that list must line up with arr index by index.
            if (shopKind == 2 && data.itemType == ShopItemType.GiftBag && data.costType == CostType.Money && (float)data.cost > mng.mShotMsgPriceLimit)
            {
                data.costType = CostType.Thirdparty;
                List<int> thirdpartyList = mng.GetShopList((int)ShopManager.ShopType.Prefer, activeTabIndex);
                int coreId = thirdpartyList[i];
                ShopItem coreItem = mng.GetItem((int)ShopManager.ShopType.Prefer, coreId);
                data.cost = coreItem.cost;
            }

            // Common shows money items costing up to 30 and no third-party items; Prefer hides
            // money items of 30 or less. A money item costing 30 shows only in Common, one costing
            // 31 only in Prefer.
            if (shopKind == (int)ShopManager.ShopType.Common)
            {
                if ((data.costType == CostType.Thirdparty) || (data.costType == CostType.Money && data.cost > 30))
                {
                    continue;
                }
            }
            else if (shopKind == (int)ShopManager.ShopType.Prefer)
            {
                if (data.costType == CostType.Money && data.cost <= 30)
                {
                    continue;
                }
            }

            // 已拥有的装备不显示
            if (activeTabIndex == (int)ShopManager.ShopType.Equipment &&
                (HeroManager.instance.getMainHero().equipmentList.HasId((int)data.itemId) ||
                BagManager.instance.getEquipmentBag().HasId((int)data.itemId)))
            {
                continue;
            }

            UIBaseItem item = GetCell(parent, curShowItemCount);
            bool bSuccess = item.UpdateUI(id, i);
            if (!bSuccess)
            {
                SafeGameObject.SetActiveSafe(item.gameObject, false);
                Debug.Log("Create Fail! Plz check shop data." + id);
            }
            else
            {
                if (firstShowItem == null)
                {
                    firstShowItem = item.GetComponent<UIBaseItem>();
                    firstShowItem.OnSelectSelf();
                }
                // Records the child index of this id so ShowBuySuccess can find its cell; cells
                // added earlier by UpdateGift are already counted in curShowItemCount.
                shownCellIndex[id] = curShowItemCount;
                ++curShowItemCount;
            }
        }
    }

    void UpdateDiamond(int shopKind, List<int> arr, ShopManager mng, Transform parent)
    {
        if (firstPayObj)
        {
            // The banner shows only while checkFirstChargeActivity and
            // IsFirstChargeForDiamondDoubleAward are both true.
            bool bReveal = false;
            if (ActivityDataManager.getInstance().checkFirstChargeActivity() && ShopManager.instance.IsFirstChargeForDiamondDoubleAward)
            {
                bReveal = true;
            }
            SafeGameObject.SetActiveSafe(firstPayObj, bReveal);
        }

        UpdateCommon(shopKind, arr, mng, parent);
    }

    void UpdateGift(int shopKind, List<int> arr, ShopManager mng, Transform parent)
    { 
        //是否显示钻石成长礼包
        if (ShopManager.instance.bNeedDiamondGrowGiftBag)
        {
            // The diamond growth bag adds a cell only when its model returns current data.
            DiamondGrowGiftBagModel dgModel = ShopManager.instance.diamondGrowGiftBag;
            DiamondGrowGiftBagItem gItem = dgModel.GetCurData();
            if (gItem != null)
            {
                UIBaseItem item = GetCell(parent, curShowItemCount);
                item.UpdateDiamondGrowUI();
                ++curShowItemCount;
            }
        }

        // Cornucopia and Daily6 bags each take one cell while enabled and their bDailyBought is
        // false; these cells come before the common list and take the lowest child indices.
        if (ShopManager.instance.bNeedCornucopiaGiftBag && !CornucopiaGiftBagModel.instance.bDailyBought)
        {
            UIBaseItem item = GetCell(parent, curShowItemCount);
            item.UpdateCornucopiaUI();
            ++curShowItemCount;
        }

        if (ShopManager.instance.bNeedDaily6GiftBag && !Daily6GiftBagModel.instance.bDailyBought)
        {
            UIBaseItem item = GetCell(parent, curShowItemCount);
            item.UpdateDaily6UI();
            ++curShowItemCount;
        }

        UpdateCommon(shopKind, arr, mng, parent);
    }

    /// <summary>
    /// The hero model shows only on the equipment, fashion and treasure tabs. The general tab hides
    /// PlayerUI and the others show it.
    /// </summary>
    public void RefreshHero()
    {
        if (HeroModel)
        {
            if (activeTabIndex == (int)ShopManager.ShopType.Equipment ||
                activeTabIndex == (int)ShopManager.ShopType.Fashion ||
                activeTabIndex == (int)ShopManager.ShopType.Treasure)
            {
                SafeGameObject.SetActiveSafe(HeroModel.gameObject, true);
            }
            else
            {
                SafeGameObject.SetActiveSafe(HeroModel.gameObject, false);
            }
        }
        
        if (activeTabIndex == (int)ShopManager.ShopType.Male)
        {
            if (PlayerUI.Instance)
                SafeGameObject.SetActiveSafe(PlayerUI.Instance.gameObject, false);
        }
        else
        {
            // Every tab but the general one also hides the general model, then shows PlayerUI
            // without its platform.
            if (GeneralShowUI.instance)
            {
                GeneralShowUI.instance.hideGeneral();
            }            
            if (PlayerUI.Instance)
            {
                SafeGameObject.SetActiveSafe(PlayerUI.Instance.gameObject, true);
                PlayerUI.Instance.hidePlatform();
            }
        }
 	}

    public void ActiveTab(int index)
    {

        if (tipObj)
        {
            SafeGameObject.SetActiveSafe(tipObj, false);
        }

        // The old tab is deactivated here; UpdateUI activates the tab at the new index.
        Tabs[activeTabIndex].InActivate();

        activeTabIndex = index;
        UpdateUI();
    }

    void Reset()
    {
        // Hides all tab backgrounds and destroys every cell under the active tab's table, last
        // child first, so the next UpdateUI instantiates fresh cells.
        int n = TabBacks.Length;
        for (int i = 0; i < n; i++)
        {
            if (TabBacks[i] == null)
            {
                continue;
            }
            SafeGameObject.SetActiveSafe(TabBacks[i], false);
        }

        Transform parent = CurrentTable.transform;
        int childCount = parent.childCount;
        Transform[] trans = new Transform[childCount];
        for (int i = childCount - 1; i >= 0; i--)
        {
            Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Paces the reveal after UpdateUI sets showNow. When UpdateUI runs inside Update, the next
    /// frame moves delay from 0 to 1. The frame after shows the tab background if any cell was
    /// filled and moves delay to 2. The third resets the scroll view and clears showNow and delay.
    /// </summary>
    void DelayShow()
    {
        if (delay >= 1)
        {
            if (!TabBacks[activeTabIndex].activeSelf
               && curShowItemCount > 0)
            {
                SafeGameObject.SetActiveSafe(TabBacks[activeTabIndex], true);
            }
        }
        if (delay >= 2)
        {
            showNow = false;
            delay = 0;
            // reset Scroll View Position
            UIScrollView scrollView = CurrentTable.GetComponentInParent<UIScrollView>();
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }

        }
        if (showNow)
        {
            delay++;
        }
    }

    void ShowBuySuccess(int id)
    {
        // Both flags are set anew for each purchase and read by callbacks that run once a success
        // window closes.
        bNeedPlayVipEffect = false;
        ShopItem item = ShopManager.instance.GetItem(id);
        bPayUseMoney = item.IsPayUseMoney();
        // Only an item whose name matches this literal turns on the gift tips in the success
        // window.
        if (item.name == "成长礼包")
        {
            UIShowSuccessWindow.instance.showGiftTips = true;
        }

        // The cell is looked up by the child index recorded when it was filled. An id that isn't
        // found falls back to child 0.
        if (activeTabIndex == (int)ShopManager.ShopType.Diamond)
        {
            int shownIndex;
            int childIndex = shownCellIndex.TryGetValue(id, out shownIndex) ? shownIndex : 0;

            // That cell's buy button becomes the start point of the VIP bar effect.
            GameObject cell = CurrentTable.transform.GetChild(childIndex).gameObject;

            VipBar.MoveFrom = cell.GetComponent<UIDiamondItem>().ButtonBuy.transform;

            // A first charge shows the purchase, then the first-charge gifts through
            // ShowFirstChargeAwardDelay, then the VIP bar effect; otherwise the VIP effect plays
            // right after the purchase window.
            if (item.bGetFirstChargeGift)
            {
                bNeedPlayVipEffect = true;
                UIShowSuccessWindow.instance.Show(gameObject, item.GetShowItems(), ShowFirstChargeAwardDelay);
            }
            else
            {
                UIShowSuccessWindow.instance.Show(gameObject, item.GetShowItems(), VipBar.PlayEffect);
            }
            Debug.Log("~~~~~~~~");
        }
        else if (activeTabIndex == (int)ShopManager.ShopType.Equipment)//装备购买
        {
            //@ 先播展示窗口，关闭以后再播装备穿戴特效
            UIShowSuccessWindow.instance.Show(gameObject, item.GetShowItems(), item.EquipCurrentWeapon);
        }
        else if (activeTabIndex == (int)ShopManager.ShopType.EquipUpgrade)//装备增强
        {
            // Equip upgrades paid some other way show nothing; money payments raise VIP exp, after
            // the first-charge gift window when those gifts are granted.
            if (item.IsPayUseMoney())
            {
                if (item.bGetFirstChargeGift)
                {
                    UIShowSuccessWindow.instance.Show(gameObject, ShopItem.GetFirstChargeGiftItems(), VipBarIncrease);
                }
                else
                {
                    VipBarIncrease();
                }
            }
        }
        else if (item.IsPayUseMoney() && item.bGetFirstChargeGift)
        {
            // On other tabs a money purchase with first-charge gifts chains to the gift window;
            // anything else raises VIP exp after the window, and only if bPayUseMoney.
            UIShowSuccessWindow.instance.Show(gameObject, item.GetShowItems(), ShowFirstChargeAwardDelay);
        }
        else
        {
            UIShowSuccessWindow.instance.Show(gameObject, item.GetShowItems(), VipBarIncrease);
        }
    }

    void ShowFirstChargeAwardDelay()
    {
        // Invoke with 0 seconds runs ShowFirstChargeAward later instead of from inside the closing
        // window's callback.
        Invoke("ShowFirstChargeAward", 0f);
    }

    void ShowFirstChargeAward()
    {
        // bNeedPlayVipEffect is set only on the diamond tab, so that tab plays the VIP bar effect
        // and the other tabs add VIP exp.
        if (bNeedPlayVipEffect)
        {
            UIShowSuccessWindow.instance.Show(gameObject, ShopItem.GetFirstChargeGiftItems(), VipBar.PlayEffect);
        }
        else
        {
            UIShowSuccessWindow.instance.Show(gameObject, ShopItem.GetFirstChargeGiftItems(), VipBarIncrease);
        }
    }

    void VipBarIncrease()
    {
        if (bPayUseMoney)
        {
            VipBar.ExpIncrease();
        }
    }
    public void SwitchShopIdx(GlobalDef.ShopIndex idx)
    {
        if (tipObj)
        {
            SafeGameObject.SetActiveSafe(tipObj, false);
        }

        // When SetShopIdex accepts the new index, the current pay tab's sign is hidden;
        // UIShopPayTab.OnClick then shows its own sign and becomes curPayTab.
        ShopManager mng = ShopManager.instance;
        if (mng.SetShopIdex(idx))
        {
            if (m_curPayTab)
            {
                m_curPayTab.HideSign();
            }
        }

    }

    public void SwitchPayOffLine()
    {
        SwitchShopIdx(GlobalDef.ShopIndex.SHORTMSG);
    }

    public void SwitchPayThirdParty()
    {
        SwitchShopIdx(GlobalDef.ShopIndex.PREFERENTIAL);
    }

}
