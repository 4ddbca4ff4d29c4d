/*
 * Equipment-set lottery panel that shows the diamond price, the remaining daily draws and the
 * triple-set and bonus-potion tips, and forwards a permitted button press to whatever handler is
 * in onClick. UIGeneralLottery assigns that handler in its Start, and the handler performs the
 * actual draw; this panel only gates the press on the VIP check and on bag space, then redraws
 * itself. UpdateUI runs on every enable and after each forwarded click, so the labels follow the
 * latest daily count and first-draw state.
 */
using UnityEngine;

public class UIEquipmentSetLottery : MonoBehaviour
{
    [SerializeField]
    private UILabel cost;

    [SerializeField]
    private GameObject vip;

    [SerializeField]
    private UILabel tripleTip;

    [SerializeField]
    private UILabel medicineTip;

    [SerializeField]
    private UILabel dailyCount;

    [SerializeField]
    private UILabel tips;

    /// <summary>
    /// Must be set by another component; if it is null, a permitted click only refreshes the UI.
    /// </summary>
    public EventDelegate.Callback onClick;

    void Start()
    {
        // This is the same global parameter that OnDrawEquipmentSet charges, so the label matches
        // the price deducted.
        int costNum = StaticGlobal_parameter.Instance().getInt(850094, "parameter");
        cost.text = costNum.ToString();
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void OnDisable() { 

    }

    private void CheckDailySet() { 
    
    }

    public void OnClickBtn()
    {
        // Checks run in order: VIP permission, then equipment bag space, and only then is the draw
        // handler invoked.
        if (VipDataManager.generalLotteryEquipmentEnabled())
        {
            if (BagManager.instance.IsFullByEquipment())
            {
                UITipManager.ShowEquipBagFull();
            }
            else
            {
                if (onClick != null)
                    onClick();
                // Refreshes after the handler so the remaining-count label includes the draw just
                // made.
                UpdateUI();
            }
        }
        else
        {
            UITipManager.instance.ShowNormal("Tip_NeedVip2");
        }
    }

    public void UpdateUI(){
        if (vip != null)
        {
            int vipLevel = (int)UserData.instance.vipLevel;
            // The VIP badge is shown exactly when this draw is not yet enabled for the player.
            SafeGameObject.SetActiveSafe(vip, !VipDataManager.generalLotteryEquipmentEnabled());
        }
        if (tips)
        {
            string key = GlobalData.lotteryCtrl ? "UI_TEXT_LOTTERY_TIP_EQUIPMENT_1" : "UI_TEXT_LOTTERY_TIP_EQUIPMENT_2";
            tips.text = TextDataManager.GetText(key);
        }
        if (tripleTip)
        { 
            // The triple-set and medicine tips appear only in non-overseas builds with lotteryCtrl
            // on; RefreshTip still fills their text while they are hidden.
            SafeGameObject.SetActiveSafe(tripleTip.gameObject, !GlobalData.bOverseas && GlobalData.lotteryCtrl);
        }
        if (medicineTip)
        {
            SafeGameObject.SetActiveSafe(medicineTip.gameObject, !GlobalData.bOverseas && GlobalData.lotteryCtrl);

        }
        RefreshTip();
        UpdateBuyCount();

    }

    private void UpdateBuyCount()
    {
        if (dailyCount)
        {
            if (GlobalData.bOverseas)
            {
                SafeGameObject.SetActiveSafe(dailyCount.gameObject, false);
            }
            else
            {
                SafeGameObject.SetActiveSafe(dailyCount.gameObject, true);
                string str = TextDataManager.GetText("UI_TEXT_DAILY_BUY_LIMIT");
                int limit = StaticGlobal_parameter.Instance().getInt(850137, "parameter");
                // Remaining draws are the limit minus today's used count; with a limit of 5 and 2
                // used, the format receives 3 and 5.
                int count = limit - UserData.instance.lotteryEquipmentDailyCount;
                dailyCount.text = string.Format(str, count, limit);
            }
        }
    }

    private void RefreshTip()
    {
        if (tripleTip)
        {
            string str = string.Empty;
            // The first draw has its own message; later draws name today's triple set through the
            // format's first placeholder.
            if (EquipmentSetManager.instance.bFirstDraw)
            {
                str = TextDataManager.GetText("UI_TEXT_EquipmentSetLotteryFirst");
            }
            else
            {
                str = string.Format(TextDataManager.GetText("UI_TEXT_EquipmentSetLotteryTriple"), EquipmentSetManager.instance.GetTodayTripleSetName());
            }
            tripleTip.text = str;
        }
        if (medicineTip)
        {
            string name = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), UserData.instance.dailyLotteryMedicineID, "name");
            medicineTip.text = string.Format(TextDataManager.GetText("MEDICINE_LOTTERY_TEXT"), name);
        }
    }
}
