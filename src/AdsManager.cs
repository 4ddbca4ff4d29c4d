using UnityEngine;

// 视频广告：每日可看的激励视频次数，看完送钻石；插屏广告
public class AdsManager
{
    public static readonly AdsManager instance = new AdsManager();

    const string ADS_CLASS = "com.common.libs.AdsSdk";
    const int REWARD_DIAMOND = 10;      // 每看完一次激励视频送的钻石

    int m_dailyMax = 5;                 // 服务器 adsOption 下发，0 为关闭
    int m_watchedCount = 0;
    AndroidJavaClass m_sdk;

    AndroidJavaClass sdk
    {
        get
        {
            if (m_sdk == null)
                m_sdk = new AndroidJavaClass(ADS_CLASS);
            return m_sdk;
        }
    }

    string dataKey { get { return UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ADS_DATA]; } }

    public void InitSDK()
    {
        sdk.CallStatic("init");
    }

    public void InitAdsOption(int option)
    {
        m_dailyMax = option;
    }

    public bool HasRewardAds()
    {
        // The daily cap is checked first. A cap of 0 disables rewarded ads without asking the SDK.
        return m_watchedCount < m_dailyMax && sdk.CallStatic<bool>("hasRewardAds");
    }

    public void ShowInterstitial()
    {
        sdk.CallStatic("showInterstitial");
    }

    /// <summary>
    /// 播放激励视频，SDK 回答看完了才发奖励，然后让调用者刷新广告按钮
    /// </summary>
    public void ShowRewardAds(GameObject caller)
    {
        if (!HasRewardAds())
            return;
        if (!sdk.CallStatic<bool>("showRewardAds"))
            return;

        // The count rises only after the SDK reports a finished video, so a failed show doesn't
        // use up a daily view.
        m_watchedCount++;
        UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_DIAMOND, REWARD_DIAMOND, UDStatistics.DataKey.GemByAds);
        // Saved right away so a restart keeps today's count until Reset.
        SaveData();
        if (caller != null)
            caller.SendMessage("UpdateAds", SendMessageOptions.DontRequireReceiver);
    }

    // 每日刷新
    public void Reset()
    {
        m_watchedCount = 0;
        SaveData();
    }

    public void SaveData()
    {
        PlayerPrefsX.SetString(dataKey, m_watchedCount.ToString());
    }

    public void ReadData()
    {
        // Missing or unparsable data leaves the count at 0.
        int.TryParse(PlayerPrefsX.GetString(dataKey, "0"), out m_watchedCount);
    }
}
