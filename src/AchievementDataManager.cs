/*
 * Keeps the runtime state of all achievements: a cache of AchievementData by template ID, lists of
 * template IDs grouped by target_id, and a per-type "new" flag array. The eager singleton loads
 * everything in its constructor: statistics first, then saved progress, then every row of the
 * achievement table. Progress is saved with PlayerPrefsX as flat int triples, and notification
 * checks compare each unfinished achievement's statistics record with its target.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementDataManager
{
    public static readonly AchievementDataManager instance = new AchievementDataManager();
    public bool TestOn = false;
    #region Data Container

    public bool isDirty { get; set; }
    
    /// <summary>
    /// Filled lazily by GetStaticData; every template ID read from a save or from the table gets an
    /// entry.
    /// </summary>
    private Dictionary<int, AchievementData> achievementDic = new Dictionary<int, AchievementData>();
    /// <summary>
    /// Scratch list shared by serializeArrData and parseArrData, cleared at the start of each.
    /// </summary>
    private List<int> data = new List<int>();
    public static csvDataParent staticData
    {
        get
        {
            return StaticAchievement.Instance();
        }
    }

    /// <summary>
    /// One flag per type, 1 meaning new; types are 1-based, so type 3 uses index 2. readData loads
    /// it with at least 8 entries.
    /// </summary>
    private int[] achieveNew;
    public bool isAchieveNew(int _type)
    {
        if (achieveNew != null && (_type <= achieveNew.Length))
            return achieveNew[(_type - 1)] == 1;
        return false;
    }

    public void SetAchieveNew(int _type, bool bNew)
    {
        if(achieveNew != null && (_type <= achieveNew.Length))
            achieveNew[(_type - 1)] = bNew ? 1 : 0;
    }
    private Dictionary<int, List<int>> achieveTypeDic = new Dictionary<int, List<int>>();

    public AchievementDataManager()
    {
        isDirty = true;
        LoadAllData();
    }

   
    #endregion

    /// <summary>
    /// Statistics must be read before any AchievementData is parsed, because parseData reads the
    /// current record. readData then creates entries for saved IDs and applies their saved progress
    /// and finished flags. The loop creates the rest and groups each row's ID, parsed from the
    /// first column, under its target_id.
    /// </summary>
    public void LoadAllData()
    {
        DataStatistics.instance.ReadLocalData();
        achievementDic.Clear();
        achieveTypeDic.Clear();
        readData();
        int num = staticData.num();
        string[,] dataArray = staticData.getDataArray();
        for (int i = 0; i < num; i++)
        {
            int key = int.Parse(dataArray[i, 0]);
            AchievementData data = GetStaticData(key);
            List<int> typeList = GetAchieveListByType(data.target_id);
            typeList.Add(key);
        }

        /*
         * 增加积分兼容
         */
        int iPointRecord = 0;
        // Rebuilds the achievement-point total from the finished achievements and stores it with
        // keepBigger, so a higher stored total is kept: finished achievements worth 10 and 20
        // against a stored 25 leave 30.
        if(iPointRecord == 0)
        {
            for(int i = 0; i < num; i++)
            {
                int key = int.Parse(dataArray[i, 0]);
                AchievementData data = GetStaticData(key);
                if(data.finished)
                {
                    iPointRecord += (int)data.achievement_point;
                }
            }

            DataStatistics.instance.SetRecord("achievementPoint", iPointRecord, true);
        }
    }

    /// <summary>
    /// Returns the ID list for a target type, reordered in place on each call. Claimable IDs (not
    /// finished, progress at or above target) come first, then those in progress, then finished
    /// ones, each group keeping its previous order; [A finished, B claimable, C in progress]
    /// becomes [B, C, A]. An unknown type gets a new empty list that is stored, so adding to the
    /// returned list registers IDs.
    /// </summary>
    public List<int> GetAchieveListByType(int _type)
    {
        if (achieveTypeDic.ContainsKey(_type))
        {
            List<int> l1 = new List<int>(), l2 = new List<int>(), l3 = new List<int>();
            for (int i = 0; i < achieveTypeDic[_type].Count; i++)
            {
                int tmpID = achieveTypeDic[_type][i];
                AchievementData data = GetStaticData(tmpID);
                data.ChangeCurrent();
                if (data.finished)
                {
                    l2.Add(tmpID);
                }
                else if (data.cur >= data.num_1)
                {
                    l1.Add(tmpID);
                }
                else
                {
                    l3.Add(tmpID);
                }
            }

            int i1 = l1.Count;
            int i2 = l3.Count;
            for (int i = 0; i < achieveTypeDic[_type].Count; i++)
            {
                if (i < i1)
                    achieveTypeDic[_type][i] = l1[i];
                else if (i < i1 + i2)
                    achieveTypeDic[_type][i] = l3[i - i1];
                else
                    achieveTypeDic[_type][i] = l2[i - i1 - i2];
            }

            return achieveTypeDic[_type];
        }
        else
        {
            List<int> l = new List<int>();
            achieveTypeDic.Add(_type, l);
            return l;
        }
    }

    public AchievementData GetStaticData(int templateID)
    {
        if (achievementDic.ContainsKey(templateID))
        {
            return achievementDic[templateID];
        }
        else
        {
            AchievementData data = new AchievementData();
            data.parseData(templateID);
            achievementDic.Add(templateID, data);
            return data;
        }
    }


    #region info save

    /// <summary>
    /// Writes the progress triples, and the new-flag array once it has been loaded.
    /// </summary>
    public void saveData()
    {
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT], serializeArrData());
        if(achieveNew != null)
        {
            PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_NEW], achieveNew);
        }
    }


    public void readData()
    {
        int[] data = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT]);

        parseArrData(data);
		
		// Pads a shorter saved flag array to 8 entries with zeros, keeping stored values in front;
		// a longer array is used as stored.
		int[] tmpNew = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_NEW]);
		int iSize = 8;
        if(tmpNew.Length < iSize)
        {
            achieveNew = new int[iSize];
            for(int i = 0; i < tmpNew.Length; i++)
            {
                achieveNew[i] = tmpNew[i];
            }

            for(int i = tmpNew.Length; i< iSize; i++)
            {
                achieveNew[i] = 0;
            }
        }
        else
        {
            achieveNew = tmpNew;
        }

        isDirty = true;
    }

    /// <summary>
    /// Flattens each cached achievement into templateID, cur and finished (1 or 0), in dictionary
    /// order; two achievements give six ints.
    /// </summary>
    public int[] serializeArrData()
    {
        data.Clear();
        foreach (KeyValuePair<int, AchievementData> pair in achievementDic)
        {
            AchievementData abi = pair.Value;
            data.Add(abi.templateID);
            data.Add(abi.cur);
            int i = abi.finished ? 1 : 0;
            data.Add(i);
        }
        int[] arr = new int[data.Count];
        for (int i = 0; i < data.Count; i++)
        {
            arr[i] = data[i];
        }

        return arr;
    }

    /// <summary>
    /// 解析本地保存的成就数据
    /// </summary>
    /// <param name="arr"></param>
    /// <returns>解析是否成功</returns>
    public bool parseArrData(int[] arr)
    {
        // Arrays of length 0 or 1 are rejected and change nothing. Otherwise only whole triples
        // are read and a trailing partial triple is ignored. An ID not yet cached is parsed first,
        // then its saved cur and finished values overwrite what parseData set.
        if (arr.Length <= 1) return false;
        data.Clear();
        for (int i = 0; i < arr.Length; i++)
        {
            data.Add(arr[i]);
        }
        int j = 0;
        int len = data.Count / 3;
        for (int i = 0; i < len; i++)
        {
            int tempID = data[j++];
            AchievementData dat = GetStaticData(tempID);
            dat.cur = data[j++];
            int isFinish = data[j++];
            dat.finished = isFinish == 1;
        }

        return true;
    }

    

    #endregion

    // 更新系统提示
    public bool UpdateNotification()
    {
        // True when any unfinished achievement's raw statistics record has reached its target;
        // DataStatistics.SaveLocalData uses it to refresh the main-menu badge.
        bool bFound = false;
        foreach (var item in achievementDic.Values)
        {
            if (item.finished == false && DataStatistics.instance.GetRecord(item.dataKey) >= item.num_1)
            {
                bFound = true;
                break;
            }
        }
        return bFound;
    }

    /// <summary>
    /// 判断是否含有成就系统未提示的
    /// </summary>
    /// <param name="_type">细分类型</param>
    /// <returns></returns>
    public bool HasNewNotification(int _type)
    {
        // Same check as UpdateNotification, limited to achievements whose target_id equals _type.
        bool bFound = false;
        foreach(var item in achievementDic.Values)
        {
            if(item.target_id == _type && !item.finished && DataStatistics.instance.GetRecord(item.dataKey) >= item.num_1)
            {
                bFound = true;
                break;
            }
        }

        return bFound;
    }
}
