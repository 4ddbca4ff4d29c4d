using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pop-up tips: a message with OK, a yes/no question, "not enough money" with a way to the shop,
/// the VIP level-up notice, the pay type picker, a short floating tip and the network wait panel.
/// BtnOK/BtnCancel close the tip on top and run its callback.
/// </summary>
public class UITipManager : MonoBehaviour
{
    public const string PREFAB_PATH = "Prefab/UI/Tip/UITipManager";
    public const string PAY_TYPE_PATH = "Prefab/UI/Tip/PayTypeSelect";

    public delegate void DelOnClick();

    private static UITipManager _instance;
    /// <summary>
    /// Set only for a manager made from the prefab, so RemoveSelf destroys only that one and not a
    /// scene instance.
    /// </summary>
    private static bool bCreated = false;

    public UITipPanel pnlNormal;
    public UILabel labNormalOK;
    public UITipPanel pnlSure;
    public UILabel labSureOK;
    public UILabel labSureCancel;
    public GameObject btnSureClose;
    public UITipPanel pnlMoney;
    public UISprite sprMoney;
    public UITipPanel pnlVip;
    public UISprite sprVipLevel;
    public UITipPanel pnlTip;
    public UITipPanel pnlWait;
    public TipContentStamina tipStamina; // 买体力的提示内容
    public TipContentBuyGold tipBuyGold; // 买金币的提示内容

    // 打开的提示，后打开的在上面；按钮作用于最上面的那个
    private List<UITipPanel> openPanels = new List<UITipPanel>();
    private Dictionary<UITipPanel, DelOnClick> okCallbacks = new Dictionary<UITipPanel, DelOnClick>();
    private Dictionary<UITipPanel, DelOnClick> cancelCallbacks = new Dictionary<UITipPanel, DelOnClick>();
    private GameObject sureContent;
    private DelOnClick onWaitTimeout;
    private UIPayTypeSelect payTypeSelect;
    private int sureOKSize;
    private int sureCancelSize;

    /// <summary>
    /// The tip manager of the scene, else one made from the prefab (it goes with the scene).
    /// </summary>
    public static UITipManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UITipManager)) as UITipManager;
            }
            if (_instance == null)
            {
                // No manager exists in the scene, so one is made from the prefab.
                GameObject go = Instantiate(Resources.Load(PREFAB_PATH)) as GameObject;
                go.name = "UITipManager";
                _instance = go.GetComponent<UITipManager>();
                bCreated = true;
            }
            return _instance;
        }
    }

    void Awake()
    {
        // The first manager keeps the slot. A later Awake does not replace it.
        if (_instance == null)
        {
            _instance = this;
        }
        // Base font sizes are stored once, so the size additions never build up. With a base of
        // 24, okSizeAdd 4 gives 28 and the next call with 0 gives 24 again.
        if (labSureOK != null) sureOKSize = labSureOK.fontSize;
        if (labSureCancel != null) sureCancelSize = labSureCancel.fontSize;
        SafeGameObject.SetActiveSafe(pnlNormal, false);
        SafeGameObject.SetActiveSafe(pnlSure, false);
        SafeGameObject.SetActiveSafe(pnlMoney, false);
        SafeGameObject.SetActiveSafe(pnlVip, false);
        SafeGameObject.SetActiveSafe(pnlTip, false);
        SafeGameObject.SetActiveSafe(pnlWait, false);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
            bCreated = false;
        }
    }

    // 战斗里换成战斗界面自己的提示：去掉自己创建的那个
    public static void RemoveSelf()
    {
        if (_instance != null && bCreated)
        {
            // Deactivated first because Destroy only takes effect at the end of the frame.
            _instance.gameObject.SetActive(false);
            Destroy(_instance.gameObject);
        }
        _instance = null;
        bCreated = false;
    }

    public void ShowNormal(string tip, DelOnClick onClick = null, string btnText = null)
    {
        if (labNormalOK != null)
        {
            labNormalOK.text = TextDataManager.GetText(string.IsNullOrEmpty(btnText) ? "Tip_OK" : btnText);
        }
        Open(pnlNormal, TextDataManager.GetText(tip), onClick, null);
    }

    public void showUnLockTipPanel(string tips, DelOnClick onClick)
    {
        ShowNormal(tips, onClick, null);
    }

    /// <summary>
    /// content: an extra object shown inside the question (null for text only); the sizes are
    /// added to the button fonts; bShowClose shows a close button when cancel does something else.
    /// </summary>
    public void ShowAreYouSure(GameObject content, string tip, DelOnClick onClickOK, DelOnClick onClickCancel = null,
        string okText = null, string cancelText = null, int okSizeAdd = 0, int cancelSizeAdd = 0, bool bShowClose = false)
    {
        if (labSureOK != null)
        {
            labSureOK.text = TextDataManager.GetText(string.IsNullOrEmpty(okText) ? "Tip_OK" : okText);
            labSureOK.fontSize = sureOKSize + okSizeAdd;
        }
        if (labSureCancel != null)
        {
            labSureCancel.text = TextDataManager.GetText(string.IsNullOrEmpty(cancelText) ? "Tip_Cancel" : cancelText);
            labSureCancel.fontSize = sureCancelSize + cancelSizeAdd;
        }
        SafeGameObject.SetActiveSafe(btnSureClose, bShowClose);
        Open(pnlSure, string.IsNullOrEmpty(tip) ? string.Empty : TextDataManager.GetText(tip), onClickOK, onClickCancel);
        // Content is swapped after Open: the previous content is hidden and the new one shown.
        // With null content, only text shows.
        SafeGameObject.SetActiveSafe(sureContent, false);
        sureContent = content;
        SafeGameObject.SetActiveSafe(sureContent, true);
    }

    /// <summary>
    /// OK goes to the shop tab of that money; onGoShop runs first (e.g. closes the calling panel).
    /// </summary>
    public void ShowMoneyNotEnough(string tip, GlobalDef.MoneyType type, DelOnClick onGoShop = null)
    {
        if (sprMoney != null)
        {
            sprMoney.spriteName = GlobalFunc.moneyIcon((int)type);
        }
        // OK runs onGoShop and then opens the shop tab. Cancel has no callback.
        Open(pnlMoney, TextDataManager.GetText(tip), () =>
        {
            if (onGoShop != null)
            {
                onGoShop();
            }
            if (UIManager.instance != null)
            {
                FuncWindowControl.Show(type == GlobalDef.MoneyType.MONEY_DIAMOND ? GlobalDef.UIState.SHOP_DIAMOND : GlobalDef.UIState.SHOP_GOLD);
            }
        }, null);
    }

    public static void ShowEquipBagFull()
    {
        instance.ShowNormal("Tip_EquipBagFull");
    }

    public void showVipTip(int vipLevel, DelOnClick onClose)
    {
        if (sprVipLevel != null)
        {
            sprVipLevel.spriteName = GlobalFunc.GetVipNumSpriteName(vipLevel);
        }
        Open(pnlVip, string.Empty, onClose, null);
    }

    // 支付方式选择面板：创建后自己 LoginPanel 登记，选中一项后 BtnOK 继续支付
    public void ShowPayTypeSelect(DelOnClick onSelected)
    {
        if (payTypeSelect == null)
        {
            GameObject go = Instantiate(Resources.Load(PAY_TYPE_PATH)) as GameObject;
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            payTypeSelect = go.GetComponent<UIPayTypeSelect>();
        }
        Open(payTypeSelect, string.Empty, onSelected, null);
    }

    public void LoginPanel(UIPayTypeSelect panel)
    {
        payTypeSelect = panel;
    }

    /// <summary>
    /// A floating tip; it hides after time seconds, a negative time keeps it up.
    /// </summary>
    public void ShowTip(string tip, float time)
    {
        // The old hide timer is cancelled, so a new tip always gets its full time.
        CancelInvoke("HideTip");
        pnlTip.SetText(string.Empty, TextDataManager.GetText(tip));
        SafeGameObject.SetActiveSafe(pnlTip, true);
        // A zero or negative time schedules no hide.
        if (time > 0f)
        {
            Invoke("HideTip", time);
        }
    }

    void HideTip()
    {
        SafeGameObject.SetActiveSafe(pnlTip, false);
    }

    // 等待网络返回：超时后关掉并回调
    public static void ShowWaitPanel(DelOnClick onTimeout, float time, string tip)
    {
        UITipManager mng = instance;
        // A new wait replaces the previous timer and callback.
        mng.CancelInvoke("WaitTimeout");
        mng.onWaitTimeout = onTimeout;
        mng.pnlWait.SetText(string.Empty, string.IsNullOrEmpty(tip) ? string.Empty : TextDataManager.GetText(tip));
        SafeGameObject.SetActiveSafe(mng.pnlWait, true);
        mng.Invoke("WaitTimeout", time);
    }

    public static void HideWaitPanel()
    {
        if (_instance == null)
        {
            return;
        }
        _instance.CancelInvoke("WaitTimeout");
        _instance.onWaitTimeout = null;
        SafeGameObject.SetActiveSafe(_instance.pnlWait, false);
    }

    void WaitTimeout()
    {
        // Copied before HideWaitPanel clears it.
        DelOnClick callback = onWaitTimeout;
        HideWaitPanel();
        if (callback != null)
        {
            callback();
        }
    }

    public void BtnOK()
    {
        Answer(okCallbacks);
    }

    public void BtnCancel()
    {
        Answer(cancelCallbacks);
    }

    // 右上角关闭：不回调
    public void BtnClose()
    {
        Answer(null);
    }

    void Answer(Dictionary<UITipPanel, DelOnClick> callbacks)
    {
        // When no tip is open, the buttons do nothing.
        if (openPanels.Count == 0)
        {
            return;
        }
        UITipPanel panel = openPanels[openPanels.Count - 1];
        // Open stores both callbacks for every panel it opens, possibly as null, so the lookup
        // finds the top panel.
        DelOnClick callback = callbacks != null ? callbacks[panel] : null;
        // The panel closes before the callback runs, so the callback can open another tip, even
        // the same panel, without it closing.
        Close(panel);
        if (callback != null)
        {
            callback();
        }
    }

    void Open(UITipPanel panel, string content, DelOnClick onClickOK, DelOnClick onClickCancel)
    {
        // Removing and then adding moves a reopened panel to the top without duplicates. Its
        // callbacks are replaced.
        openPanels.Remove(panel);
        openPanels.Add(panel);
        okCallbacks[panel] = onClickOK;
        cancelCallbacks[panel] = onClickCancel;
        panel.SetText(string.Empty, content);
        SafeGameObject.SetActiveSafe(panel, true);
    }

    void Close(UITipPanel panel)
    {
        SafeGameObject.SetActiveSafe(panel, false);
        openPanels.Remove(panel);
        // Closing the question also hides its extra content and forgets it.
        if (panel == pnlSure)
        {
            SafeGameObject.SetActiveSafe(sureContent, false);
            sureContent = null;
        }
    }
}
