using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

//武将强化: 每次随机提升生命, 攻击, 防御, PVP攻防, 上限随主角等级
public class StrengthenDataManager
{
    private const string SAVE_KEY = "general_strengthen";
    //可强化的属性: 攻击, 防御, 生命, PVP攻击, PVP防御
    private static readonly int[] PRO_KEYS = { 0, 1, 2, 31, 32 };
    private const int MIN_STAR = 3;
    /// <summary>
    /// The cap per stat is player level times this value; for example, level 15 gives a cap of 30.
    /// </summary>
    private const int MAX_PER_LEVEL = 2;
    private const int HP_PARAM = 10;
    private const int GOLD_PRICE = 10000;
    private const int DIAMOND_PRICE = 100;

    private static StrengthenDataManager mInstance;
    public static StrengthenDataManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new StrengthenDataManager();
            }
            return mInstance;
        }
    }

    private Dictionary<int, Dictionary<int, ObscuredInt>> proDict = new Dictionary<int, Dictionary<int, ObscuredInt>>();

    public static int GetHpParam()
    {
        return HP_PARAM;
    }

    public static int GetCurGoldPrice()
    {
        return GOLD_PRICE;
    }

    public static int GetCurDiamondPrice()
    {
        return DIAMOND_PRICE;
    }

    public static int GetCurStrengthenMax()
    {
        // The cap follows the current level, so it can rise after a general has reached it.
        return UserData.instance.level * MAX_PER_LEVEL;
    }

    public static bool CanGeneralStrengthen(int starLevel)
    {
        return starLevel >= MIN_STAR;
    }

    public Dictionary<int, ObscuredInt> GetProDictByGeneralUid(int guid)
    {
        Dictionary<int, ObscuredInt> dict;
        proDict.TryGetValue(guid, out dict);
        // Null when this general has never been strengthened or loaded.
        return dict;
    }

    public int GetProValueByGeneralUid(int guid, int key)
    {
        Dictionary<int, ObscuredInt> dict = GetProDictByGeneralUid(guid);
        ObscuredInt value;
        if (dict != null && dict.TryGetValue(key, out value))
        {
            return value;
        }
        return 0;
    }

    public bool AllProMax(int guid)
    {
        // True only when all five keys have reached the current cap. A higher level makes this
        // false again.
        int max = GetCurStrengthenMax();
        for (int i = 0; i < PRO_KEYS.Length; i++)
        {
            if (GetProValueByGeneralUid(guid, PRO_KEYS[i]) < max)
            {
                return false;
            }
        }
        return true;
    }

    //强化一次, 每项提升0~2点, 不超过上限; 结果写入result
    public static void DoStrengthen(int guid, Dictionary<int, int> result)
    {
        StrengthenDataManager mng = instance;
        Dictionary<int, ObscuredInt> dict = mng.GetProDictByGeneralUid(guid);
        if (dict == null)
        {
            dict = new Dictionary<int, ObscuredInt>();
            mng.proDict[guid] = dict;
        }
        int max = GetCurStrengthenMax();
        for (int i = 0; i < PRO_KEYS.Length; i++)
        {
            int key = PRO_KEYS[i];
            int cur = mng.GetProValueByGeneralUid(guid, key);
            // Random.Range with int bounds excludes the maximum, so the roll is 0 to 2, clipped to
            // the room left. For example, a cap of 30, cur 29 and a roll of 2 give an add of 1.
            // Max(0, …) keeps add from going negative when cur is above the cap.
            int add = Mathf.Min(Random.Range(0, 3), Mathf.Max(0, max - cur));
            dict[key] = cur + add;
            // Every key is written, including zero gains, and any earlier entries in the caller's
            // dictionary are overwritten.
            result[key] = add;
        }
        HeroData hero = HeroManager.instance.getHeroByGuid(guid);
        if (hero != null)
        {
            // Refreshed so the hero's stats include the new values; unknown guids are only saved.
            hero.refreshProperty();
        }
    }

    //存档: 每项3个int, guid, 属性, 数值
    public void SaveData()
    {
        // Flat layout per entry: guid, key, value. ReadData relies on this order.
        List<int> data = new List<int>();
        foreach (KeyValuePair<int, Dictionary<int, ObscuredInt>> hero in proDict)
        {
            foreach (KeyValuePair<int, ObscuredInt> pro in hero.Value)
            {
                data.Add(hero.Key);
                data.Add(pro.Key);
                data.Add(pro.Value);
            }
        }
        PlayerPrefsX.SetIntArray(SAVE_KEY, data.ToArray());
    }

    public void ReadData()
    {
        // Cleared first, so loading replaces the current state rather than merging into it. With
        // no saved key the state stays empty.
        proDict.Clear();
        if (!PlayerPrefsX.hasKey(SAVE_KEY))
        {
            return;
        }
        int[] arr = PlayerPrefsX.GetIntArray(SAVE_KEY);
        // A trailing incomplete triple is ignored.
        for (int i = 0; i + 3 <= arr.Length; i += 3)
        {
            Dictionary<int, ObscuredInt> dict;
            if (!proDict.TryGetValue(arr[i], out dict))
            {
                dict = new Dictionary<int, ObscuredInt>();
                proDict[arr[i]] = dict;
            }
            // A repeated guid and key pair keeps the last value read.
            dict[arr[i + 1]] = arr[i + 2];
        }
    }
}
