using UnityEngine;
using LitJson;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UserData : MonoBehaviour
{
	/// <summary>
	/// Count that CheckClearLevelInit assigns to clearLevelCount, replacing the current value
	/// rather than adding to it.
	/// </summary>
	private const int CLEAR_LEVEL_INIT = 10;

    public bool netWork;
    public bool isVipUp;
    /// <summary>
    /// Incremented once for each VIP level gained inside addVipExp; nothing in this class resets
    /// it.
    /// </summary>
    public int vipLevelUpNumber;
    public int tryGoldEquip_1;
    public int functionClose;
    public int functionUse;
    public bool needOpenLogin;
    public int LotteryCostAwardID;
    public int LotteryMedicineID;

    public GoldInfo goldInfo = new GoldInfo();
    public DailyTaskDataManager m_dailyTaskMng = new DailyTaskDataManager();
    public AchievementDataManager m_achieveMng = new AchievementDataManager();
    /// <summary>
    /// Per-player sub-managers created together with this object; m_dungeonMng gets its daily reset
    /// from RefreshDailyTimeStamp.
    /// </summary>
    public DungeonDataManager m_dungeonMng = new DungeonDataManager();
    public GlobalDef.UIState needShowWindow = GlobalDef.UIState.UI_NOT_OPEN;
    /// <summary>
    /// These initializers of 1 never survive construction: field initializers run before the
    /// constructor body, and initData then sets both to 0.
    /// </summary>
    public int buyGoldEquip_1 = 1;
    public int buyGoldEquip_2 = 1;
    public bool finishLoadScene = true;

    /// <summary>
    /// Field initializers have already run here, so anything initData assigns overrides them,
    /// including values it reads back from PlayerPrefsX.
    /// </summary>
    public UserData()
    {
        initData();

        // 针对android平台强制设置为45帧率
        Application.targetFrameRate = 45;
    }

    public static UserData instance
    {
        get
        {
            // Returns whatever component MonoInstancePool hands out for this type, which need not
            // be the object the call is made on; CheckLocalDailyTimeStamp goes through it.
            return MonoInstancePool.getInstance<UserData>();
        }
    }

	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		
	}

    // Profile

    public long guid
    {
        get;
        set;
    }

    public string email
    {
        get;
        set;
    }

    public string userName
    {
        get;
        set;
    }
    public string passWord
    {
        get;
        set;
    }

    public string token
    {
        get;
        set;
    }

    public string server
    {
        get;
        set;
    }

    ObscuredInt mVipLvl = 0;
    public ObscuredInt vipLevel
	{
		get
		{
            return mVipLvl;
		}
		set
		{
			mVipLvl = value;
			// GetLotteryFreeCount reads the free-draw allowance from the VIP row for this level,
			// so any level change flags the general lottery free state as out of date.
			bIsGeneralLotteryFreeStateDirty = true;
		}
	}

    ObscuredInt ik;

    public ObscuredInt vipExp
    {
        get
        {
            return ik;
        }
        set
        {
            ik = value;
        }
    }

    public int headID
    {
        get;
        set;
    }

    public int imageID
    {
        get;
        set;
    }

    public string teamName
    {
        get;
        set;
    }

    public int level
    {
        get
        {
            // Level is not stored here; it always comes from the main hero. Table lookups keyed by
            // level (expFull, staminaLimit, goldBoughtByOnce) follow the hero.
            HeroData hero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
            if (hero != null)
            {
                return (int)hero.level;
            }

            // When there is no main hero, lookups use the level 1 rows instead of failing.
            return 1;
        }
    }

    public ObscuredInt exp
    {
        get;
        set;
    }

    public ObscuredFloat soundVolome
    {
        get;
        set;
    }


    ObscuredFloat bgv = 0.0f;

    public ObscuredFloat backGroundVolome
    {
        get
        {
            return bgv;
        }
        set
        {
            bgv = value;
        }
    }


    /// <summary>
    /// 获取升级所需经验值
    /// </summary>
    public int expFull
    {
        get
        {
            // Reads the "exp" column of the StaticLead_level row for the current level.
            // getPercentByEXP divides by this value.
            return StaticLead_level.Instance().getInt(level, "exp");
        }
    }


    /// <summary>
    /// 取得战斗力
    /// </summary>

    public long fighting
    {
        get
        {
            HeroData hero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
            if (hero != null)
            {
                return hero.calcFight();
            }

            // Returns -1 rather than 0 when there is no main hero, so a missing hero can be told
            // apart from a computed value.
            return -1;
        }
    }

    ObscuredInt il;

    public ObscuredInt gold
    {
        get
        {
            return il;
        }
        set
        {
            il = value;
        }
    }

    ObscuredInt im;


    public ObscuredInt diamond
    {
        get
        {
            return im;
        }
        set
        {
            im = value;
        }
    }

    /// <summary>
    /// Not clamped by the property itself; addMoney and subMoney pull it back to 0 when a change
    /// takes it to zero or below.
    /// </summary>
    public ObscuredInt pvp_money
    {
        get;
        set;
    }

    /// <summary>
    /// Clamped at 0 only inside addMoney. subMoney has no case for this currency type, so that call
    /// lands in its default branch and only logs.
    /// </summary>
    public ObscuredInt jieji_money
    {
        get;
        set;
    }

    /// <summary>
    /// Set true by initData and by the daily refresh through SetJiejiIsFree, which also persists it
    /// under key index 117.
    /// </summary>
    public ObscuredBool jieji_isfree
    {
        get;
        set;
    }

    public ObscuredInt lotteryNormalCard
    {
        get;
        set;
    }

    public ObscuredInt lotterySpecialCard
    {
        get;
        set;
    }

    /// <summary>
    /// Compared with GetLotteryFreeCount in CheckGeneralLotteryFreeCount; ResetLotteryDataStamp
    /// sets it back to 0.
    /// </summary>
    public ObscuredInt lotteryUsedFreeCount
    {
        get;
        set;
    }

    public string lotteryDateStampStr
    {
        get;
        set;
    }

    /// <summary>
    /// Compared against GlobalFunc.getNowTimestamp in CheckGeneralLotteryFreeTime. After a reset it
    /// is 0, so the time check passes whenever the current timestamp is at least the required wait.
    /// </summary>
    public long lotteryOneFreeTime
    {
        get;
        set;
    }

    public StaminaInfo staminaInfo = new StaminaInfo();
    /// <summary>
    /// The setter clamps only at the bottom; the upper bound is enforced elsewhere by callers of
    /// CanAddStamina and ResetStamina, so stamina can sit above staminaLimit.
    /// </summary>
    public ObscuredInt stamina
    {
        get
        {
            return mSta;
        }
        set
        {
            // Example: subMoney for stamina with value 12 when stamina is 10 assigns -2, which is
            // stored as 0.
            if ((int)value < 0)
            {
                value = 0;
            }

            // Equal values skip the assignment, so writing the current value back does nothing.
            if (value != mSta)
            {
                mSta = value;
            }
        }
    }

    /// <summary>
    /// CanAddStamina, CanAddStaminaByMail and CanSubStamina read this backing field directly
    /// instead of the property.
    /// </summary>
    ObscuredInt mSta;

    public ObscuredInt staminaLimit
    {
        get
        {
            // Reads the "max_energy" column of the StaticLevel row for the current level.
            int stanimaMax = StaticLevel.Instance().getInt(level, "max_energy");
            // In offline mode the cap is doubled; for example, a table value of 100 yields 200
            // when GlobalData.bEnableNetwork is false.
            if (!GlobalData.bEnableNetwork)
            {
                stanimaMax *= 2;
            }

            return (ObscuredInt)stanimaMax;
        }
    }

    /// <summary>
    /// 讨伐等级所可以掉落的奖励的场次记录（每场消耗1体力）
    /// </summary>
	public ObscuredInt mclc;

    /// <summary>
    /// Only the upper side is capped: a value above global parameter 850138 is cut down to it,
    /// while negative values pass through unchanged.
    /// </summary>
    public ObscuredInt clearLevelCount
    {
        get
        {
            return mclc;
        }
        set
        {
            // An unchanged value skips the parameter lookup. Example with a cap of 30: assigning
            // 35 stores 30, and assigning 30 afterwards does nothing.
            if (value != mclc)
            {
                int clearLevelMax = (int)StaticGlobal_parameter.Instance().GetParam(850138);//次数上限
                if (value > clearLevelMax)
                {
                    value = clearLevelMax;
                }
                mclc = value;
            }
        }
    }

    /// <summary>
    /// 初始给予代码讨伐次数（10）次
    /// </summary>
    public int clearLevelInit;

    /// <summary>
    /// Grants the initial count once. clearLevelInit stays 0 until this runs, and is saved as 1
    /// together with the new count, so the grant does not repeat after a reload.
    /// </summary>
    public void CheckClearLevelInit()
    {
        if (clearLevelInit == 0)
        {
            SetClearLevel(CLEAR_LEVEL_INIT);
            clearLevelInit = 1;
            SaveClearLevel();
        }
    }

    /// <summary>
    /// 读取讨伐次数与讨伐初始次数
    /// </summary>
    public void ReadClearLevel()
    {
        // Both values are zeroed before reading, so a missing key leaves 0 rather than whatever
        // was held before.
        clearLevelInit = 0;
        string key11 = UserDataDef.UserProName[124];
        if (PlayerPrefsX.hasKey(key11))
        {
            clearLevelInit = PlayerPrefsX.GetInt(key11);
        }

        clearLevelCount = 0; // 是否重置为0
        key11 = UserDataDef.UserProName[123];
        if (PlayerPrefsX.hasKey(key11))
        {
            // A stored count above the cap is clamped by the clearLevelCount setter while loading.
            clearLevelCount = PlayerPrefsX.GetInt(key11);
        }

        // The loaded count is also pushed into the ClearCount entry of LocalInt<LocalData29,
        // ED_29>, so both copies start from the same number.
        LocalInt<LocalData29, ED_29>.instance.SetData(ED_29.ClearCount, clearLevelCount);
    }

    /// <summary>
    /// 讨伐次数写盘
    /// </summary>
    public void SaveClearLevel()
    {
        // Keys 124 and 123 must match the ones ReadClearLevel reads. LocalInt data is saved before
        // GlobalFunc.SaveData flushes everything.
        string key11 = UserDataDef.UserProName[124];
        PlayerPrefsX.SetInt(key11, this.clearLevelInit);
        key11 = UserDataDef.UserProName[123];
        PlayerPrefsX.SetInt(key11, this.clearLevelCount);

        LocalInt<LocalData29, ED_29>.instance.SaveData();
        GlobalFunc.SaveData();
    }

    /// <summary>
    /// 讨伐场次增加
    /// </summary>
    /// <param name="nAdd">场次增加量</param>
    public void AddClearLevel(int nAdd)
    {
        // Goes through the clamping setter and also passes nAdd to LocalInt's ClearCount. Nothing
        // is written to disk here; SaveClearLevel must follow for the change to persist.
        clearLevelCount += nAdd;
        LocalInt<LocalData29, ED_29>.instance.AddData(ED_29.ClearCount, nAdd);
    }


    /// <summary>
    /// 讨伐场次设置
    /// </summary>
    /// <param name="nCount">设置的场次量</param>
    public void SetClearLevel(int nCount)
    {
        // Like AddClearLevel, this changes the value in memory only, plus the LocalInt copy;
        // CheckClearLevelInit saves right after calling it.
        clearLevelCount = nCount;
        LocalInt<LocalData29, ED_29>.instance.SetData(ED_29.ClearCount, nCount);
    }


    /// <summary>
    /// Uses greater-or-equal, so stamina above the cap, for example after buying stamina, also
    /// counts as full.
    /// </summary>
    public bool isStaminaLimit
    {
        get
        {
            return stamina >= staminaLimit;
        }
    }

    public long lastChageStaminaTime
    {
        get;
        set;
    }

    public ObscuredInt todayShopRefreshCount
    {
        get;
        set;
    }

    public Vector3 initPos
    {
        get;
        set;
    }

    public string image
    {
        get;
        set;
    }



    /// <summary>
    /// 上一个场景
    /// </summary>
    public string previousSceneName
    {
        get;
        private set;
    }

    /// <summary>
    /// 重定向的场景
    /// </summary>
    string mRedirectSceneName
    {
        get;
        set;
    }

    public string redirectSceneName
    {
        get { return mRedirectSceneName; }
        set
        {
            // The old target moves into previousSceneName before the new one is stored. Example:
            // setting "A" and then "B" leaves previousSceneName as "A". Right after the first set
            // it is null, since initData never assigns it.
            previousSceneName = mRedirectSceneName;
            mRedirectSceneName = value;
        }
    }

    public bool soundSwitch
    {
        get;
        set;
    }

    public bool backgroundSoundSwitch
    {
        get;
        set;
    }

    public bool screenQualitylSwitch
    {
        get;
        set;
    }

    public int statisticVersion
    {
        get;
        set;
    }

    public string resetPasswordUrl
    {
        get;
        set;
    }

    public string unLockUrl
    {
        get;
        set;
    }



    void OnApplicationPause(bool pauseStatus)
    {
    }

    /// <summary>
    /// Called from the constructor. It resets profile fields, takes starting gold and diamonds from
    /// InitData rather than from saved balances, and reads guid, the three switches and
    /// statisticVersion from PlayerPrefsX when their keys exist.
    /// </summary>
    public void initData()
    {
        userName = string.Empty;
        email = string.Empty;
        passWord = string.Empty;
        guid = 0;
        token = string.Empty;
        server = string.Empty;

        image = "1";
        headID = 0;
        imageID = 1;
        teamName = string.Empty;

        exp = 0;

        gold = InitData.instance().initGold;
        diamond = InitData.instance().initDiamond;
        vipLevel = 0;
        vipExp = 0;

        soundVolome = 1; // 声音音量

        backGroundVolome = 1;
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_GUID];
        if (PlayerPrefsX.hasKey(key))
        {
            // The guid is stored as a string. Convert.ToInt64 throws FormatException for a
            // non-numeric value, and nothing here catches it, so it would escape the constructor.
            guid = System.Convert.ToInt64(PlayerPrefsX.GetString(key, string.Empty));
        }

        // Clears the used free-draw count and the free-draw time and raises both lottery UI flags.
        ResetLotteryDataStamp();

        buyGoldEquip_1 = 0;
        buyGoldEquip_2 = 0;

        tryGoldEquip_1 = 0;

        functionClose = 0;
        functionUse = 0;

        soundSwitch = true;
        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_SOUND_SWITCH];
        if (PlayerPrefsX.hasKey(key))
        {
            soundSwitch = PlayerPrefsX.GetBool(key);
        }

        backgroundSoundSwitch = true;
        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_BGSOUND_SWITCH];
        if (PlayerPrefsX.hasKey(key))
        {
            backgroundSoundSwitch = PlayerPrefsX.GetBool(key);
        }

        screenQualitylSwitch = true;
        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_QUALITY_SWITCH];
        if (PlayerPrefsX.hasKey(key))
        {
            screenQualitylSwitch = PlayerPrefsX.GetBool(key);
        }

        string key15 = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_KEY_STATISTIC_VERSION];
        if (PlayerPrefsX.hasKey(key15))
        {
            // statisticVersion is left at the int default of 0 when no key is stored.
            statisticVersion = PlayerPrefsX.GetInt(key15);
        }

        dailyDiamondDropCount = 0;
        // The daily caps are re-read from StaticGlobal_parameter on every init; only the counts
        // are persisted. Indices 0 to 2 of FUNCTION_MEDICINE_DAILY_DROP_MAX_ID line up with the
        // three medicine slots.
        dailyDiamondDropMax = StaticGlobal_parameter.Instance().getInt(GlobalData.DAILY_DIAMOND_DROP_MAX_ID, "parameter");
        for (int i = 0; i < 3; i++)
        {
            dailyMedicineDropCount[i] = 0;
            dailyMedicineDropMax[i] = StaticGlobal_parameter.Instance().getInt(GlobalData.FUNCTION_MEDICINE_DAILY_DROP_MAX_ID[i], "parameter");
        }

        jieji_money = 0;
        jieji_isfree = true;
    }

    /// <summary>
    /// Clears only head, image and team name; currencies, stamina and counters keep their values.
    /// </summary>
    public void reset()
    {
        headID = 0;
        imageID = 1;
        teamName = string.Empty;
    }

    /// <summary>
    /// Six slots. The getters and setters below ignore out-of-range indices, returning 0 or making
    /// no change instead of throwing.
    /// </summary>
    public ObscuredInt[] TrainSkillLevel = new ObscuredInt[] { 0, 0, 0, 0, 0, 0 };

    public ObscuredInt[] OtherTrainSkillLevel = new ObscuredInt[] { 0, 0, 0, 0, 0, 0 };

    /// 一次购买含有的gold数量
    public int goldBoughtByOnce
    {
        get
        {
            // Walks allID in array order and returns the "money" of the first row whose "max" is
            // at least the player level; if no row matches, 0. Example: rows with max 10 and 20
            // and level 15 give the second row's money, so the order of allID matters.
            int[] allId = StaticMoney_buy.Instance().allID;
            for (int i = 0; i < allId.Length; i++)
            {
                if (level <= StaticMoney_buy.Instance().getInt(allId[i], "max"))
                {
                    return StaticMoney_buy.Instance().getInt(allId[i], "money");
                }
            }
            return 0;
        }
    }

    public void setTrainLevelByIdx(int idx, int level)
    {
        if (idx < 0 || idx >= TrainSkillLevel.Length)
        {
            return;
        }

        TrainSkillLevel[idx] = level;
    }

    /// <summary>
    /// 设置其他队伍信息查看的训练等级
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="level"></param>
    public void setOtherTrainLevelByIdx(int idx, int level)
    {
        if (idx < 0 || idx >= OtherTrainSkillLevel.Length)
        {
            return;
        }

        OtherTrainSkillLevel[idx] = level;
    }

    public int getTrainLevelByIdx(int idx)
    {
        if (idx < 0 || idx >= TrainSkillLevel.Length)
        {
            return 0;
        }

        return TrainSkillLevel[idx];
    }

    /// <summary>
    ///  获得其他队伍训练等级
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public int getOtherTrainLevelByIdx(int idx)
    {
        if (idx < 0 || idx >= OtherTrainSkillLevel.Length)
        {
            return 0;
        }

        return OtherTrainSkillLevel[idx];
    }

    public void setInitPosition(Vector3 pos)
    {
        initPos = pos;
    }

    public void setImage(string image)
    {
        this.image = image;
    }

    public string getImage()
    {
        return image;
    }

    /// <summary>
    /// 增加VIP等级经验
    /// </summary>
    /// <param name="exp">增加量</param>
    public void addVipExp(int exp)
    {
        // oldVipLevel is taken before the loop, so every level crossed in one call earns its
        // reward. Example: old level 2 and enough exp for level 4 gives rewards for 3 and 4, and
        // vipLevelUpNumber grows by 2.
        int oldVipLevel = vipLevel;
        vipExp += exp;

        // Only VIP table rows 1 to 8 are checked, so this method never sets a level above 8. Each
        // row whose exp need is met overwrites vipLevel, and the highest met row wins.
        for (int i = 0; i < 8; i++)
        {
            int needExp = VipDataManager.staticData.getInt(i + 1, "exp");

            if (this.vipExp >= needExp)
            {
                // Each assignment also goes through the vipLevel setter, which marks the lottery
                // free state dirty.
                this.vipLevel = i + 1;
                if ((int)vipLevel > oldVipLevel)
                {
                    ++vipLevelUpNumber;
                    VipDataManager.instance.addReward((int)this.vipLevel);
                }
            }
        }

        // Head settings are refreshed and the base data saved after every call, even when no level
        // was gained.
        HeadSetting.instance.UpdateGotListOld();
        LocalData.instance().SaveBaseData();
    }

    public void addMoney(GlobalDef.MoneyType type, int value, UDStatistics.DataKey costType, bool bCanOverflow = false)
    {
        // Forwards to the int overload. bCanOverflow is passed on unchanged.
        addMoney((int)type, value, costType, bCanOverflow);
    }

    public void addMoney(int type, int value, UDStatistics.DataKey costType, bool bCanOverflow = false)
    {
        // Whatever branch runs, including default, the code after the switch marks equip-skill
        // state dirty and rewrites all five balance keys.
        switch (type)
        {
            case (int)GlobalDef.MoneyType.MONEY_TYPE_GOLD:
                {
                    // The statistics record is written before gold changes and for both signs of
                    // value. Gold is not clamped, so a negative value can take it below 0.
                    DataStatistics.instance.AddRecord("gold", value, false);
                    DataStatistics.instance.SaveLocalData();

                    gold += value;

                    if (value > 0)
                    {
                        UDStatistics.instance.AddGlobalData(costType, value);
                    }

                    break;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_DIAMOND:
                {
                    // A negative amount is reported to ActivityData as positive spending; any
                    // amount of 0 or more, including 0, goes to UDStatistics under costType.
                    if (value < 0)
                    {
                        ActivityData.getInstance().updateConsumeMoney(-value);
                    }
                    else
                    {
                        UDStatistics.instance.AddGlobalData(costType, value);
                    }

                    diamond += value;
                    break;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_PVP:
                {
                    pvp_money += value;

                    // Example: 5 PVP money plus -8 gives -3, which is stored as 0. The statistics
                    // below still record the full 8 as used.
                    if (pvp_money <= 0)
                    {
                        pvp_money = 0;
                    }

                    // Gains are recorded as GetPVP_Money; any other value, including 0, is
                    // recorded as UsePVP_Money with its sign flipped.
                    if (value > 0)
                    {
                        DataStatistics.instance.AddRecord("GetPVP_Money", value, false);
                    }
                    else
                    {
                        DataStatistics.instance.AddRecord("UsePVP_Money", -value, false);
                    }

                    break;
                }
            // 不朽
            case (int)GlobalDef.MoneyType.MONEY_TYPE_IMMORTAL:
                {
                    jieji_money += value;

                    if (jieji_money <= 0)
                    {
                        jieji_money = 0;
                    }
                    // Only pushes the new balance into UIJiejiSelectScene when that scene object
                    // exists.
                    if (UIJiejiSelectScene.instance())
                    {
                        UIJiejiSelectScene.instance().SetGold(jieji_money);
                    }

                    break;
                }

            case (int)GlobalDef.MoneyType.MONEY_TYPE_STAMINA:
                {
                    // Goes through the stamina setter, which clamps negative results to 0 but
                    // applies no upper cap.
                    stamina += value;
                    break;
                }

            default:
                {
                    Debuger.Log("Have not this money! type: " + type);
                    break;
                }
        }

        // The flag is set after every call, even one that only logged an unknown type.
        HeroSkillDataSource.instance.bIsEquipSkillUpgradeStateDirty = true;

        // Key indices 1, 2, 92, 116 and 118 must stay in step with subMoney and with the loaders
        // that read these balances.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[1], gold);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[2], diamond);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[92], pvp_money);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[116], jieji_money);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[118], stamina);

        GlobalFunc.SaveData();
    }

    public void subMoney(GlobalDef.MoneyType type, int value)
    {
        subMoney((int)type, value);
    }

    public void subMoney(int type, int value)
    {
        switch (type)
        {
            case (int)GlobalDef.MoneyType.MONEY_TYPE_GOLD:
                {
                    // Unlike addMoney, gold is clamped here, and a result of 0 or below becomes 0.
                    gold -= value;

                    if (gold <= 0)
                    {
                        gold = 0;
                    }

                    break;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_DIAMOND:
                {
                    // Diamonds are clamped at 0, but CostGem statistics and ActivityData spending
                    // both receive the full value requested, not the amount actually removed.
                    diamond -= value;

                    if (diamond <= 0)
                    {
                        diamond = 0;
                    }

                    UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.CostGem, value);
                    ActivityData.getInstance().updateConsumeMoney(value);

                    break;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_PVP:
                {
                    pvp_money -= value;
                    if (pvp_money <= 0)
                    {
                        pvp_money = 0;
                    }

                    // Math.Abs makes the record positive even when a negative value, which adds
                    // PVP money, is passed.
                    DataStatistics.instance.AddRecord("UsePVP_Money", System.Math.Abs(value), false);
                    break;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_STAMINA:
                {
                    // The stamina setter keeps the result at 0 or above.
                    stamina -= value;
                    break;
                }
            default:
                {
                    Debuger.Log("Have not this money! type: " + type);
                    break;
                }
        }

        HeroSkillDataSource.instance.bIsEquipSkillUpgradeStateDirty = true;

        PlayerPrefsX.SetInt(UserDataDef.UserProName[1], gold);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[2], diamond);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[92], pvp_money);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[116], jieji_money);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[118], stamina);

        GlobalFunc.SaveData();
    }

    public int getMoney(int type)
    {
        // Stamina has no case here; that type, like any unknown type, logs and returns 0.
        switch (type)
        {
            case (int)GlobalDef.MoneyType.MONEY_TYPE_GOLD:
                {
                    return gold;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_DIAMOND:
                {
                    return diamond;
                }
            case (int)GlobalDef.MoneyType.MONEY_TYPE_PVP:
                {
                    return pvp_money;
                }
            // 不朽
            case (int)GlobalDef.MoneyType.MONEY_TYPE_IMMORTAL:
                {
                    return jieji_money;
                }
            default:
                {
                    Debuger.Log("Have not this money! type: " + type);
                    break;
                }
        }
        return 0;
    }

    /// <summary>
    /// 获取经验百分比
    /// </summary>
    /// <returns></returns>
    public float getPercentByEXP()
    {
        // Example: exp 50 and expFull 200 give 0.25. The int is promoted to float before dividing,
        // so expFull 0 yields infinity or NaN rather than an exception.
        int expfull = expFull;
        return ((int)exp) * 1f / (expfull);
    }

    public bool HasDiamondBuyStamina()
    {
        // True when diamonds cover the single-purchase price held in staminaInfo; nothing is
        // deducted here.
        return diamond >= staminaInfo.price;
    }

    public void BuyStaminaSuccess()
    {
        // Adds one purchase's worth with no upper clamp, so stamina may go past staminaLimit.
        stamina += staminaInfo.staminaCountByOnce;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer stops while stamina is at or above staminaInfo.maxLimit, or once durationTime
        // has reached zero. Nothing in this file refills stamina when the timer runs out.
        if (stamina >= staminaInfo.maxLimit || staminaInfo.durationTime <= 0)
        {
            return;
        }

        staminaInfo.durationTime -= Time.deltaTime;
    }

    void OnDestroy()
    {
    }

    public void setMusicVolume(float volome)
    {
        // AudioListener.volume is global for the whole game, and the value is persisted under key
        // index 40.
        this.soundVolome = volome;
        AudioListener.volume = (float)this.soundVolome;
        PlayerPrefsX.SetFloat(UserDataDef.UserProName[40], (float)this.soundVolome);
    }

    public void setDefaultVolume()
    {
        // Reads keys 40 and 41 back and applies them. The background volume goes to the scene's
        // BackGroundSoundManager instance only if one is found.
        soundVolome = PlayerPrefsX.GetFloat(UserDataDef.UserProName[40]);
        AudioListener.volume = this.soundVolome;

        backGroundVolome = PlayerPrefsX.GetFloat(UserDataDef.UserProName[41]);

        BackGroundSoundManager backSound = (BackGroundSoundManager)FindObjectOfType(typeof(BackGroundSoundManager));
        if (backSound != null)
        {
            backSound.setVolume(backGroundVolome);
        }
    }

    public void setBackGroundMusicVolume(float volome)
    {
        // Uses the static BackGroundSoundManager.SetVolume, unlike setDefaultVolume, which looks
        // up an instance.
        backGroundVolome = volome;
        PlayerPrefsX.SetFloat(UserDataDef.UserProName[41], (float)backGroundVolome);
        BackGroundSoundManager.SetVolume(backGroundVolome);
    }

    public void ResumeVolume()
    {
        setDefaultVolume();
    }

    public void CloseVolume()
    {
        // Mutes without touching soundVolome, backGroundVolome or the stored keys, so ResumeVolume
        // can restore the saved levels.
        AudioListener.volume = 0;

        BackGroundSoundManager backSound = (BackGroundSoundManager)FindObjectOfType(typeof(BackGroundSoundManager));
        if (backSound != null)
        {
            backSound.setVolume(0);
        }
    }



    /// <summary>
    /// 需要新的免费抽取时间=（前端）
    /// </summary>
    /// <returns></returns>
    public int GetLotteryNeedFreeTime()
    {
        // Wait period from global parameter 850007, compared in CheckGeneralLotteryFreeTime with
        // the difference of two getNowTimestamp values.
        int needfreeTime = StaticGlobal_parameter.Instance().getInt(850007, "parameter");
        return needfreeTime;
    }

    public int GetLotteryFreeCount()
    {
        int vip = (int)vipLevel;
        int ret = 0;

        // The highest usable row is the table's row count minus one, capped at 8, and higher VIP
        // levels fall back to it. Example: a 12-row table gives 8, so VIP 10 reads row 8.
        int maxVip = VipDataManager.staticData.num() - 1;
        if (maxVip > 8)
        {
            maxVip = 8;
        }
        if (vip <= maxVip)
        {
            ret = VipDataManager.staticData.getInt(vip, "extraction_num");
        }
        else
        {
            ret = VipDataManager.staticData.getInt(maxVip, "extraction_num");
        }

        // A row whose extraction_num is 0 is treated as 5 free draws.
        if (ret == 0)
        {
            ret = 5;
        }

        return ret;
    }

    /// <summary>
    /// 普通抽卡界面免费次数-倒计时状态是否已经过期
    /// </summary>
    public bool bIsGeneralLotteryFreeStateDirty
    {
        get;
        set;
    }

    /// <summary>
    /// 界面需要主动更新普通抽卡界面免费次数-倒计时状态
    /// </summary>
    public bool bNeedUpdateGeneralLotteryFree
    {
        get;
        set;
    }

    /// <summary>
    /// 普通抽卡界面-免费次数-倒计时-满足抽卡条件
    /// </summary>
    /// <returns></returns>
    public bool CheckGeneralLotteryCanFree()
    {
        bool bCanFree = false;

        // Both the remaining count and the elapsed time must pass.
        if (CheckGeneralLotteryFreeCount()
            && CheckGeneralLotteryFreeTime())
        {
            bCanFree = true;
        }

        return bCanFree;
    }

    public bool CheckGeneralLotteryFreeDateStamp()
    {
        // Any difference from today's string counts as a new day, including the null stamp before
        // ReadLotteryData has found one. The stamp is stored before the counters reset, so a
        // second call the same day returns false.
        string todayStr = GlobalFunc.getTodayTimeStr();
        bool bReset = (todayStr != lotteryDateStampStr);
        if (bReset)
        {
            lotteryDateStampStr = todayStr;

            ResetLotteryDataStamp();

            LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_ONEFREE_TIME);
        }
        return bReset;
    }

    public bool CheckGeneralLotteryFreeCount()
    {
        // Example: with 5 allowed, used values 0 to 4 pass and 5 fails.
        int used = lotteryUsedFreeCount;
        int max = GetLotteryFreeCount();

        bool bIsEnough = (used < max);

        return bIsEnough;
    }

    public bool CheckGeneralLotteryFreeTime()
    {
        // 时间差
        long nowTime = GlobalFunc.getNowTimestamp();
        long threeTime = lotteryOneFreeTime;
        // Example: needed time 300, stored time 0 and now 1000 give a difference of 1000, which
        // passes.
        long sub = nowTime - threeTime;

        int needFreeTime = GetLotteryNeedFreeTime();
        bool bEnoughFreeTime = (sub >= needFreeTime);

        return bEnoughFreeTime;
    }

    public void ResetLotteryDataStamp()
    {
        // Both UI flags are raised so the general lottery screen redraws its free count and
        // countdown.
        bNeedUpdateGeneralLotteryFree = true;
        bIsGeneralLotteryFreeStateDirty = true;

        lotteryUsedFreeCount = 0;
        lotteryOneFreeTime = 0;
    }

    public int dailyDiamondDropCount
    {
        get;
        set;
    }

    public int dailyDiamondDropMax
    {
        get;
        set;
    }

    public void LoadDailyTimeStamp()
    {
        // With no stored stamp, today's stamp is written first and then the full daily refresh
        // runs once. The drop counters are loaded in both cases.
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_KEY_DAILY_STAMP];
        if (PlayerPrefsX.hasKey(key))
        {
            g_DailyTimeStamp = PlayerPrefsX.GetString(key, string.Empty);
        }
        else
        {
            UpdateLocalDailyTimeStamp();
            RefreshDailyTimeStamp();
        }

        // InitDailyDiamondDrop runs after any refresh, so counts the refresh just zeroed and saved
        // are read back as zeros.
        InitDailyDiamondDrop();
    }

    public void CheckLocalDailyTimeStamp()
    {
        string todayStr = GlobalFunc.getTodayTimeStr();

        Debug.Log("CheckLocalDailyTimeStamp : today = " + todayStr
            + ", g_DailyTimeStamp = " + g_DailyTimeStamp);

        // A stamp that differs from today in either direction counts as a new day.
        if (string.Compare(todayStr, g_DailyTimeStamp) != 0)
        {
            Debug.Log("SendDailyTimeStampReq");
            if (GlobalData.bEnableNetwork)
            {
                // Online, only a request is sent here; this method neither refreshes nor updates
                // the stamp in that branch.
                HttpMsgHandler.SendDailyTimeStampReq();
            }
            else
            {
                // Offline, the refresh runs before the stamp is updated, the reverse of the order
                // in LoadDailyTimeStamp.
                instance.RefreshDailyTimeStamp();
                instance.UpdateLocalDailyTimeStamp();
            }
        }
    }

    /// <summary>
    /// Empty until LoadDailyTimeStamp or UpdateLocalDailyTimeStamp sets it. An empty value never
    /// equals today, so CheckLocalDailyTimeStamp treats it as a new day.
    /// </summary>
    private string g_DailyTimeStamp = string.Empty;

    public void UpdateLocalDailyTimeStamp()
    {
        // Saves immediately through SaveLocalDailyTimeStamp, which also calls GlobalFunc.SaveData.
        g_DailyTimeStamp = GlobalFunc.getTodayTimeStr();

        SaveLocalDailyTimeStamp();
    }

    public void SaveLocalDailyTimeStamp()
    {
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_KEY_DAILY_STAMP];

        PlayerPrefsX.SetString(key, g_DailyTimeStamp);
        GlobalFunc.SaveData();
    }

    public void RefreshDailyTimeStamp()
    {
        GlobalData.AddDailyRefreshLog("刷新每日开始");

        // Every step has its own empty catch, so one manager throwing skips only that step and the
        // rest still run. Such a step leaves a start log entry with no matching end entry.
        try
        {
            // 普通抽卡免费信息
            GlobalData.AddDailyRefreshLog("刷新免费抽卡 start");
            ResetLotteryDataStamp();
            LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_ONEFREE_TIME);
            GlobalData.AddDailyRefreshLog("刷新免费抽卡 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 套装抽取
            GlobalData.AddDailyRefreshLog("刷新套装抽取 start");
            EquipmentSetManager.instance.ResetDailySet();
            GlobalData.AddDailyRefreshLog("刷新套装抽取 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 每日任务
            GlobalData.AddDailyRefreshLog("刷新每日任务 start");
            DailyTaskDataManager.instance.MakeNewTaskList();
            GlobalData.AddDailyRefreshLog("刷新每日任务 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // PVP神秘商城刷新
            GlobalData.AddDailyRefreshLog("刷新PVP神秘商城 start");
            PVPShopManager.instance.ResetShop();
            GlobalData.AddDailyRefreshLog("刷新PVP神秘商城 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // pvp挑战倒计时初始化
            GlobalData.AddDailyRefreshLog("刷新PVP挑战次数 start");
            if (PVPRankData._instance)
            {
                PVPRankData._instance.Refresh();
            }
            GlobalData.AddDailyRefreshLog("刷新PVP挑战次数 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 无尽模式
            GlobalData.AddDailyRefreshLog("刷新无尽模式次数 start");
            EndLessManager.instance.Reset();
            GlobalData.AddDailyRefreshLog("刷新无尽模式次数 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 群雄逐鹿 - 远征 次数重置
            GlobalData.AddDailyRefreshLog("刷新远征 start");
            FortressTaskManager.instance.ResetTasks();
            GlobalData.AddDailyRefreshLog("刷新远征 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 每日曲玉掉落计数
            GlobalData.AddDailyRefreshLog("刷新每日曲玉掉落计数 start");
            // The diamond count and the three medicine counts are zeroed together and saved with a
            // full write; the caps are untouched.
            dailyDiamondDropCount = 0;

            for (int i = 0; i < 3; i++)
            {
                dailyMedicineDropCount[i] = 0;
            }

            SaveDailyDiamondDrop();

            GlobalData.AddDailyRefreshLog("刷新每日曲玉掉落计数 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 每日-聚宝盆-刷新
            GlobalData.AddDailyRefreshLog("刷新聚宝盆 start");
            CornucopiaGiftBagModel.instance.Reset();
            GlobalData.AddDailyRefreshLog("刷新聚宝盆 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 每日-每日6元超值礼包-刷新
            GlobalData.AddDailyRefreshLog("刷新每日6元超值礼包 start");
            Daily6GiftBagModel.instance.Reset();
            GlobalData.AddDailyRefreshLog("刷新每日6元超值礼包 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新首充奖励 start");
            FirstChargeGiftManager.instance.Next();
            GlobalData.AddDailyRefreshLog("刷新首充奖励 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 重置-仙药-抽卡的id
            GlobalData.AddDailyRefreshLog("刷新每日仙药抽奖 start");
            ResetLotteryMedicineID();
            GlobalData.AddDailyRefreshLog("刷新每日仙药抽奖 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 街机模式每日首次免币
            GlobalData.AddDailyRefreshLog("刷新街机模式每日首次免币 start");
            SetJiejiIsFree(true);
            GlobalData.AddDailyRefreshLog("刷新街机模式每日首次免币 end");
        }
        catch (System.Exception)
        { }

        try
        {
            // 年兽碎片 或 动物碎片 每日征收
            GlobalData.AddDailyRefreshLog("刷新精英关卡每日征收 start");
            m_dungeonMng.ResetDaily();
            GlobalData.AddDailyRefreshLog("刷新精英关卡每日征收 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新精力值 start");
            // Without force, stamina below the cap is raised to it and stamina above it is kept.
            // Example with cap 100: 40 becomes 100, 130 stays 130. The purchase count then goes
            // back to 0.
            ResetStamina();
            staminaInfo.boughtCount = 0;
            GlobalData.AddDailyRefreshLog("刷新精力值 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新商城每日购买上限 start");
            ShopManager.instance.ResetDailyBoughtCount();
            GlobalData.AddDailyRefreshLog("刷新商城每日购买上限 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新点将台每日购买上限 start");
            // Counters are zeroed and then written with bSave true, which also calls
            // GlobalFunc.SaveData.
            ResetLotteryDailyCount();
            SaveLotteryDailyCount(true);
            GlobalData.AddDailyRefreshLog("刷新点将台每日购买上限 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("重置每日下载存档 start");
            ResetDailyDownloadUserDataCount();
            GlobalData.AddDailyRefreshLog("重置每日下载存档 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新每日掠夺 start");
            PlunderDataManager.instance.RefreshDaily();
            GlobalData.AddDailyRefreshLog("刷新每日掠夺 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新每日视频广告奖励 start");
            AdsManager.instance.Reset();
            GlobalData.AddDailyRefreshLog("刷新每日视频广告奖励 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("刷新月卡/终身卡 start");
            DiamondCardManager.instance.Reset();
            GlobalData.AddDailyRefreshLog("刷新月卡/终身卡 end");
        }
        catch (System.Exception)
        { }

        try
        {
            GlobalData.AddDailyRefreshLog("每日Vip奖励发放 start");
            AddDailyVipAward();
            GlobalData.AddDailyRefreshLog("每日Vip奖励发放 end");
        }
        catch (System.Exception)
        { }

        // Reached even if every step above threw.
        GlobalData.AddDailyRefreshLog("刷新每日结束");
    }

    private void AddDailyVipAward()
    {
        // Only offline: the award columns of the current VIP row are granted locally, and online
        // nothing is given here.
        if (!GlobalData.bEnableNetwork)
        {
            StaticVip_award_message vipAwardData = StaticVip_award_message.Instance();
            if (vipAwardData.HasData((int)vipLevel))
            {
                // Reads six type, itemid and num column triples from the row for the current VIP
                // level, and passes each to GlobalFunc.GetAward.
                for (int i = 1; i <= 6; i++)
                {
                    int type = vipAwardData.getInt((int)vipLevel, "type" + i);
                    int itemId = vipAwardData.getInt((int)vipLevel, "itemid" + i);
                    int num = vipAwardData.getInt((int)vipLevel, "num" + i);

                    GlobalFunc.GetAward(type, itemId, num, true);
                }
            }
        }
    }

    public void InitDailyDiamondDrop()
    {
        // The diamond count defaults to 0 when its key is missing, but the medicine counts keep
        // their current values unless the array key exists.
        dailyDiamondDropCount = 0;
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DIAMOND_DROP_COUNT];
        if (PlayerPrefsX.hasKey(key))
        {
            dailyDiamondDropCount = PlayerPrefsX.GetInt(key);
        }

        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DIAMOND_DROP_COUNT_MEDICINE];
        if (PlayerPrefsX.hasKey(key))
        {
            int[] dropCountList = PlayerPrefsX.GetIntArray(key);

            for (int i = 0; i < 3; i++)
            {
                dailyMedicineDropCount[i] = 0;

                // A shorter stored array leaves the remaining slots at 0, and extra entries are
                // ignored.
                if (i < dropCountList.Length)
                {
                    dailyMedicineDropCount[i] = dropCountList[i];
                }
            }
        }

        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_LOTTERY_MEDICINE_ID];
        if (PlayerPrefsX.hasKey(key))
        {
            dailyLotteryMedicineID = PlayerPrefsX.GetInt(key);

            InitDailyLotteryMedicineProbability();
        }
        else
        {
            // With no stored ID, a new one is drawn and saved right away.
            ResetLotteryMedicineID();
        }
    }

    /// <summary>
    /// Scratch list reused by SaveDailyDiamondDrop, cleared before each fill.
    /// </summary>
    private List<int> tmpData = new List<int>();

    public void SaveDailyDiamondDrop(bool bWrite = true)
    {
        // Writes the counts only; the caps are never saved because initData reloads them from the
        // table.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DIAMOND_DROP_COUNT], dailyDiamondDropCount);

        tmpData.Clear();
        for (int i = 0; i < 3; i++)
        {
            tmpData.Add(dailyMedicineDropCount[i]);
        }
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DIAMOND_DROP_COUNT_MEDICINE], tmpData.ToArray());

        // Pass false to stage the values without calling GlobalFunc.SaveData.
        if (bWrite)
        {
            GlobalFunc.SaveData();
        }
    }

    public int CheckDialyDiamondDrop(int _add)
    {
        // Returns how much of _add still fits under the daily cap without changing the count.
        // Example: cap 50 and count 45 with _add 10 give 5. A count already over the cap gives a
        // negative result, for example 55 gives -5.
        int add = _add;
        int re = dailyDiamondDropCount + _add;
        if (re > dailyDiamondDropMax)
        {
            add = dailyDiamondDropMax - dailyDiamondDropCount;
        }

        return add;
    }

    public void AddDialyDiamondDrop(int _add)
    {
        // Adds the full amount without clamping, so callers pass the result of
        // CheckDialyDiamondDrop, and it saves immediately.
        dailyDiamondDropCount += _add;
        SaveDailyDiamondDrop();
    }

    // 抽卡质变
    public void ReadLotteryData()
    {
        // Each field is overwritten only when its key exists, so a missing key keeps the value
        // already in memory.
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_NORMAL_CARD];
        if (PlayerPrefsX.hasKey(key))
        {
            lotteryNormalCard = PlayerPrefsX.GetInt(key);
        }

        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_SPECIAL_CARD];
        if (PlayerPrefsX.hasKey(key))
        {
            lotterySpecialCard = PlayerPrefsX.GetInt(key);
        }

        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_FREE_COUNT];
        if (PlayerPrefsX.hasKey(key))
        {
            lotteryUsedFreeCount = PlayerPrefsX.GetInt(key);
        }

        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DATE_STAMP];
        if (PlayerPrefsX.hasKey(key))
        {
            lotteryDateStampStr = PlayerPrefsX.GetString(key, string.Empty);
        }

        key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ONEFREE_TIME];
        try
        {
            if (PlayerPrefsX.hasKey(key))
            {
                string tmpTime0 = PlayerPrefsX.GetString(key, string.Empty);

                if (!string.IsNullOrEmpty(tmpTime0))
                {
                    // The free time is stored as a decimal string. A value Convert.ToInt64 cannot
                    // parse throws, and the catch leaves the earlier lotteryOneFreeTime in place.
                    lotteryOneFreeTime = System.Convert.ToInt64(tmpTime0);
                }
            }
        }
        catch (System.Exception)
        {
            // 初始化免费时间失败
        }

        // Daily draw counts live under a separate key and are loaded last.
        ReadLotteryDailyCount();
    }

    public void SaveLotteryData()
    {
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_NORMAL_CARD], lotteryNormalCard);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_SPECIAL_CARD], lotterySpecialCard);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_FREE_COUNT], lotteryUsedFreeCount);
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DATE_STAMP], lotteryDateStampStr);
        // Written as a string to match the Convert.ToInt64 parsing in ReadLotteryData.
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_ONEFREE_TIME], "" + lotteryOneFreeTime);

        // Called with bSave false, so the single GlobalFunc.SaveData below flushes everything.
        SaveLotteryDailyCount();

        GlobalFunc.SaveData();
    }

    /// <summary>
    /// These strings are the member names inside the JSON stored under PRO_LOTTERY_DAILY_COUNT; if
    /// they are renamed, values saved earlier will not be found under the new names.
    /// </summary>
    const string LOTTERY_NORMAL_DAILY_COUNT = "LOTTERY_NORMAL_DAILY_COUNT";
    const string LOTTERY_SPECIAL_DAILY_COUNT = "LOTTERY_SPECIAL_DAILY_COUNT";
    const string LOTTERY_EQUIPMENT_DAILY_COUNT = "LOTTERY_EQUIPMENT_DAILY_COUNT";

    /// <summary>
    /// Public ObscuredInt fields with read-only int views. The Add methods change memory only, and
    /// persisting needs SaveLotteryData or SaveLotteryDailyCount.
    /// </summary>
    public ObscuredInt m_lotteryNormalDailyCount = 0;
    public int lotteryNormalDailyCount { get { return m_lotteryNormalDailyCount; } }

    public void AddLotteryNormalDailyCount(int _count)
    {
        m_lotteryNormalDailyCount += _count;
    }

    public ObscuredInt m_lotterySpecialDailyCount = 0;
    public int lotterySpecialDailyCount { get { return m_lotterySpecialDailyCount; } }

    public void AddLotterySpecialDailyCount(int _count)
    {
        m_lotterySpecialDailyCount += _count;
    }

    public ObscuredInt m_lotteryEquipmentDailyCount = 0;
    public int lotteryEquipmentDailyCount { get { return m_lotteryEquipmentDailyCount; } }

    public void AddLotteryEquipmentDailyCount(int _count)
    {
        m_lotteryEquipmentDailyCount += _count;
    }

    /// <summary>
    /// Zeroes the three counters in memory; RefreshDailyTimeStamp saves right after calling it.
    /// </summary>
    public void ResetLotteryDailyCount()
    {
        m_lotteryNormalDailyCount = 0;
        m_lotterySpecialDailyCount = 0;
        m_lotteryEquipmentDailyCount = 0;
    }

    public void ReadLotteryDailyCount()
    {
        // Resetting first means a missing key, an empty string or a parse failure caught below all
        // leave the counts at 0.
        ResetLotteryDailyCount();

        try
        {
            string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_LOTTERY_DAILY_COUNT];
            if (PlayerPrefsX.hasKey(key))
            {
                string str = PlayerPrefsX.GetString(key, string.Empty);
                if (!string.IsNullOrEmpty(str))
                {
                    //Parse
                    JSONNode node = JSON.Parse(str);
                    JSONClass j_class = node.AsObject;

                    m_lotteryNormalDailyCount = j_class[LOTTERY_NORMAL_DAILY_COUNT].AsInt;
                    m_lotterySpecialDailyCount = j_class[LOTTERY_SPECIAL_DAILY_COUNT].AsInt;
                    m_lotteryEquipmentDailyCount = j_class[LOTTERY_EQUIPMENT_DAILY_COUNT].AsInt;
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    public void SaveLotteryDailyCount(bool bSave = false)
    {
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_LOTTERY_DAILY_COUNT];
        // Builds one object with three integer members named by the constants above, and stores
        // its string form as a single value.
        JSONClass m_class = new JSONClass();

        m_class.Add(LOTTERY_NORMAL_DAILY_COUNT, new JSONData(m_lotteryNormalDailyCount));
        m_class.Add(LOTTERY_SPECIAL_DAILY_COUNT, new JSONData(m_lotterySpecialDailyCount));
        m_class.Add(LOTTERY_EQUIPMENT_DAILY_COUNT, new JSONData(m_lotteryEquipmentDailyCount));

        PlayerPrefsX.SetString(key, m_class.ToString());

        // False by default, so the string is only staged, and SaveLotteryData's own flush writes
        // it.
        if (bSave)
        {
            GlobalFunc.SaveData();
        }
    }

    /// <summary>
    /// 当前补药使用后的属性加成
    /// </summary>
    Dictionary<GlobalDef.NewHeroProperty, int> m_addProDict = new Dictionary<GlobalDef.NewHeroProperty, int>();

    public int getAddProNum(int idx)
    {
        // The bound comes from usedMedicineNum, which has three slots.
        if (idx < 0 || idx >= usedMedicineNum.Length)
        {
            return 0;
        }

        int medicineId = GlobalData.FUNCTION_MEDICINE_ID[idx];
        int per = StaticPotion.Instance().getInt(medicineId, "attribute1");//每次增幅效果

        // Bonus per use times uses. Example: attribute1 of 20 and 3 uses give 60.
        return per * usedMedicineNum[idx];
    }

    public Dictionary<GlobalDef.NewHeroProperty, int> GetAddProDict()
    {
        // The same dictionary instance is cleared and refilled on every call, so a reference a
        // caller keeps changes on the next call.
        m_addProDict.Clear();

        //攻击
        int attackVal = getAddProNum(0);
        AddValueToProDict(GlobalDef.NewHeroProperty.PRO_ATTACK_INIT, attackVal);

        //防御
        int defVal = getAddProNum(1);
        AddValueToProDict(GlobalDef.NewHeroProperty.PRO_DEF_INIT, defVal);

        //生命
        int hpVal = getAddProNum(2);
        AddValueToProDict(GlobalDef.NewHeroProperty.PRO_HP, hpVal);

        return m_addProDict;
    }

    private void AddValueToProDict(GlobalDef.NewHeroProperty tp, int value)
    {
        // Adds to an existing entry instead of replacing it, so repeated properties are summed.
        if (m_addProDict.ContainsKey(tp))
        {
            m_addProDict[tp] += value;
        }
        else
        {
            m_addProDict.Add(tp, value);
        }
    }

    /// <summary>
    /// 拥有补药数 
    /// </summary>
    public ObscuredInt[] haveMedicineNum = new ObscuredInt[3];

    /// <summary>
    /// 已使用
    /// </summary>
    public ObscuredInt[] usedMedicineNum = new ObscuredInt[3];


    /// <summary>
    /// 每日掉落计数（前端）
    /// </summary>
    public int[] dailyMedicineDropCount = new int[3];

    /// <summary>
    /// Filled from the parameter table in initData, in the same slot order as
    /// dailyMedicineDropCount.
    /// </summary>
    public int[] dailyMedicineDropMax = new int[3];


    public void setMedicineNum(int[] have, int[] used)
    {
        // Both arrays need at least three entries; a shorter one makes the indexing throw
        // IndexOutOfRangeException.
        for (int i = 0; i < 3; i++)
        {
            haveMedicineNum[i] = have[i];
            usedMedicineNum[i] = used[i];
        }
    }

    public int getMaxNumByIdx(int idx)
    {
        if (idx < 0 || idx > 2)
        {
            return 0;
        }

        // Slots 0 to 2 read global parameters 850099 to 850101.
        return StaticGlobal_parameter.Instance().getInt(850099 + idx, "parameter");
    }


    public void AddUsedMedicineByIdx(int idx, int add)
    {
        if (idx < 0 || idx > 2)
        {
            return;
        }


        int limitNum = getMaxNumByIdx(idx);
        // Example: limit 10, used 8 and add 5 store 10. A used count already above the limit is
        // pulled down to it on any add.
        if (usedMedicineNum[idx] + add > limitNum)
        {
            usedMedicineNum[idx] = limitNum;
        }
        else
        {
            usedMedicineNum[idx] += add;
        }
    }


    private void addNumByIdx(int idx, int value)
    {
        if (idx < 0 || idx > 2)
        {
            return;
        }

        // No bound on the count, and a negative value reduces it.
        haveMedicineNum[idx] += value;
    }

    public int GetMedicineNum(int idx)
    {
        // No range check here; an index outside 0 to 2 throws.
        return haveMedicineNum[idx];
    }

    // 添加仙药
    public void AddMedicineByID(int _id, int _add)
    {
        // Only the first matching ID of the three gets the amount; unknown IDs are ignored.
        for (int i = 0; 3 > i; ++i)
        {
            if (_id == GlobalData.FUNCTION_MEDICINE_ID[i])
            {
                addNumByIdx(i, _add);
                break;
            }
        }
    }

    public void AddDialyMedicineDrop(int idx, int _add)
    {
        // addNumByIdx silently skips a bad index, but the next line still indexes
        // dailyMedicineDropCount and would throw for it. Nothing is saved here.
        addNumByIdx(idx, _add);
        dailyMedicineDropCount[idx] += _add;
    }

    // 每日仙药抽取ID
    // 数据存储：	PRO_LOTTERY_MEDICINE_ID
    // 每日获得方式：	RefreshDailyTimeStamp()
    public int dailyLotteryMedicineID;
    // 当前抽取概率
    public int dailyLotteryMedicineProbability = GlobalData.MEDICINE_LOTTERY_DAILY_PROBABILITY[0];

    private void ResetLotteryMedicineID()
    {
        int oldID = dailyLotteryMedicineID;
        // Slot 0 is the fallback when no slot qualifies in the loop below.
        dailyLotteryMedicineID = GlobalData.FUNCTION_MEDICINE_ID[0];

        // Draws 0 to 9999 and walks the cumulative weights, taking the first slot whose running
        // total exceeds the draw and whose ID differs from yesterday's.
        int ri = UnityEngine.Random.Range(0, 10000);
        int probability = 0;
        for (int i = 0; i < 3; i++)
        {
            probability += GlobalData.FUNCTION_MEDICINE_LOTTERY_PROBABILITY[i];
            // Example with weights 5000, 3000, 2000, yesterday's ID in slot 1 and draw 6000: slot
            // 0 reaches 5000 and fails, slot 1 reaches 8000 but matches the old ID, so slot 2 is
            // chosen.
            if (ri < probability
                && oldID != GlobalData.FUNCTION_MEDICINE_ID[i])
            {
                dailyLotteryMedicineID = GlobalData.FUNCTION_MEDICINE_ID[i];
                break;
            }
        }

        // The matching probability is set and the ID saved with a full write.
        InitDailyLotteryMedicineProbability();
        SaveLotteryMedicineID();
    }

    public void SaveLotteryMedicineID(bool bWrite = true)
    {
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_LOTTERY_MEDICINE_ID];
        PlayerPrefsX.SetInt(key, dailyLotteryMedicineID);

        if (bWrite)
        {
            GlobalFunc.SaveData();
        }
    }

    private void InitDailyLotteryMedicineProbability()
    {
        // If the current ID is not in FUNCTION_MEDICINE_ID, the previous probability value is
        // kept.
        for (int i = 0; i < GlobalData.FUNCTION_MEDICINE_ID.Length; i++)
        {
            int id = GlobalData.FUNCTION_MEDICINE_ID[i];
            if (id == dailyLotteryMedicineID)
            {
                dailyLotteryMedicineProbability = GlobalData.MEDICINE_LOTTERY_DAILY_PROBABILITY[i];
                break;
            }
        }
    }

    public void ReadMedicineData()
    {
        // Both arrays load only when both keys exist; otherwise the in-memory counts stay as they
        // are.
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_HAVE_NUM])
            && PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_USED_NUM]))
        {
            int[] have = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_HAVE_NUM]);
            int[] used = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_USED_NUM]);
            setMedicineNum(have, used);
        }

        // Exp medicine counts are read in every case, from their own JSON key.
        ReadExpMedicineData();
    }

    public void SaveMedicineData()
    {
        // The have and used arrays are written under separate keys, which ReadMedicineData needs
        // together.
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_HAVE_NUM], haveMedicineNum);
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_USED_NUM], usedMedicineNum);

        GlobalFunc.SaveData();
    }

    /// <summary>
    /// Maps medicine ID to count; UseExpMedicine keeps counts at 0 or above.
    /// </summary>
    Dictionary<int, int> m_expMedicineList = new Dictionary<int, int>();

    public void AddExpMedicine(int _id, int _count)
    {
        // Adding to a known ID sums the counts, which also merges duplicate IDs while loading.
        if (m_expMedicineList.ContainsKey(_id))
        {
            m_expMedicineList[_id] += _count;
        }
        else
        {
            m_expMedicineList.Add(_id, _count);
        }
    }

    public void UseExpMedicine(int _id, int _count)
    {
        if (m_expMedicineList.ContainsKey(_id))
        {
            // Using an unknown ID does nothing. Example: count 3 minus 5 stores 0.
            m_expMedicineList[_id] -= _count;

            if (m_expMedicineList[_id] < 0)
            {
                m_expMedicineList[_id] = 0;
            }
        }
    }

    public int GetExpMedicineCount(int _id)
    {
        int re = 0;
        if (m_expMedicineList.ContainsKey(_id))
        {
            re = m_expMedicineList[_id];
        }
        return re;
    }

    public void ReadExpMedicineData()
    {
        // Cleared first, so the dictionary mirrors only the stored JSON.
        m_expMedicineList.Clear();
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_EXP_COUNT];
        if (PlayerPrefsX.hasKey(key))
        {
            string json = PlayerPrefsX.GetString(key, string.Empty);

            JSONNode data = JSON.Parse(json);
            if (data != null)
            {
                JSONArray array = data.AsArray;
                if (array != null)
                {
                    for (int i = 0; i < array.Count; i++)
                    {
                        if (array[i] != null)
                        {
                            JSONNode obj = array[i].AsObject;
                            // Entries without an "id" are skipped, and an entry without "count" is
                            // added with count 0.
                            if (obj != null && obj["id"] != null)
                            {
                                int id = obj["id"].AsInt;
                                int count = 0;
                                if (obj["count"] != null)
                                {
                                    count = obj["count"].AsInt;
                                }
                                AddExpMedicine(id, count);
                            }
                        }
                    }
                }
            }
        }
    }

    public void SaveExpMedicineData()
    {
        JSONArray array = new JSONArray();
        // Writes an array of objects with "id" and "count" for every entry, including zero counts,
        // in the shape ReadExpMedicineData reads.
        foreach (KeyValuePair<int, int> pair in m_expMedicineList)
        {
            JSONClass node = new JSONClass();
            node.Add("id", new JSONData(pair.Key));
            node.Add("count", new JSONData(pair.Value));
            array.Add(node);
        }

        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_MEDICINE_EXP_COUNT];
        PlayerPrefsX.SetString(key, array.ToString());

        GlobalFunc.SaveData();
    }

    public void SetJiejiIsFree(bool b)
    {
        jieji_isfree = b;
        // Persists under key index 117 and flushes at once.
        PlayerPrefsX.SetBool(UserDataDef.UserProName[117], (bool)jieji_isfree);
        GlobalFunc.SaveData();
    }

    public void ResetStamina(bool bForce = false)
    {
        // Only raises stamina to the cap unless bForce is set, in which case a value above the cap
        // is also brought down to it. The key is written, but GlobalFunc.SaveData is not called.
        if (bForce || stamina < staminaLimit)
        {
            stamina = staminaLimit;
        }

        PlayerPrefsX.SetInt(UserDataDef.UserProName[118], stamina);
    }

    public bool CanAddStamina(int value)
    {
        bool flag = true;
        // Example with cap 100 and stamina 95: value 5 passes because 100 is not greater than 100,
        // and value 6 fails.
        if ((mSta + value) > staminaLimit)//值大于最大精力
        {
            flag = false;
        }
        return flag;
    }

    public bool CanAddStaminaByMail(int value)
    {
        // The value is ignored: any stamina below the cap passes, so a mail reward can push
        // stamina past it.
        return mSta < staminaLimit;
    }

    public bool CanSubStamina(int value)
    {
        bool flag = true;
        // Reaching exactly 0 is allowed; going below it is not.
        if ((mSta - value) < 0)//值小于0
        {
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// Static, so all instances share it. It is reset by the daily refresh through
    /// ResetDailyDownloadUserDataCount.
    /// </summary>
    static ObscuredInt s_dailyDownloadUserDataCount = 0;
    public static int dailyDownloadUserDataCount
    {
        get { return s_dailyDownloadUserDataCount; }
    }

    public static void ReadDailyDownloadUserDataCount()
    {
        // Set back to 0 first, so a missing key reads as no downloads today.
        s_dailyDownloadUserDataCount = 0;

        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DAILY_DOWNLOAD_USER_DATA_COUNT];
        if (PlayerPrefsX.hasKey(key))
        {
            s_dailyDownloadUserDataCount = PlayerPrefsX.GetInt(key);
        }
    }

    public static void SaveDailyDownloadUserDataCount()
    {
        string key = UserDataDef.UserProName[(int)GlobalDef.UserPro.PRO_DAILY_DOWNLOAD_USER_DATA_COUNT];

        PlayerPrefsX.SetInt(key, s_dailyDownloadUserDataCount);
        // Flushes with PlayerPrefsX.Save directly instead of GlobalFunc.SaveData.
        PlayerPrefsX.Save();
    }

    public static void AddDailyDownloadUserDataCount()
    {
        // Each increment is written to storage at once.
        s_dailyDownloadUserDataCount++;
        SaveDailyDownloadUserDataCount();
    }

    public static void ResetDailyDownloadUserDataCount()
    {
        s_dailyDownloadUserDataCount = 0;
        SaveDailyDownloadUserDataCount();
    }
}
