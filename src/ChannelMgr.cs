using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Singleton holding channel and device details read from the Android host, plus checks that sort
/// the channel id into carrier, pay, logging and support groups.
/// </summary>
public class ChannelMgr
{
    public class XiaomiIap
    {
        public string cmId;
        public string ctId;
        public string cuId;

        public XiaomiIap(string cm, string ct, string cu)
        {
            this.cmId = cm;
            this.ctId = ct;
            this.cuId = cu;
        }
    }

    private static ChannelMgr instance = null;
    /// <summary>
    /// Used until init runs; init always overwrites it, with "000000" when the host sends an empty
    /// channel.
    /// </summary>
    private string channelId = "666666";
    public string versionName = "2.14.0";
    public string deviceName = string.Empty;
    public string systemVersion = string.Empty;
    public string externalStorage = string.Empty;
    public string packageName = string.Empty;

    /// <summary>
    /// Look up by key, not position: keys skip numbers, so "wlsswz5" gives cmId "4" and ctId
    /// "TOOL4".
    /// </summary>
    public static Dictionary<string, XiaomiIap> XiaomiIapDic = new Dictionary<string, XiaomiIap>
    {
        {"wlsswz1", new XiaomiIap("1", "TOOL1", "1")},
        {"wlsswz2", new XiaomiIap("2", "TOOL2", "2")},
        {"wlsswz3", new XiaomiIap("3", "TOOL3", "3")},
        {"wlsswz5", new XiaomiIap("4", "TOOL4", "4")},
        {"wlsswz6", new XiaomiIap("5", "TOOL5", "5")},
        {"wlsswz8", new XiaomiIap("6", "TOOL6", "6")},
        {"wlsswz9", new XiaomiIap("7", "TOOL7", "7")}
    };

    public static ChannelMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new ChannelMgr();
        }
        return instance;
    }

    private ChannelMgr() { }

    /// <summary>
    /// Must run before any channel check. It calls ShopManager.instance for third-party channels,
    /// so that object must exist by then.
    /// </summary>
    public void init()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.common.libs.Config"))
        {
            string info = jc.CallStatic<string>("getConfigInfo");
            JSONNode config = JSON.Parse(info);
            this.channelId = config["channel"].ToString();
            if (string.IsNullOrEmpty(this.channelId))
            {
                this.channelId = "000000";
            }
            this.versionName = config["version"].ToString();
            this.deviceName = config["model"].ToString();
            this.systemVersion = config["system"].ToString();
            this.externalStorage = config["storage"].ToString();
            this.packageName = config["packageName"].ToString();
            string str = config["paramCode"].ToString();
            // Set to 1 only on an exact match with the fixed code; any other value, including
            // empty, gives 0.
            GlobalData.closeDebug = (str == "197355") ? 1 : 0;
        }
        // Runs after channelId is set, because the pay route is chosen from it.
        SetPayTypeIfNecessary();
    }

    public bool IsCM()
    {
        if (this.channelId == "000266")
        {
            return true;
        }
        return false;
    }

    public bool IsCT()
    {
        if (this.channelId == "000032")
        {
            return true;
        }
        return false;
    }

    public bool IsCU()
    {
        if (this.channelId == "000056")
        {
            return true;
        }
        return false;
    }

    public bool IsCMM()
    {
        if (this.channelId == "000013")
        {
            return true;
        }
        return false;
    }

    public bool NoThirdParty()
    {
        if (this.channelId == "001197" 
        || this.channelId == "000442" 
        || this.channelId == "000961" 
        || this.channelId == "000123" 
        || this.channelId == "000078" 
        || this.channelId == "000084" 
        || this.channelId == "000012"
        )
        {
            return true;
        }
        return false;
    }

    public bool IsXiaomi()
    {
        if (this.channelId == "001141" || this.channelId == "000066")
        {
            return true;
        }
        return false;
    }

    public bool isYunYingShang()
    {
        return IsCM() || IsCMM() || IsCU() || IsCT();
    }

    public bool isBaidu()
    {
        if (channelId == "000007" || channelId == "000215" || channelId == "000332" || channelId == "000845")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// "Normal" means not one of the four carrier ids and not in the NoThirdParty list; "000000"
    /// counts as normal.
    /// </summary>
    public bool isNormalChannel()
    {
		if(IsCM() 
        || IsCT() 
        || IsCU() 
        || IsCMM() 
        || NoThirdParty()
        )
		{
			return false;
		}
		
		return true;
    }

    /// <summary>
    /// This list is separate from the third-party pay list and differs from it, so edit each one on
    /// its own.
    /// </summary>
    public bool isLogPayResultChannel()
    {
        string[] logPayChannel = new string[]
        {
            "000003", "000005", "000007", "000009", "000014",  "000015",
            "000016", "000020", "000023", "000054", "000066", "000108", 
            "000116", "000215", "000247", "000255", "000286", "000332",
            "000341", "000368", "000845", "001173", "001184", "111235", "111236", "111238", "001205" };

        for (int i = 0, max = logPayChannel.Length; i < max; ++i)
        {
            if (channelId == logPayChannel[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True unless the channel is in the short exclusion list; a repeated entry changes nothing.
    /// </summary>
    public bool hasOfficialCustomerServiceInfo()
    {
        bool hasInfo = true;
        string[] noCustomerServiceInfoChannel = new string[]
        {
            "000286",
            "000020",
        };
        for (int i = 0, max = noCustomerServiceInfoChannel.Length; i < max; ++i)
        {
            if (channelId == noCustomerServiceInfoChannel[i])
            {
                hasInfo = false;
            }
        }
        return hasInfo;
    }

    /// <summary>
    /// Only sets the type when a listed channel matches; any other channel keeps whatever
    /// curPayType already holds.
    /// </summary>
    public void SetPayTypeIfNecessary()
    {
        string[] usingThirdPayChannelList = new string[]
        {
            "000003", "000005", "000007", "000009", "000014",  "000015",
            "000016", "000020", "000023", "000054", "000108", "000116",
            "000215", "000247", "000255", "000332", "000341", "000368", "000750", "000845",
            "000871", "001173", "001184", "111235", "111236", "111238", "001205"
        };
        for (int i = 0, max = usingThirdPayChannelList.Length; i < max; ++i)
        {
            if (channelId == usingThirdPayChannelList[i])
            {
                ShopManager.instance.curPayType = "thirdParty";
                break;
            }
        }
    }

    public string getChannelId()
    {
        return this.channelId;
    }

    public void setChannelId(string cid)
    {
        // An unchanged id does nothing; a new one sends the common request. The pay type is not
        // recomputed here.
        if (string.Compare(this.channelId, cid) != 0)
        {
            this.channelId = cid;
            HttpMsgHandler.SendCommonRequest();
        }
    }
}
