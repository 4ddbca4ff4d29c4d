using UnityEngine;

/// <summary>
/// Currency bar of the main city: gold, diamonds and stamina on the right, the hero/achievement/
/// mail/shop icons beside them. Windows hide it or its right part while they are open.
/// </summary>
public class UICurrencyManager : MonoBehaviour
{
    public static UICurrencyManager instance;

    public UIPanel panel;
    public GameObject rightRoot;
    public UILabel labGold;
    public UILabel labDiamond;
    public UILabel labStamina;
    public PopupBoughtGold popupBoughtGold;   // 买到金币的飘字

    public FunctionIcon HeroProperty;
    public FunctionIcon HeroChengJiu;
    public FunctionIcon HeroMail;
    public FunctionIcon HeroShop;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// The labels are re-read every frame, so any change to money or stamina shows without a
    /// notification.
    /// </summary>
    void Update()
    {
        UserData ud = UserData.instance;
        labGold.text = ud.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD).ToString();
        labDiamond.text = ud.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND).ToString();
        // Stamina is cut to whole numbers, so 59.7 of 120 shows "59/120".
        labStamina.text = (int)ud.stamina + "/" + (int)ud.staminaLimit;
    }

    public static void Show()
    {
        if (instance != null)
        {
            SafeGameObject.SetActiveSafe(instance.gameObject, true);
        }
    }

    // 显示在窗口上面：面板深度放到窗口之上
    public static void Show(Transform window, int depth, bool bShowRight)
    {
        if (instance == null)
        {
            return;
        }
        SafeGameObject.SetActiveSafe(instance.gameObject, true);
        // Drawn one depth above the window, so a window at depth 10 puts the bar at 11.
        setDepth(depth + 1);
        ShowRightVisble(bShowRight);
    }

    public static void Hide()
    {
        if (instance != null)
        {
            SafeGameObject.SetActiveSafe(instance.gameObject, false);
        }
    }

    public static void ShowRightVisble(bool bVisible)
    {
        if (instance != null)
        {
            SafeGameObject.SetActiveSafe(instance.rightRoot, bVisible);
        }
    }

    /// <summary>
    /// Returns 0 when there is no bar or no panel.
    /// </summary>
    public static int getCurDepth()
    {
        if (instance == null || instance.panel == null)
        {
            return 0;
        }
        return instance.panel.depth;
    }

    public static void setDepth(int depth)
    {
        if (instance != null && instance.panel != null)
        {
            instance.panel.depth = depth;
        }
    }

    // 金币"+"：提示里是价格和一次得到的金币，确定后用钻石买，再弹出买到多少
    public void BtnBuyGold()
    {
        UITipManager tip = UITipManager.instance;
        UserData ud = UserData.instance;
        // Price and amount are read when the question opens. OK charges that price and gives that
        // amount.
        int price = ud.goldInfo.price, gold = ud.goldBoughtByOnce;
        tip.tipBuyGold.Refresh(price, gold);
        tip.ShowAreYouSure(tip.tipBuyGold.gameObject, null, () =>
        {
            // Diamonds are checked only at confirmation, after the player agrees.
            if (ud.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND) < price)
            {
                tip.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
                return;
            }
            ud.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, price);
            ud.addMoney(GlobalDef.MoneyType.MONEY_GOLD, gold, UDStatistics.DataKey.GoldByShop);
            popupBoughtGold.Refresh(price, gold, 1);
        });
    }

    // 体力"+"：提示里是价格、一次得到的体力和今天买过的次数，确定后用钻石买
    public void BtnBuyStamina()
    {
        UITipManager tip = UITipManager.instance;
        tip.ShowAreYouSure(tip.tipStamina.gameObject, null, () =>
        {
            UserData ud = UserData.instance;
            // 今天买满了次数就不再卖
            if (ud.staminaInfo.boughtCount >= ud.staminaInfo.boughtCountLimit)
            {
                // Once today's limit is reached, the purchase is refused without showing a tip.
                return;
            }
            if (!ud.HasDiamondBuyStamina())
            {
                tip.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
                return;
            }
            // The count rises only after both checks pass, so a refused purchase never uses up one
            // of today's buys.
            ud.staminaInfo.boughtCount++;
            ud.BuyStaminaSuccess();
            // subMoney 同时存下钻石和体力
            ud.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, ud.staminaInfo.price);
        });
    }

    public void BtnBuyDiamond()
    {
        FuncWindowControl.Show(GlobalDef.UIState.SHOP_DIAMOND);
    }
}
