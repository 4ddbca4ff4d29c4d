/*
 * Fashion detail panel, reachable through the static Instance property. UpdateUI stores a shop
 * item id, and RefreshUI reads that item, may grant a VIP-only outfit the player qualifies for,
 * and sets the buttons and price. The player preview model is then given the outfit. A purchase
 * goes straight to ShopManager, or through UIFashionBuyConfirm for diamond items when the shop
 * asks for confirmation. The dress button switches the outfit on and off through FashionManager.
 */
using UnityEngine;

public class UIFashionDesc : MonoBehaviour
{
    [SerializeField]
    DragModerRender dragModerRender;
    [SerializeField]
    GameObject btnBuyObj;
    [SerializeField]
    UIButton btnLoad;
    [SerializeField]
    UILabel itemName;
    [SerializeField]
    UILabel priceNum;
    [SerializeField]
    GameObject diamondObj;
    [SerializeField]
    UILabel diamondNum;
    [SerializeField]
    UILabel itemInfo;
    [SerializeField]
    UILabel loadTxt;
    [SerializeField]
    UIFashionBuyConfirm confirmPanel;

    [SerializeField]
    UILabel vipOnlyTip;

    public int activeIndex = -1;
    GameObject LastChosen;

    FashionData m_data = new FashionData();
    int m_shopItemId;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null while no panel exists.
    /// </summary>
    static UIFashionDesc _instance;
    public static UIFashionDesc Instance
    {
        get
        {
            return _instance;
        }
    }
    protected bool bPayByDiamond;
    protected int costNum;
    /// <summary>
    /// Guard that lets repeated confirm taps schedule only one purchase, until CallShopMngPay runs
    /// and resets it.
    /// </summary>
    bool bEnablePay = true;
    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        if(dragModerRender)
        {
            // Points the drag renderer at PlayerUI's shared player model whenever the panel is
            // enabled.
            dragModerRender.myTarget = PlayerUI.Instance.myPlayer.gameObject;
        }
    }

    void OnDisable()
    {
        if(PlayerUI.Instance)
        {
            PlayerUI.Instance.initRes();
        }
    }

    public void UpdateUI(int shopItemID)
    {
        m_shopItemId = shopItemID;
        // RefreshUI must run first, because it loads the m_data that SetRes then passes to the
        // preview.
        RefreshUI();
        ShopItem item = ShopManager.instance.GetItem(m_shopItemId);
        int tempID = (int)item.itemId;
        FashionManager.instance.SetCurSelectFashion(tempID);
        PlayerUI.Instance.SetRes(m_data, true);
    }

    /// <summary>
    /// Same single-highlight bookkeeping as UIEquipDesc.SetCurrentEquip.
    /// </summary>
    public void SetCurrentSelect(GameObject obj, int index)
    {
        if (LastChosen == obj)
        {
            return;
        }
        if (LastChosen != null)
        {
            SafeGameObject.SetActiveSafe(LastChosen, false);
        }
        activeIndex = index;
        LastChosen = obj;
    }

    void SetState(bool bHas, bool bDressed, bool bVipOnly, int vipOnlyLvl)
    {
        if(btnBuyObj)
        {
            // Buy shows only for unowned, non-VIP items. The dress button shows only when the item
            // is owned. The VIP tip shows only for unowned VIP items.
            SafeGameObject.SetActiveSafe(btnBuyObj, (!bHas) && (!bVipOnly));
        }
        if (btnLoad)
        {
            SafeGameObject.SetActiveSafe(btnLoad.gameObject, bHas);

            // A dressed outfit offers take-off and an undressed one offers dress, each with its
            // matching button sprite.
            string key = (bDressed ? "UI_TEXT_SHOP_FASHION_TAKEOFF" : "UI_TEXT_SHOP_FASHION_DRESS");
            loadTxt.text = TextDataManager.GetText(key);
            btnLoad.normalSprite = bDressed ? "common_13" : "common_13_1";
        }
        if(vipOnlyTip)
        {
            SafeGameObject.SetActiveSafe(vipOnlyTip.gameObject, (!bHas) && bVipOnly);
            vipOnlyTip.text = string.Format(TextDataManager.GetText("SHOP_VIP_ONLY_TEXT"), vipOnlyLvl);
        }
    }

    public void OnBuyClick()
    {
        if(bPayByDiamond && ShopManager.bNeedConfirmByPayDiamond)
        {
            ShowConfirm();
        }
        else 
        {
            CallShopMngPay();
        }
    }

    public void OnPayByDiamondConfirm()
    {
        if(bEnablePay)
        {
            bEnablePay = false;
            // Deferred through Invoke with zero delay rather than a direct call; bEnablePay stays
            // false until the call runs.
            base.Invoke("CallShopMngPay", 0);
        }
    }

    void CallShopMngPay()
    {
        bEnablePay = true;
        ShopManager.instance.Buy(m_shopItemId, CostType.None);
    }

    void ShowConfirm()
    {
        if (confirmPanel)
        {
            confirmPanel.UpdateUI(m_shopItemId);
            confirmPanel.Show();
        }
    }

    public void OnLoadClick()
    {
        bool bHas = FashionManager.instance.HaveGot(m_data.templateID);
        bool bDressed = FashionManager.instance.HaveDressed(m_data.templateID);
        // A dressed outfit is taken off by passing -1; an undressed one is put on by its template
        // id.
        if (bDressed)
        {
            FashionManager.instance.DoDress(-1);
        }
        else
        {
            FashionManager.instance.DoDress(m_data.templateID);
        }

        ShopItem item = ShopManager.instance.GetItem(m_shopItemId);
        bool bVip = (item.itemMax == -1);
        int vipOnlyLvl = VipDataManager.GetVipLevelByItemType((int)item.itemId, (int)(VipLimiteType.VIP_PRODUCT_FASHION));
        // The state is set from !bDressed, the expected result of the toggle, without asking
        // FashionManager again.
        SetState(bHas, !bDressed, bVip, vipOnlyLvl);
    }

    public void RefreshUI()
    {
        ShopItem item = ShopManager.instance.GetItem(m_shopItemId);
        int tempID = (int)item.itemId;
        bool bHas = FashionManager.instance.HaveGot(tempID);
        bool bDressed = FashionManager.instance.HaveDressed(tempID);
        // An itemMax of -1 marks a VIP-only fashion.
        bool bVip = (item.itemMax == -1);

        int vipOnlyLvl = VipDataManager.GetVipLevelByItemType((int)item.itemId, (int)(VipLimiteType.VIP_PRODUCT_FASHION));
        // Example: with a required level of 3 and player level 5, DoGet grants the outfit and it
        // is treated as owned. A negative required level, such as -1 with player level 0, instead
        // clears the VIP flag, so the item is shown as buyable.
        if(!bHas && bVip && (int)UserData.instance.vipLevel >= vipOnlyLvl)
        {
            if(vipOnlyLvl >= 0)
            {
                //auto give fashion
                FashionManager.instance.DoGet(tempID);
                bHas = true;
            }
            else 
            {
                bVip = false;
            }
        }
        SetState(bHas, bDressed, bVip, vipOnlyLvl);
        m_data = FashionManager.GetStaticData(tempID);
        if (itemName)
        {
            itemName.text = m_data.name;
        }
        if (itemInfo)
        {
            itemInfo.text = m_data.desc;
        }

        // Diamond items hide the money label, show the diamond count, and record bPayByDiamond and
        // costNum for OnBuyClick. Other items show a formatted price, which overseas builds
        // replace with the store price from AndroidScript.
        if (item.costType == CostType.Diamond)
        {
            bPayByDiamond = true;
            costNum = (int)item.cost;
            if(priceNum)
            {
                SafeGameObject.SetActiveSafe(priceNum.gameObject, false);
            }
            if(diamondObj)
            {
                SafeGameObject.SetActiveSafe(diamondObj, true);
            }
            if(diamondNum)
            {
                diamondNum.text = item.cost + "";
            }
        }
        else
        {
            bPayByDiamond = false;
            if (priceNum)
            {
                SafeGameObject.SetActiveSafe(priceNum.gameObject, true);
                priceNum.text = TextDataManager.GetPriceText(item.cocospay, item.cost, "UI_TEXT_RMB_BUY");
                if (GlobalData.bOverseas)
                {
                    string priceNumString = AndroidScript.instance.GetProductShowPriceAndroid(item.cocospay);
                    priceNum.text = priceNumString;
                }
            }
            if(diamondObj)
            {
                SafeGameObject.SetActiveSafe(diamondObj, false);
            }
        }
    }
}
