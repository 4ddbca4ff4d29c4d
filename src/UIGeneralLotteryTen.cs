/*
 * Drives the ten-draw button. It shows the cost from a global parameter, shows a VIP marker while
 * vipLevel is below 1, and forwards clicks to onClick only at VIP level 1 or above, showing a VIP
 * tip otherwise.
 */
using UnityEngine;

public class UIGeneralLotteryTen : MonoBehaviour
{
    public UILabel cost;
    public GameObject vip; 
    public EventDelegate.Callback onClick;

    void Start()
    {
        int iCost = StaticGlobal_parameter.Instance().getInt(850006, "parameter");
        cost.text = iCost.ToString();
    }

    void OnEnable()
    {
        // Re-evaluated on every enable, not only at start.
        if (vip != null)
        {
            UserData data = MonoInstancePool.getInstance<UserData>();
            int vipLevel = data.vipLevel;
            SafeGameObject.SetActiveSafe(vip, vipLevel < 1);
        }
    }

    void OnClick()
    {
        UserData data = MonoInstancePool.getInstance<UserData>();
        int vipLevel = data.vipLevel;

        if (vipLevel >= 1)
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
}
