/*
 * Connects a native SDK's string callbacks to the game for SDK init, login, logout and in-app
 * payment. Init, login and profile calls go to a lazily created BaseSDKManager. For a payment, Pay
 * stores the item in curGoods and requests an order id. OnGetOrder hands the order to the SDK and
 * files the item under that id. Result callbacks then set the state of the curOrder entry, and
 * server checks either confirm delivery or retry up to checkMax times.
 */
using UnityEngine;
using System.Collections.Generic;

public class IOSThirdpartyManager : MonoBehaviour
{
    public static IOSThirdpartyManager instance
    {
        get
        {
            return MonoInstancePool.getInstance<IOSThirdpartyManager>();
        }
    }

    /// <summary>
    /// Created on first use of sdkMng.
    /// </summary>
    private BaseSDKManager mSDKMng;
    public BaseSDKManager sdkMng
    {
        get
        {
            if (mSDKMng == null)
            {
                mSDKMng = new BaseSDKManager();
            }
            return mSDKMng;
        }
    }

    /// <summary>
    /// Static, so every instance shares the init outcome; once init succeeds, later InitSDK calls
    /// replay the stored code instead of initializing again.
    /// </summary>
    private static bool bInitSDK = false;
    private static string mInitResultCode = "0";

    public void InitSDK()
    {
        if (!bInitSDK)
        {
            sdkMng.InitSDK();
        }
        else
        {
            OnInitResult(mInitResultCode);
        }
    }

    public void OnInitResult(string _resultCode)
    {
        mInitResultCode = _resultCode;
        // int.Parse throws on a non-numeric code; only 0 counts as success.
        int resultCode = int.Parse(_resultCode);
        
        bInitSDK = resultCode == 0;
        sdkMng.initResult(resultCode);
    }

    public void LoginGuest()
    {
        sdkMng.loginGuest();
    }

	public void Login()
	{
        sdkMng.login();
	}

    public void OnLoginSuccess(string msg)
    {
        sdkMng.loginCheck(msg);
    }

    public void OnLoginFailed(string msg)
    {
        Debug.Log("OnLoginFailed : " + msg);
        UITipManager.instance.ShowNormal("Tip_Wait_For_LOGINFAIL", ReLogin);
    }

    /// <summary>
    /// Passed as the login-failure tip's callback; it restarts the flow by reporting a successful
    /// init result (0) to the SDK manager.
    /// </summary>
    void ReLogin()
    {
        sdkMng.initResult(0);
    }

    public void OnLoginOut(string msg)
    {
        // For players above level 1, user info is sent to the server first, and the flag marks
        // that a relogin should follow the update; others just quit.
        if (UserData.instance.level > 1)
        {
            HttpMsgHandler.bReLoginAfterUpdateUserInfo = true;
            HttpMsgHandler.updateUserInfo();   
        }
        else
        {
            exit();
        }
    }

    /// <summary>
    /// Wipes saved prefs and pooled singletons and clears the token and guid before switching to
    /// the login scene, so no old session data carries over.
    /// </summary>
    public void AfterUpdateUserInfo()
    {
        PlayerPrefsX.DeleteAll();
        PlayerPrefsX.Save();
        FortressTaskManager.instance.StopTaskTimer();
        MonoInstancePool.ResetAllInstance();
        UserData.instance.token = string.Empty;
        UserData.instance.guid = 0;
        SceneCtrl.ToLogin();
    }

    public void OnLoginOutFail(string msg)
    {
        UITipManager.instance.ShowNormal("安趣帐号退出失败，请重启游戏！", exit);
    }

    static void exit()
    {
        Application.Quit();
    }

    public enum CurrentPayState
    {
        NON = 0,
        Succeed,
        Failed,
        Unknown,

        COUNT,
    }
    public class GoodsInfo
    {
        public bool mIsActive = false;
        public string mId = string.Empty;
        public string mName = string.Empty;
        public float mPrice = 0.0f;
        public string mIap = string.Empty;
        public int checkCont = 0;
        public CurrentPayState mCurPayState = CurrentPayState.NON;
        public bool IsPaySucceed()
        {
            return mCurPayState == CurrentPayState.Succeed;
        }

        public bool IsPayUnknown()
        {
            return mCurPayState == CurrentPayState.Unknown;
        }
    }

    /// <summary>
    /// Keyed by order id; entries are never removed, and mIsActive false marks an order as
    /// finished.
    /// </summary>
    Dictionary<string, GoodsInfo> m_goodsInfo = new Dictionary<string, GoodsInfo>();

    /// <summary>
    /// Holds the item that is waiting for an order id; while it is active, further Pay calls are
    /// ignored.
    /// </summary>
    GoodsInfo curGoods = new GoodsInfo();
    string curOrder = string.Empty;
    /// <summary>
    /// CheckPay sends requests while checkCont is 0, 1 or 2; on the fourth call checkCont is 3, so
    /// the order is closed instead.
    /// </summary>
    int checkMax = 3;

    public void Pay(string goodsId, string goodsName, float price, string channelBilling)
    {
        Debug.Log("IOSThirdpartyManager pay");

        if(!curGoods.mIsActive)
        {
            curGoods.mIsActive = true;
            curGoods.mId = goodsId;
            curGoods.mName = goodsName;
            curGoods.mPrice = price;
            curGoods.mIap = channelBilling;

            HttpMsgHandler.GetIOSThirdpartyGoodsOrderReq();
        }
    }

    public void OnGetOrder(string _order)
    {
        Debug.Log("OnGetOrder : " + _order);

        if (curGoods.mIsActive)
        {
            curOrder = _order;

            string role = GlobalFunc.GetPlayerName(UserData.instance.guid, UserData.instance.userName);
            mSDKMng.payOrder(curGoods.mPrice, _order, curGoods.mName, curGoods.mIap, role);

            // Each order id must be new because Dictionary.Add rejects duplicate keys; curGoods is
            // then replaced so the stored item stays with its order.
            m_goodsInfo.Add(_order, curGoods);
            curGoods = new GoodsInfo();
        }
    }

    public void OnGetOrderTimeout()
    {
        // Frees curGoods so that a later Pay call can request an order again.
        curGoods.mIsActive = false;
    }

	public void PayFailed(string msg)
	{
        // curOrder is the most recently obtained order, and the indexer requires it to be present
        // in the map.
        m_goodsInfo[curOrder].mCurPayState = CurrentPayState.Failed;

		Debug.Log("PayFailed : " + msg);
        UITipManager.instance.ShowNormal("TIP_PAY_FAILED_1");
	}

    public void PaySucceed(string msg)
    {
        m_goodsInfo[curOrder].mCurPayState = CurrentPayState.Succeed;

        Debug.Log("PaySucceed : " + msg);

        CheckPaySucceed(curOrder);
    }

    public void PayUnknown(string msg)
    {
        m_goodsInfo[curOrder].mCurPayState = CurrentPayState.Unknown;

        Debug.Log("PayUnknown : " + msg);

        // Cancelling first keeps a single poll running: it runs immediately, then every 8 seconds.
        CancelInvoke("AutoCheckPay");
        InvokeRepeating("AutoCheckPay", 0f, 8f);
    }

    /// <summary>
    /// Polls every active order whose state is unknown and which is below the check limit, and
    /// stops repeating once no order qualifies.
    /// </summary>
    void AutoCheckPay()
    {
        int num = 0;
        foreach (KeyValuePair<string, GoodsInfo> current in m_goodsInfo)
        {
            GoodsInfo ginfo = current.Value;
            if (ginfo.mIsActive && ginfo.IsPayUnknown() && ginfo.checkCont < checkMax)
            {
                CheckPay(current.Key);
                num++;
            }
        }

        if (num == 0)
        {
            CancelInvoke("AutoCheckPay");
        }
    }

    void CheckPay()
    {
        Debug.Log("CheckPay");
        CheckPay(curOrder);
    }

    public void CheckPay(string _order)
    { 
        if (m_goodsInfo.ContainsKey(_order))
        {
            GoodsInfo ginfo = m_goodsInfo[_order];
            if (ginfo.mIsActive)
            {
                Debug.Log("CheckPay : order = " + _order + ", count = " + ginfo.checkCont);

                if (ginfo.checkCont >= checkMax)
                {
                    ginfo.mIsActive = false;
                    UITipManager.HideWaitPanel();
                    // The client saw success but the server never confirmed it, so the player is
                    // warned.
                    if (ginfo.IsPaySucceed())
                    {
                        UITipManager.instance.ShowNormal("TIP_PAY_FAILED_2");
                    }
                }
                else
                {
                    // Sends whether the client reported success, then counts the attempt.
                    HttpMsgHandler.SendIOSThirdpartyPayCheckReq(_order, ginfo.IsPaySucceed());

                    ginfo.checkCont++;
                }
            }
        }
       
    }
    /// <summary>
    /// The server confirmed the order, so it is closed and the item is delivered through
    /// PayCallBack.
    /// </summary>
    public void CheckPaySucceed(string _order)
    {
        Debug.Log("CheckPaySucceed : " + _order);
        if (m_goodsInfo.ContainsKey(_order))
        {
            GoodsInfo ginfo = m_goodsInfo[_order];
            ginfo.mIsActive = false;
            AndroidScript.instance.PayCallBack(ginfo.mId, ginfo.mIap);
        }
        
    }

    public void CheckPayFailed(string _order)
    {
        if (m_goodsInfo.ContainsKey(_order))
        {
            GoodsInfo ginfo = m_goodsInfo[_order];
            // A server rejection triggers a retry only when the client itself reported success.
            if (ginfo.mIsActive && ginfo.IsPaySucceed())
            {
                CheckPay(_order);
            }
        }   
    }

    public void CheckPayTimeout()
    {
        // A check that timed out is resent for the latest order.
        CheckPay(curOrder);
    }

    public void SetPlayerInfo()
    {
        sdkMng.SetPlayerInfo();
    }
}
