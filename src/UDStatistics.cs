/*
 * Keeps per-player counters keyed by DataKey, a purchase tally and a list of pending purchase
 * records, persisting all three as JSON strings through PlayerPrefsX. The static instance getter
 * fetches the component from MonoInstancePool and loads stored data once. Mutators only change
 * memory and set needSave, and LateUpdate writes everything at the end of the frame. Start hooks
 * the main hero's fight event so UserFight follows the latest value, and the Get*ValueString
 * methods pair each JSON blob with its storage key for callers.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

/// <summary>
/// 用户数据统计类
/// </summary>
public class UDStatistics : MonoBehaviour {

	/// <summary>
	/// PlayerPrefsX keys for the three JSON blobs; the Get*ValueString methods attach the same
	/// keys.
	/// </summary>
	private const string UDKEY = "UDSK";
    private const string UDPAY = "UDPAY";
    private const string UDPREPAY = "UDPREPAY";

    /// <summary>
    /// Counters are saved and loaded by member name, so renaming a member drops its stored value
    /// (it reloads as 0 with a warning), while the explicit numbers play no part in saved data.
    /// </summary>
    public enum DataKey
    {
        UserFight,          //记录用户最大战力

        EnemyKills,         //击杀统计
        BossKills,

        GoldByLevel,        //金币统计
        GoldByExpedition,
        GoldByEndless,
        GoldByShop,
        GoldByDaily6Gift,
        GoldByOther,
        GemByShop,          //钻石统计
        GemByOther,

        ItemByLevel = 21,      //道具统计
        ItemByExpedition,
        ItemByEndless,
        ItemByShop,
        ItemByOther,

        GemByMail = 30,         //邮件钻石统计
        GoldByMail,            //邮件金币统计

        BuyPVPMoney = 32,           //PVP购买金钱统计
        GemByZZGift,
        IsJailBroken,
        PVP_Fight_Get,//PVP战斗掠夺
        GemByJBPGift = 40,
        GemByDaily6Gift,
        CostGem,//在游戏中花费火晶的数量
        BuyJiejiMoney,
        CostJiejiByRevive,
        CostJiejiByEnterFight,
        PVEBattleLose,//PVE战斗失败
		PVPRank1,	// PVP第一名
		GemByAds,//通过视频获得钻石
        PayByShotMsg,//通过短信购买
		StaminaByMail,//邮件体力统计
       StaminaByLevelUp,//升级获得的体力
		StaminaBySign,//签到赠送的体力
		StaminaByOther,



		GoldBySign, //签到金币
        GoldByGift, //礼包赠送金币 7d
		GemBySign,  //签到钻石
		GemByGift,  ///礼包钻石7d

		PVPMoneyByOther,//PVP竞技场金币
		PVPMoneyByMail,//PVP竞技邮件获得的金币
		PVPMoneyBySign,//PVP竞技签到获得的金币
		PVPMoneyByFight,//PVP竞技掠夺获得的金币
		GoldByStrengthen, //角色强化系统回收材料返回金币数
		GemByStrengthen, //角色强化系统回收材料返回钻石数
    }

    /// <summary>
    /// One purchase tally; AddPayData keeps one under the product name and another under the pay
    /// id.
    /// </summary>
    public class PayData {
        public string id;
        public string name;
        public int count;

        public PayData(string i, string n, int c)
        {
            id = i;
            name = n;
            count = c;
        }
    }

    public class PrePayData
    {
        public string iap;
        public string name;
        public int price;
        public string payTime;

        public PrePayData(string _iap, string _name, int _price, string _payTime)
        {
            iap = _iap;
            name = _name;
            price = _price;
            // Colons in the time become spaces, e.g. "12:30:05" is kept as "12 30 05"; records
            // loaded from JSON pass through this constructor too.
            payTime = _payTime.Replace(':', ' ');
        }
    }

    private static UDStatistics mInstance = null;
    /// <summary>
    /// LoadData is guarded by isLoad, so the Awake call and this one load only once, which matters
    /// because InitUserData uses Add and would throw on a second pass.
    /// </summary>
    public static UDStatistics instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = MonoInstancePool.getInstance<UDStatistics>();
                mInstance.LoadData();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Drops only the cached reference; the next instance access goes through MonoInstancePool and
    /// LoadData again.
    /// </summary>
    public static void DestroyInstance()
    {
        mInstance = null;
    }

	private bool isLoad;
	private bool needSave;

	//键值表
    private Dictionary<DataKey, ObscuredInt> userDatas = new Dictionary<DataKey, ObscuredInt>();
    /// <summary>
    /// Keys are product names and pay ids mixed in one dictionary.
    /// </summary>
    private Dictionary<string, PayData> payDatas = new Dictionary<string, PayData>();
    /// <summary>
    /// Pending purchase records in insertion order, saved as a JSON array.
    /// </summary>
    private List<PrePayData> prePayDatas = new List<PrePayData>();
	
	//测试log
	private bool isDebug = false;

	void Awake()
	{
		LoadData();
	}

	void Start ()
	{
        // HeroManager must already have a main hero when Start runs.
        HeroManager.instance.getMainHero().LoginEventOnFight(EventSetUserFight);
    }
	
	void LateUpdate ()
	{
		// Any number of changes within one frame cost a single write of all three blobs.
		if (needSave) 
        {
			SaveData ();
		}
	}

    void EventSetUserFight(int fight)
    {
        SetGlobalData(DataKey.UserFight, fight);
    }


    public void SetGlobalData(DataKey key ,int value)
    {
        // The indexer relies on InitUserData having added every DataKey; an unchanged value does
        // not schedule a save.
        if (userDatas[key] != value)
        {
            userDatas[key] = value;
            needSave = true;
        }
    }

    public void AddGlobalData(DataKey key, int addValue)
    {
        // Negative amounts subtract; zero is ignored without scheduling a save.
        if (addValue != 0)
        {
            userDatas[key] += addValue;
            needSave = true;
        }
    }

    /// <summary>
    /// Example: AddPayData("Gem pack", "p1") twice leaves count 2 under both "Gem pack" and "p1",
    /// each with id "p1".
    /// </summary>
    public void AddPayData(string name ,string payId)
    {
        if (!payDatas.ContainsKey(name))
        {
            payDatas.Add(name, new PayData(payId, name, 1));
        }
        else
        {
            payDatas[name].count++;
            // A repeat purchase under the same name records the latest pay id.
            payDatas[name].id = payId;
        }

        if(!payDatas.ContainsKey(payId))
        {
            payDatas.Add(payId, new PayData(payId, name, 1));
        }
        else 
        {
            payDatas[payId].id = payId;
            payDatas[payId].name= name;
            payDatas[payId].count++;
        }

        needSave = true;
    }

    public void AddPrePayData(string iap ,string name ,int price ,string payTime)
    {
        prePayDatas.Add(new PrePayData(iap, name, price, payTime));
        needSave = true;
    }

    public void SaveData()
    {
        needSave = false;

		string json = ConvertDataToJson ();

		PlayerPrefsX.SetString (UDKEY, json);

        string payJson = GetPayJson();

        PlayerPrefsX.SetString(UDPAY, payJson);

        string prePayJson = GetPrePayJson();

        PlayerPrefsX.SetString(UDPREPAY, prePayJson);

        if (isDebug) { Debug.Log(" ---------------------- Save Data and json : " + json);}
    }

    public void LoadData()
	{
        if (!isLoad)
        {
            string userJson = PlayerPrefsX.GetString(UDKEY, string.Empty);
            
            string payJson = PlayerPrefsX.GetString(UDPAY, string.Empty);
            
            string prePayJson = PlayerPrefsX.GetString(UDPREPAY, string.Empty);

            // Empty strings mean nothing stored; InitUserData then falls back to defaults.
            InitUserData(userJson, payJson, prePayJson);

            isLoad = true;
            // Loading by itself never schedules a save.
            needSave = false;

            if (isDebug) { Debug.Log(" ---------------------- Load Data and json : " + userJson); }
        }
	}

    /// <summary>
    /// Serializes the in-memory counters, so changes not yet saved are included.
    /// </summary>
    public ElvoFen.ValueString GetDataValueString()
    {
        string json = ConvertDataToJson();
        ElvoFen.ValueString databing = new ElvoFen.ValueString()
        {
            key = UDKEY,
            value = json
        };

        return databing;
    }

    public ElvoFen.ValueString GetPayValueString()
    {
        string json = GetPayJson();
        ElvoFen.ValueString databing = new ElvoFen.ValueString()
        {
            key = UDPAY,
            value = json
        };

        return databing;
    }


    public ElvoFen.ValueString GetPrePayValueString()
    {
        string json = GetPrePayJson();
        ElvoFen.ValueString databing = new ElvoFen.ValueString()
        {
            key = UDPREPAY,
            value = json
        };

        return databing;
    }

    private string ConvertDataToJson()
    {
        string json = string.Empty;
        LitJson.JSONClass jsonClass = new LitJson.JSONClass();

        DataKey[] keys = KMTools.EnumConvertArray<DataKey>();
        foreach (DataKey key in keys)
        {
            // Each key is written under its member name; the ObscuredInt value converts implicitly
            // to int here.
            jsonClass.Add(key.ToString(), new LitJson.JSONData(userDatas[key]));
        }
        json = jsonClass.ToString();

        return json;
    }

    private void InitUserData(string userJson, string payJson,string prePayJson)
    {
        DataKey[] keys = KMTools.EnumConvertArray<DataKey>();

        // With no saved counters, every key starts at GetDefaultUserValue.
        if (string.IsNullOrEmpty(userJson))
        {
            foreach (DataKey key in keys)
            {
                userDatas.Add(key, GetDefaultUserValue(key));
            }
        }
        else
        {
            LitJson.JSONNode inputJson = LitJson.JSON.Parse(userJson);
            LitJson.JSONClass jsonClass = inputJson.AsObject;

            foreach (DataKey key in keys)
            {
                // A DataKey absent from the saved JSON starts at the default with a warning; JSON
                // keys that match no member are ignored.
                if (jsonClass.hasKey(key.ToString()))
                {
                    userDatas.Add(key, jsonClass[key.ToString()].AsInt);
                }
                else
                {
                    userDatas.Add(key, GetDefaultUserValue(key));
                    Debug.LogWarning(" Don't this key " + key.ToString());
                }
            }
        }

        if (!string.IsNullOrEmpty(payJson))
        {
            LitJson.JSONNode inputJson = LitJson.JSON.Parse(payJson);
            LitJson.JSONClass jsonClass = inputJson.AsObject;
            for (int i = 0; i < inputJson.Count; i++)
            {
                string key = jsonClass.key(i);
                LitJson.JSONNode node = LitJson.JSON.Parse(jsonClass[key].ToString());

                string id = node["id"].ToString();
                // The entry key doubles as the name when "name" is absent or empty.
                string name = key;

                if (node["name"] != null && !string.IsNullOrEmpty(node["name"].ToString()))
                {
                    name = node["name"].ToString();
                }

                int count = node["count"].AsInt;

                if (isDebug)
                {
                    Debug.Log(inputJson.ToString());
                    Debug.Log(inputJson.Count + "--key--" + key + "--id--" + id + "--count--" + count);
                }

                payDatas.Add(key, new PayData(id, name, count));
            }
        }

        // Cleared first so the list holds only the stored records.
        prePayDatas.Clear();

        if (!string.IsNullOrEmpty(prePayJson))
        {
            LitJson.JSONNode inputJson = LitJson.JSON.Parse(prePayJson);
            LitJson.JSONArray jsonClass = inputJson.AsArray;
            for (int i = 0; i < jsonClass.Count; i++)
            {
                LitJson.JSONNode node = LitJson.JSON.Parse(jsonClass[i].ToString());

                string iap = node["iap"].ToString();
                string name = node["name"].ToString();
                int price = node["price"].AsInt;
                string payTime = node["payTime"].ToString();

                if (isDebug)
                {
                    Debug.Log(inputJson.ToString());
                    Debug.Log(jsonClass.Count + "--iap--" + iap + "--name--" + name + "--price--" + price + "--payTime--" + payTime);
                }

                prePayDatas.Add(new PrePayData(iap, name, price, payTime));
            }
        }
    }

    /// <summary>
    /// Every counter defaults to 0.
    /// </summary>
    private int GetDefaultUserValue(DataKey key)
    {
        int result = 0;
        return result;
    }

    /// <summary>
    /// Static shortcut through instance, so the first call creates and loads the component.
    /// </summary>
    public static int GetValue(DataKey key)
    {
        return instance.userDatas[key];
    }

    public string GetPayJson()
    {
        // An empty tally saves as an empty string, which LoadData treats as nothing stored, so it
        // round-trips as empty.
        if (payDatas.Count == 0)
        {
            return string.Empty;
        }

        LitJson.JSONClass jsonClass = new LitJson.JSONClass();

        for (int i = 0; i < payDatas.Count; i++)
        {
            jsonClass.Add(payDatas.ElementAt(i).Key, PayDataToJson(payDatas.ElementAt(i).Value));
        }

        return jsonClass.ToString();
    }

    public string GetPrePayJson()
    {
        if (prePayDatas.Count == 0)
        {
            return string.Empty;
        }

        LitJson.JSONArray jsonClass = new LitJson.JSONArray();

        for (int i = 0; i < prePayDatas.Count; i++)
        {
            jsonClass.Add(PrePayDataToJson(prePayDatas[i]));
        }

        return jsonClass.ToString();
    }

    private LitJson.JSONClass PayDataToJson(PayData data)
    {
        LitJson.JSONClass jsonClass = new LitJson.JSONClass();

        jsonClass.Add("id", new LitJson.JSONString(data.id));
        jsonClass.Add("name", new LitJson.JSONString(data.name));
        jsonClass.Add("count", new LitJson.JSONData(data.count));

        // Logs each entry as it is serialized, on every save.
        Debug.Log(jsonClass.ToString());
        Debug.Log(jsonClass.AsObject.ToString());

        return jsonClass;
    }

    private LitJson.JSONClass PrePayDataToJson(PrePayData data)
    {
        LitJson.JSONClass jsonClass = new LitJson.JSONClass();

        jsonClass.Add("iap", new LitJson.JSONString(data.iap));
        jsonClass.Add("name", new LitJson.JSONString(data.name));
        jsonClass.Add("price", new LitJson.JSONData(data.price));
        jsonClass.Add("payTime", new LitJson.JSONString(data.payTime));

        Debug.Log(jsonClass.ToString());
        Debug.Log(jsonClass.AsObject.ToString());

        return jsonClass;
    }
}
