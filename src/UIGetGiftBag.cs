/*
 * Shows the gift bag whose id GiftBagDataManager holds as current, with its icon, name, prices, a
 * reused pool of gift cells and an optional countdown. OnEnable registers ShowBuySuccess with
 * ShopManager, fills the panel and logs an "open" event. The buy buttons call ShopManager.Buy. On
 * success, one or two success windows are chained through deferred Invoke calls before the VIP
 * update. When the countdown runs out, the bag is removed and the panel closes.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIGetGiftBag : MonoBehaviour
{

    public UISprite BagIcon;
    public UILabel BagName;
    public UILabel LabelBuy;
    public GameObject GiftHeroCell;
    public GameObject GiftItemCell;
    public UIGrid CellParent;
	public UIScrollView ScrollView;
    public GameObject btnBuy1;
    public GameObject btnBuy2;
    [SerializeField]
    UILabel LabelBuyShortmsg;
    [SerializeField]
    UILabel LabelBuyThirdparty;
    [SerializeField]
    GameObject sign;
    [SerializeField]
    UILabel signNum;
    [SerializeField]
    UILabel timeLimit;
    /// <summary>
    /// timeEnd is in seconds, and m_bagId is the bag id last drawn by UpdateUI. UpdateTimeLimit
    /// reads all three fields.
    /// </summary>
    bool bTimeLimit;
    long timeEnd;
    int m_bagId = -1;

    /// <summary>
    /// Cells created once are kept and reused by later UpdateUI calls; they are never destroyed
    /// here.
    /// </summary>
    private List<GameObject> CellList = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }
    // show panel
    void OnEnable()
    {
        // Assigning this handler makes purchase results go to this panel while it is open.
        ShopManager.instance.OnBuySuccess = ShowBuySuccess;
        

        int mapBagId = GiftBagDataManager.instance.currentBagId;
        UpdateUI(mapBagId);

        GiftBagModel giftBagModel = GiftBagDataManager.instance.GetGiftBag(mapBagId);
        // Analytics record sent to the Android bridge under the "payCheck" event, with the bag
        // name, third-party price and action.
        JsonObject jsonObj = new JsonObject();
        jsonObj.Add("gift_name", giftBagModel.name);
        jsonObj.Add("gift_price", giftBagModel.costThirdparty.ToString());
        jsonObj.Add("gift_action", "open");
        AndroidScript.instance.LogEvent("payCheck", jsonObj.ToString());
    }

    // close panel
    void OnDisable()
    {
        // Turns the right-hand currency display back on when the panel closes.
        UICurrencyManager.ShowRightVisble(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateUI(int mapBagId)
    {
        GiftBagModel currentBagPool = GiftBagDataManager.instance.GetGiftBag(mapBagId);
        if (currentBagPool == null)
        {
            return;
        }

        BagIcon.spriteName = currentBagPool.icon;
        BagIcon.MakePixelPerfect();
        BagName.text = currentBagPool.GetName();

        // Only one buy button shows when either price is zero, because only one payment route has
        // a price.
        bool bDisableAnonyBuy = currentBagPool.cost == 0 || currentBagPool.costThirdparty == 0;
        if (bDisableAnonyBuy)
        {
            ObscuredFloat price = currentBagPool.cost;
            // Uses whichever price is non-zero. Example: cost 0, costThirdparty 6 gives 6. When
            // both are zero, it stays 0.
            if (currentBagPool.cost != 0)
            {
                price = currentBagPool.cost;
            }
            else
            {
                price = currentBagPool.costThirdparty;
            }
            LabelBuy.text = TextDataManager.GetPriceText(currentBagPool.iap, (float)price, "UI_TEXT_RMB_BUY2", currentBagPool.GetName());
            if (GlobalData.bOverseas)
            {
                string txt = AndroidScript.instance.GetProductShowPriceAndroid(currentBagPool.cocospay);
                LabelBuy.text = txt;
            }
        }
        // btnBuy1 is the single-price button, and btnBuy2 holds the two labels filled below for
        // the two routes.
        SafeGameObject.SetActiveSafe(btnBuy1, bDisableAnonyBuy);
        SafeGameObject.SetActiveSafe(btnBuy2, !bDisableAnonyBuy);
        LabelBuyShortmsg.text = TextDataManager.GetPriceText(currentBagPool.iap, (float)currentBagPool.cost, "UI_TEXT_RMB_BUY3");
        LabelBuyThirdparty.text = TextDataManager.GetPriceText(currentBagPool.iap, (float)currentBagPool.costThirdparty, "UI_TEXT_RMB_BUY4");
        // In overseas builds the store's price string replaces the third-party label, as it does
        // for LabelBuy above.
        if (GlobalData.bOverseas)
        {
            string txt = AndroidScript.instance.GetProductShowPriceAndroid(currentBagPool.cocospay);
            LabelBuyThirdparty.text = txt;
        }

        if (sign)
        {
            bool bEqual = currentBagPool.cost == currentBagPool.costThirdparty;
            // When the two prices differ, the third-party label moves 32 units right and the sign
            // is shown next to it.
            int off = bEqual ? 0 : 32;
            LabelBuyThirdparty.transform.localPosition = new Vector3((float)off, 0, 0);
            SafeGameObject.SetActiveSafe(sign, !bEqual);
        }

        // 清空Cell List
        foreach (var item in CellList)
        {
            SafeGameObject.SetActiveSafe(item, false);
        }

        int maxCellNum = CellList.Count;
        int giftNum = currentBagPool.Gifts.Count;
        for (int index = 0; index < giftNum; index++)
        {
            A_Gift gift = currentBagPool.Gifts[index];
            // Existing cells are refilled in order, and new ones are created only for gifts beyond
            // the pool size.
            if (index < maxCellNum)
            {
                CellList[index].GetComponent<UIBaseGiftCell>().UpdateUI(gift);
                SafeGameObject.SetActiveSafe(CellList[index], true);
            }
            else
            {
                // All new cells come from GiftItemCell, whatever the gift type, and are parented
                // under the grid at unit scale.
                GameObject temp = (GameObject)Instantiate(GiftItemCell, Vector3.zero, Quaternion.identity);
                Transform trans = temp.transform;

                trans.parent = CellParent.transform;

                trans.localScale = Vector3.one;
                trans.localPosition = Vector3.zero;
                SafeGameObject.SetActiveSafe(temp, true);

                UIBaseGiftCell giftItem = temp.GetComponent<UIBaseGiftCell>();
                giftItem.UpdateUI(gift);

                CellList.Add(temp);
            }
        }

        // Lays out the cells again after some were hidden, refilled or added.
        CellParent.Reposition();

        m_bagId = mapBagId;

        // Example: a server value of 1700000000000 ms becomes 1700000000 s, to compare with
        // getNowTimestamp.
        timeEnd = (long)currentBagPool.timeEnd / 1000;// 服务器给的是毫秒的服务器时间
        bTimeLimit = currentBagPool.bTimeLimit;
        SafeGameObject.SetActiveSafe(timeLimit.gameObject, bTimeLimit);
        // Stops any countdown from an earlier call, so repeated UpdateUI calls never run two
        // timers.
        CancelInvoke("UpdateTimeLimit");
        if (bTimeLimit)
        {
            // Ticks straight away, then every second.
            InvokeRepeating("UpdateTimeLimit", 0f, 1f);
        }
    }

    public void Buy()
    {
        int mapBagId = GiftBagDataManager.instance.currentBagId;
        // Buys the current bag id rather than m_bagId; the "buy" analytics event is logged after
        // the request.
        ShopManager.instance.Buy(mapBagId, CostType.None);
        

        GiftBagModel bagItem = GiftBagDataManager.instance.GetGiftBag(mapBagId);
        JsonObject jsonObj = new JsonObject();
        jsonObj.Add("gift_name", bagItem.name);
        jsonObj.Add("gift_price", bagItem.costThirdparty.ToString());
        jsonObj.Add("gift_action", "buy");
        jsonObj.Add("gift_from", "mainmenu");
        AndroidScript.instance.LogEvent("payCheck", jsonObj.ToString());

    }

    public void BuyShortmsg()
    {
        int mapBagId = GiftBagDataManager.instance.currentBagId;
        // Same purchase, but with CostType.Money passed instead of CostType.None.
        ShopManager.instance.Buy(mapBagId, CostType.Money);
    }

    void ShowBuySuccess(int id)
    {
        GiftBagModel giftBag = GiftBagDataManager.instance.GetGiftBag(id);
        // Bags that carry the first-charge gift show a second window after the first one, and only
        // then close this panel.
        if (giftBag.bGetFirstChargeGift)
        {
            UIShowSuccessWindow.instance.Show(transform.parent.gameObject, giftBag.GetShowItems(), GetFirstChargeAwardDelay);
        }
        else
        {
            UIShowSuccessWindow.instance.Show(transform.parent.gameObject, giftBag.GetShowItems(), updateVIP);
            // Ordinary bags close this panel at once, and the VIP update runs when the success
            // window finishes.
            SafeGameObject.SetActiveSafe(gameObject, false);
        }
    }

    void updateVIP()
    {
        VipDataManager.instance.showBuyVipSuccess();
    }

    void GetFirstChargeAwardDelay()
    {
        // The first-charge window opens from a later Invoke, not inside the first window's
        // callback.
        Invoke("GetFirstChargeAward", 0f);
    }

    void GetFirstChargeAward()
    {
        UIShowSuccessWindow.instance.Show(transform.parent.gameObject, ShopItem.GetFirstChargeGiftItems(), updateVIPDelay);
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    void updateVIPDelay()
    {
        // The VIP update is deferred the same way, after the first-charge window.
        Invoke("updateVIP", 0f);
    }

    void UpdateTimeLimit()
    {
        if (timeLimit && bTimeLimit)
        {
            long time = GlobalFunc.getNowTimestamp();
            // Seconds left until the bag's end time, counted against the current timestamp.
            long value = timeEnd - time;
            if (value > 0)
            {
                // Example: 3725 s gives 1 hour, 125 s, then 2 minutes and 5 s, shown as "1:02:05";
                // hours have no upper bound or padding.
                long hour = value / 3600;
                value = value % 3600;
                long minute = value / 60;
                value = value % 60;
                long second = value;
                string content = string.Format("{0}:{1:D2}:{2:D2}", hour, minute, second);
                timeLimit.text = content;
            }
            else
            {
                // On expiry the bag is removed, the main menu gift icon is refreshed, the timer
                // stops and the panel closes.
                GiftBagDataManager.instance.Remove(m_bagId);

                MainMenuManager.instance.refreshGiftIcon();
                CancelInvoke("UpdateTimeLimit");
                SafeGameObject.SetActiveSafe(gameObject, false);
            }
        }
    }
}
