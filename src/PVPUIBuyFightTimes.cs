using UnityEngine;

/// <summary>
/// Window offering more arena challenges; it shows the challenges left and how many were bought today.
/// </summary>
public class PVPUIBuyFightTimes : MonoBehaviour
{
    public UILabel labTimes;        //剩余次数
    public UILabel labBoughtCount;  //今日已购买次数

    void OnEnable()
    {
        labTimes.text = "" + PVPRankData._instance.fightTimes + "/5";
        if (labBoughtCount)
        {
            labBoughtCount.text = "" + PVPRankData._instance.fightTimesBuyCount;
        }
    }

    public void BtnClose()
    {
        PVPUIManager._instance.hideBuyTimesWnd();
    }
}
