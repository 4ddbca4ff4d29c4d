/*
 * Drives the special-draw button. It shows the cost from a global parameter, and on every enable
 * refreshes the VIP marker, the tip text and the remaining daily purchases. Clicks reach onClick
 * only when VipDataManager allows the special draw; otherwise a VIP tip is shown.
 */
using UnityEngine;

public class UIGeneralLotterySpecial : MonoBehaviour
{
    [SerializeField]
    private UILabel cost = null;
    [SerializeField]
    private GameObject vip = null;
    [SerializeField]
    private UILabel dailyCount = null;
    [SerializeField]
    private UILabel tips = null;

    public EventDelegate.Callback onClick;

    void Start()
    {
        int iCost = StaticGlobal_parameter.Instance().getInt(850005, "parameter");
        cost.text = iCost.ToString();
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void OnClick()
    {
        if (VipDataManager.generalLotterySpecialEnabled())
        {
            if (onClick != null)
            {
                onClick();
            }
        }
        else
        {
            UITipManager.instance.ShowNormal("Tip_NeedVip1");
        }
    }

	public void OnClickBtn()
	{
		OnClick();
	}

    public void UpdateUI()
    {
        if (vip != null)
        {
            // The VIP marker is visible exactly when the special draw is not yet allowed.
            SafeGameObject.SetActiveSafe(vip, !VipDataManager.generalLotterySpecialEnabled());
        }

        if (tips)
        {
            string s = GlobalData.lotteryCtrl ? "UI_TEXT_LOTTERY_TIP_SPECIAL_1" : "UI_TEXT_LOTTERY_TIP_SPECIAL_2";
            tips.text = TextDataManager.GetText(s);
        }
        UpdateBuyCount();
    }

    void UpdateBuyCount()
    {
        if (dailyCount)
        {
            // When GlobalData.bOverseas is set, the daily limit label is hidden and nothing is
            // formatted.
            if (GlobalData.bOverseas)
            {
                SafeGameObject.SetActiveSafe(dailyCount.gameObject, false);
                return;
            }

            SafeGameObject.SetActiveSafe(dailyCount.gameObject, true);
            string format = TextDataManager.GetText("UI_TEXT_DAILY_BUY_LIMIT");
            int limit = StaticGlobal_parameter.Instance().getInt(850136, "parameter");
            // Remaining equals the limit minus today's special draws. For example, a limit of 5
            // with 2 used gives 3, and both numbers fill placeholders {0} and {1} of the localized
            // format.
            int leftTimes = limit - UserData.instance.lotterySpecialDailyCount;
            dailyCount.text = string.Format(format, leftTimes, limit);
        }
    }
}
