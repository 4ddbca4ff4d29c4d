/*
 * Keeps named integer counters for achievement progress in one shared dictionary, with
 * StatisticsDataType values mapped to names through typeKeys. SetRecord and AddRecord change
 * counters and mark AchievementDataManager dirty, while GetRecord reads them and creates missing
 * ones at 0. SaveLocalData stores names and values as two parallel PlayerPrefsX arrays plus the
 * last login date. ReadLocalData restores them and counts a new login day when the saved date is
 * at least a day old.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class DataStatistics
{
    private DataStatistics(){}

    public static readonly DataStatistics instance = new DataStatistics();
    public DateTime lastLogin;

    public enum StatisticsDataType
    {
        NONE =  0,                  //0
        Day,                        //1
        Gold,                       //2
        Kill,                       //3

        AchievementPoint,           //4
        Level,                      //5
        Power,                      //6
        EquipStrengthenCount,       //7
        DailyTaskCount,             //8
        HeroTrainingCount,          //9

        RageSkill,                  //10
        CastSkill,                  //11
        SpecificSkill,              //12
        CompleteMission,            //13
        FullStarMission,            //14

        SpecificMission,            //15
        KillBoss,                   //16
        GeneralLottery,             //17
        SpecificSkill2,             //18
        GeneralMaxLevel,            //19

        ExpeditionTask,             //20
        GeneralExpeditionCount,     //21
        PerfectExpedition,          //22
        EndlessMission,             //23
        EndlessLevel,               //24

        EndlessBoss,                //25

        FinishSpecialDungeon,       //26
        GetStarSpecialDungeon,      //27

        FinishHellDungeon,          //28
        Get_3Star_HellDungeon,      //29

        WinPVP_shuangdao,		    //30
		WinPVP_dajian,			    //31
		WinPVP_changbing,			//32
		LosePVP,                    //33
		GetPVP_Money,			    //34
		UsePVP_Money,               //35
    }

    /// <summary>
    /// Indexed by the int value of StatisticsDataType, so entries must stay in enum order; its 36
    /// entries match the 36 enum values, with index 0 empty.
    /// </summary>
    public string[] typeKeys = new string[] { string.Empty, "day", "gold", "kill", "achievementPoint", "level", "power",
    "equipStrengthen", "dailyTask", "heroTraining", "rageSkill", "castSkill", "specificSkill" , "completeMission", "fullStarMission",
    "specificMission", "killBoss", "generalLottery", "specificSkill", "generalMaxLevel", "expeditionTimes", "generalExpedition",
    "perfectExpedition", "endlessTimes", "endlessLevel", "endlessBoss", "FinishSpecialDungeon", "GetStarSpecialDungeon",
    "FinishHellDungeon", "Get_3Star_HellDungeon", "WinPVP_dajian", "WinPVP_shuangdao", "WinPVP_changbing", "LosePVP", "GetPVP_Money", "UsePVP_Money"};


    public delegate void DataChangeDelegate(int current);

    // 当前累积数据
    public Dictionary<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> DataDict = new Dictionary<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>();

    /// <summary>
    /// With keepBigger an existing value is only raised: a stored 50 stays 50 for value 40 and
    /// becomes 60 for value 60. A missing key is always added with value. needSave writes every
    /// counter to storage at once.
    /// </summary>
    public void SetRecord(string key, int value, bool keepBigger = false, bool needSave = false)
    {
        // 记录
        if(DataDict.ContainsKey(key))
        {
            if (keepBigger && DataDict[key] < value)
            {
                DataDict[key] = value;
            }
            else if (!keepBigger)
            {
                DataDict[key] = value;
            }
        }
        else
        {
            DataDict.Add(key, value);
        }

        if (needSave)
        {
            SaveLocalData();
        }

        if (AchievementDataManager.instance != null)
        {
            AchievementDataManager.instance.isDirty = true;
        }
    }

    /// <summary>
    /// Translates the enum to its typeKeys name, so AchievementPoint adds to "achievementPoint".
    /// </summary>
    public void AddRecord(StatisticsDataType typeKey, int add, bool needSave = false)
    {
        AddRecord(typeKeys[(int)typeKey], add, needSave);
    }

    /// <summary>
    /// Adds to the counter, creating it with add as its value when missing; a negative add lowers
    /// it.
    /// </summary>
    public void AddRecord(string key, int add = 1, bool needSave = false)
    {
        if (DataDict.ContainsKey(key))
        {
            DataDict[key] = DataDict[key] + add;
        }
        else
        {
            DataDict.Add(key, add);
        }

        if(needSave)
        {
            SaveLocalData();
        }

        if (AchievementDataManager.instance != null)
        {
            AchievementDataManager.instance.isDirty = true;
        }
    }

    /// <summary>
    /// 根据key取对应的值
    /// </summary>
    /// <param name="key">对应要取得的key值</param>
    /// <returns>
    /// 要取得的value值，不存在返回0
    /// </returns>
    public int GetRecord(string key)
    {
        // Reading a missing key also inserts it at 0, so the next save stores that key too.
        if (DataDict.ContainsKey(key))
        {
            return DataDict[key];
        }
        else
        {
            DataDict.Add(key, 0);
            return 0;
        }
    }

    // 统计不同的项目会使用不同的key
    public string GetDataKey(int type, int addition = 0)
    {
        // Out-of-range types log an error and yield an empty key. A nonzero addition becomes a
        // suffix, so type 16 with addition 1001 gives "killBoss_1001".
        if (type >= typeKeys.Length || type < 0)
        {
            Debug.LogError("have no type: " + type);
            return string.Empty;
        }

        string key = typeKeys[type];
        if (addition != 0)
        {
            key += "_" + addition;
        }

        return key;
    }

    public void SaveLocalData()
    {
        // SaveTime runs first and sets day to 1 when no login date is set yet; a day of 0 is also
        // raised to 1 before the counters are copied.
        SaveTime();
        if (GetRecord("day") == 0)//兼容游戏数据第一次打开成就界面保存时天数为0的情况
        {
            SetRecord("day", 1);
        }
        int num = DataDict.Count;
        int[] iArray = new int[num];
        string[] sArray = new string[num];
        int indx = 0;
        // Names and values are copied in one enumeration, so index i of both arrays refers to the
        // same counter; ReadLocalData relies on that pairing.
        foreach (KeyValuePair<string, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> pair in DataDict)
        {
            iArray[indx] = pair.Value;
            sArray[indx] = pair.Key;
            indx++;
        }
        

        // Values are stored under the progress key with suffix 1 and names under the plain key;
        // the date uses suffix 2.
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS] + 1, iArray);
        PlayerPrefsX.SetStringArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS], sArray);

        if (MainMenuManager.instance != null)
        {
            MainMenuManager.instance.setNewMsg(4, AchievementDataManager.instance.UpdateNotification()); //成就系统提示
        }
    }

    private void SaveTime()
    {
        int[] tims = new int[3];
        // An unset DateTime has year 1, so it fails this check; it is replaced by now and the day
        // counter is set to 1. Only year, month and day are stored.
        if (lastLogin.Year < 2015)
        {
            lastLogin = DateTime.Now;
            SetRecord("day", 1);
        }
        tims[0] = lastLogin.Year;
        tims[1] = lastLogin.Month;
        tims[2] = lastLogin.Day;
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS] + 2, tims);
    }

    private void ReadTime(bool needSave = true)
    {
        if ( PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS] + 2) )
        {
            int[] tims = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS] + 2);
            lastLogin = new DateTime(tims[0], tims[1], tims[2]);
        }
        else
        {
            lastLogin = DateTime.Now;
        }

        // The saved date is read back as midnight, so any later calendar day counts as at least
        // one whole day: saved yesterday and now 08:00 is 32 hours, Days 1. The day counter rises
        // by one however many days passed, and a same-day login adds nothing.
        DateTime now = DateTime.Now;
        TimeSpan ts = TimeSpan.FromTicks(now.Ticks - lastLogin.Ticks);
        lastLogin = now;

        if (ts.Days > 0)
        {
            AddRecord("day", 1);
        }

        if (needSave)
        {
            SaveLocalData();
        }
    }

    public void ReadLocalData()
    {
        DataDict.Clear();

        // The count comes from the name array, and each name is paired with the value at the same
        // index; a repeated name keeps its last value.
        int[] iArray = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS] + 1);  

        string[] sArray = PlayerPrefsX.GetStringArray(UserDataDef.UserProName[(int)UserDataDef.PROPERTY_NAME.ACHIEVEMENT_PROGRESS]);

        int num = sArray.Length;

        for (int i = 0; i < num; i++)
        {
            if (DataDict.ContainsKey(sArray[i]))
            {
                DataDict[sArray[i]] = iArray[i];
            }
            else
            {
                DataDict.Add(sArray[i], iArray[i]);
            }
        }

        // needSave is false here, so loading does not write back; the day change is stored on the
        // next save.
        ReadTime(false);
    }

    public void InitData()
    {
        lastLogin = DateTime.Now;
    }

    /// <summary>
    /// Refreshes counters that mirror current game state. Level and dungeon counts are overwritten,
    /// power keeps its highest value, and UpdateLevel is passed to the hero's LoginEventOnLevel.
    /// </summary>
    public void FreshData()
    {
        HeroData hero = HeroManager.instance.getMainHero();
        SetRecord("level", hero.level);
        hero.LoginEventOnLevel(UpdateLevel);

        SetRecord("power", (int)hero.calcFight(), true);

        // 副本数据
        int completeCount = 0;
        int perfectCount = DungeonDataManager.instance.GetFullStarUnlockDungeonCount(out completeCount);
        SetRecord("completeMission", completeCount);
        SetRecord("fullStarMission", perfectCount);

        if(GetRecord("day") == 0)//处理升级成就系统时成就数据丢失－当day值不存在则设为1
        {
            SetRecord("day", 1);
        }

        if (AchievementDataManager.instance != null)
        {
            AchievementDataManager.instance.isDirty = true;
        }
    }

    void UpdateLevel(int value)
    {
        SetRecord("level", value);
    }

    void UpdatePower(int value)
    {
        SetRecord("power", value, true);
    }

    /// <summary>
    /// Only raises generalMaxLevel; a level at or below the stored one changes nothing. The change
    /// is saved by default.
    /// </summary>
    public static void UpdateGeneralMaxLevel(int _curLevel, bool _bNeedSave = true)
    {
        if(instance != null)
        {
            int tmpLevel = instance.GetRecord("generalMaxLevel");
            if(_curLevel > tmpLevel)
            {
                instance.SetRecord("generalMaxLevel", _curLevel, true, _bNeedSave);
            }
        }
    }
}
