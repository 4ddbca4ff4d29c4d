/*
 * Tracks the player's endless-mode progress: lifetime stats, the highest step reached, the step
 * span of the best run, and how many entries remain, all persisted through PlayerPrefsX. readData
 * loads the stored values and then runs Init. EnterEndLess spends an entry, SetStatisticsData
 * records a finished run, and EnterSweep replays the recorded span as awards through
 * EndLessAwardManager. Step numbers for a run are offset by stepByLevel, which is the highest step
 * minus a configured amount.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;


public class EndLessManager : MonoBehaviour
{
    /// <summary>
    /// The award manager lives here, so EndLessAwardManager.instance reaches the same cache through
    /// this object.
    /// </summary>
    private EndLessAwardManager m_awardMng = new EndLessAwardManager();
    public EndLessAwardManager awardMng
    {
        get
        {
            return m_awardMng;
        }
    }
    /// <summary>
    /// PlayerPrefsX keys for the stored span of the best run; the other values use
    /// UserDataDef.UserProName entries.
    /// </summary>
    string keyBeginStep = "EndLessBeginStep";
    string keyEndStep = "EndLessEndStep";
    public int beginStep
    {
        get
        {
            // The first step of a run is one past the offset; with stepByLevel 20, a run starts at
            // 21.
            return stepByLevel + 1;
        }
    }
    public int beginStepForDay
    {
        get;
        private set;
    }

    public int endStepForDay
    {
        get;
        private set;
    }

    /// <summary>
    /// Computed as highStep minus a configured parameter, floored at zero: highStep 30 with a
    /// parameter of 10 gives 20, and highStep 5 gives 0. Because it is static, it reads highStep
    /// through instance.
    /// </summary>
    public static int stepByLevel
    {
        get
        {
            int step = StaticGlobal_parameter.Instance().getInt(850056, "parameter");
            int data = instance.highStep - step;
            return Mathf.Max(0, data);
        }
    }

    /// <summary>
    /// Date string of the last day Init recorded, compared as text against
    /// DateTime.Today.ToString().
    /// </summary>
    private ObscuredString strDay = string.Empty;

    public ObscuredInt highStep
    {
        get;
        private set;
    }
    public ObscuredInt highScore
    {
        get;
        private set;
    }
    public ObscuredInt monsterKills
    {
        get;
        private set;
    }
    public ObscuredInt bossKills
    {
        get;
        private set;
    }
    public ObscuredFloat costTime
    {
        get;
        private set;
    }

    private ObscuredInt usedCount = 0;
    /// <summary>
    /// Entries left are maxCount minus the entries used.
    /// </summary>
    public int count
    {
        get
        {
            return this.maxCount - this.usedCount;
        }
    }

    /// <summary>
    /// VIP levels 1 to 15 each read their own global parameter; any other level, including 0,
    /// allows one entry.
    /// </summary>
    public int maxCount
    {
        get
        {
            int cnt = 1;
            switch (UserData.instance.vipLevel)
            {
                case 1:
                    cnt = (int)StaticGlobal_parameter.Instance().GetParam(850060);
                    break;
                case 2:
                    cnt = (int)StaticGlobal_parameter.Instance().GetParam(850061);
                    break;
                case 3:
                    cnt = (int)StaticGlobal_parameter.Instance().GetParam(850062);
                    break;
                case 4:
                    cnt = (int)StaticGlobal_parameter.Instance().GetParam(850063);
                    break;
                case 5:
                    cnt = (int)StaticGlobal_parameter.Instance().GetParam(850064);
                    break;
				case 6:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850107);
					break;
				case 7:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850108);
					break;
				case 8:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850109);
					break;
				case 9:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850110);
					break;
				case 10:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850111);
					break;
				case 11:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850112);
					break;
				case 12:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850113);
					break;
				case 13:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850114);
					break;
				case 14:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850115);
					break;
				case 15:
					cnt = (int)StaticGlobal_parameter.Instance().GetParam(850116);
					break;

                default:
                    cnt = 1;
                    break;
            }
            return cnt;
        }
    }

    public static EndLessManager instance
    {
        get
        {
            return MonoInstancePool.getInstance<EndLessManager>(true);
            
        }
    }

    void Start()
    {

    }

    public void Reset()
    {
        // Zeroes the entry count and the recorded span, then persists them.
        this.usedCount = 0;
        this.endStepForDay = 0;
        this.beginStepForDay = 0;
        this.saveData();
    }

    public void Init()
    {
       
        string day = System.DateTime.Today.ToString();
        // On a new day only strDay changes here. On the same day, the counter is reset only when
        // count exceeds maxCount, which happens only if usedCount is negative.
        if (this.strDay != day)
        {
            this.strDay = day;
        }
        else
        {
            if (this.count > this.maxCount)
            {
                this.usedCount = 0;
                this.saveData();
            }
            else
            {

            }
        }
    }

    public void SetStatisticsData(int monsterCount, int bossCount, float time, int score, int step)
    {
        // Adds the run's kills and time to the totals, keeps the best score, and turns the
        // run-relative step into an absolute one.
        monsterKills += monsterCount;
        bossKills += bossCount;
        costTime += time;
        if (highScore < score)
        {
            highScore = score;
        }
        // Both values use stepByLevel before highStep is raised below, so they describe the offset
        // the run began at: with offset 20 and step 5, the run covers 21 to 25.
        int zaststep = step + stepByLevel;
        int runBegin = stepByLevel + 1;
        if (highStep < zaststep)
        {
            highStep = zaststep;
        }
        // The stored span is replaced only by a run that reaches further than the stored end step.
        if (endStepForDay < zaststep)
        {
            this.beginStepForDay = runBegin;
            this.endStepForDay = zaststep;
        }
        this.saveData();
    }

    public bool EnterEndLess()
    {
        // Spends one entry and returns true when any remain; with none left, nothing changes and
        // it returns false.
        bool retval = false;
        
        if (this.count > 0)
        {
            ++this.usedCount;
            retval = true;
            this.saveData();
        }
        return retval;
    }

    public void saveData()
    {
        // The keys match those in readData, so a new value must be added to both methods.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[32], highScore);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[33], monsterKills);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[34], bossKills);
        PlayerPrefsX.SetFloat(UserDataDef.UserProName[35], costTime);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[36], usedCount);
        PlayerPrefsX.SetString(UserDataDef.UserProName[37], strDay);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[66], highStep);
        PlayerPrefsX.SetInt(this.keyBeginStep, this.beginStepForDay);
        PlayerPrefsX.SetInt(this.keyEndStep, this.endStepForDay);
    }

    public void readData()
    {
        highScore = PlayerPrefsX.GetInt(UserDataDef.UserProName[32]);
        monsterKills = PlayerPrefsX.GetInt(UserDataDef.UserProName[33]);
        bossKills = PlayerPrefsX.GetInt(UserDataDef.UserProName[34]);
        costTime = PlayerPrefsX.GetFloat(UserDataDef.UserProName[35]);
        usedCount = PlayerPrefsX.GetInt(UserDataDef.UserProName[36]);
        strDay = PlayerPrefsX.GetString(UserDataDef.UserProName[37], string.Empty);
        highStep = PlayerPrefsX.GetInt(UserDataDef.UserProName[66]);
        beginStepForDay = PlayerPrefsX.GetInt(this.keyBeginStep);
        endStepForDay = PlayerPrefsX.GetInt(this.keyEndStep);

        // Runs after loading so that the day check compares against the stored strDay.
        this.Init();
    }
    public void ResetCount()
    {
        // Unlike Reset, this does not save.
        this.usedCount = 0;
    }

    public bool IsFirst()
    {
        return usedCount == 0;
    }
    /// <summary>
    /// 进入扫荡
    /// </summary>
    public static void EnterSweep()
    {
        // Grants the minimum award for the step after beginStepForDay, then a full award for each
        // step from beginStepForDay up to endStepForDay - 1. With 21 and 25, that is the minimum
        // for 22 and full awards for 21 to 24; a begin of 0 gives nothing for level 0, because
        // GiveAward ignores it.
        LevelDataManager mng = LevelDataManager.instance;
        mng.InitMax();
        EndLessAwardManager.instance.GiveMinimumAward(instance.beginStepForDay + 1);
        for (int _i = instance.beginStepForDay; _i < instance.endStepForDay; _i++)
        {
            EndLessAwardManager.instance.GiveAward(_i);
        }
    }

    /// <summary>
    /// 是否已经到达最大次数
    /// </summary>
    /// <returns></returns>
    public bool IsMaxCount()
    {
        // True when the current VIP entry limit is at least the value read for VIP level 5
        // (parameter 850064).
        return this.maxCount >= (int)StaticGlobal_parameter.Instance().GetParam(850064);
    }
}
