using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A function button of the main city: icon and name, the lock with its unlock hint, the new-message
/// dot, the "not used yet" tip, the gift light and the time-limit countdown of gift bags.
/// </summary>
public class FunctionIcon : MonoBehaviour
{
    public int id;
    public UISprite funcIcon;
    public new UILabel name;
    public GameObject lockObj;
    public UILabel labLock;
    public GameObject newMsg;
    public GameObject tip;
    public GameObject giftEf;
    public UILabel labTime;

    private bool bTimeLimit;
    private long timeEnd;

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    // 功能开关（服务器控制）：关掉的功能不显示
    public void SetEnabled(bool bEnabled)
    {
        SafeGameObject.SetActiveSafe(gameObject, bEnabled);
    }

    // 未解锁：图标变灰，显示解锁条件，按钮不可点
    public void setFuncClose(string msg)
    {
        funcIcon.color = Color.gray;
        SafeGameObject.SetActiveSafe(lockObj, true);
        labLock.text = msg;
        SetClickable(false);
    }

    // 解锁：name 为空时保留原名
    public void setFuncOpen(string funcName)
    {
        funcIcon.color = Color.white;
        SafeGameObject.SetActiveSafe(lockObj, false);
        if (!string.IsNullOrEmpty(funcName))
        {
            name.text = funcName;
        }
        SetClickable(true);
    }

    void SetClickable(bool bClick)
    {
        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = bClick;
        }
    }

    public void showNewMsg()
    {
        SafeGameObject.SetActiveSafe(newMsg, true);
    }

    public void hideNewMsg()
    {
        SafeGameObject.SetActiveSafe(newMsg, false);
    }

    public void ShowTip()
    {
        SafeGameObject.SetActiveSafe(tip, true);
    }

    public void HideTip()
    {
        SafeGameObject.SetActiveSafe(tip, false);
    }

    public void showGiftEf()
    {
        SafeGameObject.SetActiveSafe(giftEf, true);
    }

    public void hideGiftEf()
    {
        SafeGameObject.SetActiveSafe(giftEf, false);
    }

    // 首充不限时：不显示倒计时，首充未领时图标发光
    public void SetFirstChargeTime(bool bFirstCharge)
    {
        bTimeLimit = false;
        CancelInvoke("UpdateTimeLimit");
        SafeGameObject.SetActiveSafe(labTime, false);
        SafeGameObject.SetActiveSafe(giftEf, bFirstCharge);
    }

    /// <summary>
    /// Gift bag countdown; end is the server time in milliseconds. At the end the bag is removed
    /// and the gift icons refreshed.
    /// </summary>
    public void SetTimeLimit(bool bLimit, ObscuredLong end, int bagId)
    {
        id = bagId;
        bTimeLimit = bLimit;
        timeEnd = (long)end / 1000;
        SafeGameObject.SetActiveSafe(labTime, bTimeLimit);
        CancelInvoke("UpdateTimeLimit");
        if (bTimeLimit)
        {
            InvokeRepeating("UpdateTimeLimit", 0f, 1f);
        }
    }

    void UpdateTimeLimit()
    {
        long value = timeEnd - GlobalFunc.getNowTimestamp();
        if (value > 0)
        {
            labTime.text = string.Format("{0}:{1:D2}:{2:D2}", value / 3600, value % 3600 / 60, value % 60);
            return;
        }
        CancelInvoke("UpdateTimeLimit");
        GiftBagDataManager.instance.Remove(id);
        MainMenuManager.instance.refreshGiftIcon();
    }
}
