/*
 * Each time the tip is enabled, it fills itself from the shared UserData stamina info: the price,
 * the stamina gained per purchase, and a localized line with the purchase count against its limit.
 * It then asks the table to re-lay out.
 */
using UnityEngine;

public class TipContentStamina : MonoBehaviour
{
    public UILabel labCost;
    public UILabel labBuyStamina; // 购买获得的体力值
    public UILabel labTipBoughtCount; // 限制购买体力的次数
    public UITable tblContent;

    void OnEnable()
    {
        if (labCost) { labCost.text = MonoInstancePool.getInstance<UserData>(true).staminaInfo.price.ToString(); }
        if (labBuyStamina) { labBuyStamina.text = MonoInstancePool.getInstance<UserData>(true).staminaInfo.staminaCountByOnce.ToString(); }
        if (labTipBoughtCount)
        {
            int count = UserData.instance.staminaInfo.boughtCount;
            int max = UserData.instance.staminaInfo.boughtCountLimit;
            // The localized format receives the count as {0} and the limit as {1}; with 2 bought
            // and a limit of 5, those two numbers are inserted.
            labTipBoughtCount.text = string.Format(TextDataManager.GetText("Tip_Day_Buy_Times", null, TextDataManager.LANGUAGE.DEFAULT),
                count, max);
        }
        tblContent.repositionNow = true;
    }
}
