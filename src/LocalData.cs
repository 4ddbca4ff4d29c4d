/*
 * Saves and restores the player's game state as key-value entries in PlayerPrefsX, where every key
 * is the UserDataDef.UserProName entry for a UserPro value. LocalData is a lazily created
 * singleton. SaveData writes the base fields through SaveBaseData, then the main hero, the
 * generals, the bags and many manager singletons. saveDataByType saves only the slice tied to one
 * UserPro and falls back to a full SaveData for values it does not list. readData does the
 * reverse: on a first launch it seeds defaults with setInitData and saves them at once; otherwise
 * it reads each stored key back into UserData, HeroManager, BagManager and the managers, then
 * refreshes the derived hero properties.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UserPro = GlobalDef.UserPro;

/// <summary>
/// Has no instance fields of its own. All data lives in UserData and the other singletons, so an
/// instance only groups the save and load routines.
/// </summary>
public class LocalData
{
    /// <summary>
    /// Shared instance, created on the first instance() call and never reset anywhere in this
    /// class.
    /// </summary>
    private static LocalData userData = null;

    public static LocalData instance()
    {
        if (userData == null)
        {
            userData = new LocalData();
        }
        return userData;
    }
    /// <summary>
    /// 存储基本数据
    /// </summary>
    public void SaveBaseData()
    {
        // Stores the channel's current versionName alongside the save data.
        PlayerPrefsX.SetString("version", ChannelMgr.GetInstance().versionName);
        UserData userdata = MonoInstancePool.getInstance<UserData>(true);
        // Each value is cast to int before storing; readData later assigns the stored int straight
        // back to the same UserData field.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_GOLD], (int)userdata.gold);                                  //金币
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_DIAMOND], (int)userdata.diamond);                            //钻石
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_LEVEL], (int)userdata.level);                                //等级
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_EXP], (int)userdata.exp);                                    //经验
		PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_VIPLEVEL], (int)userdata.vipLevel);					//Vip等级
		PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_VIPEXP], (int)userdata.vipExp);							//Vip经验
		// The guid is stored as decimal text, and readData parses it back with Convert.ToInt64,
		// which throws FormatException on text that is not a number.
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_GUID], userdata.guid.ToString());							//Guid
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_TOKEN], userdata.token);									//Token
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_USERNAME], userdata.userName);

        // UserData writes its own lottery keys.
        userdata.SaveLotteryData();
        
        // Train skill levels go in as an int array under one key; readData reads them back with
        // GetIntArrayObs.
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_TRAINSKILL_LEVEL], userdata.TrainSkillLevel);

        // Both volumes are stored as floats, unlike the int and bool fields around them.
        PlayerPrefsX.SetFloat(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SOUND], (float)userdata.soundVolome);
        PlayerPrefsX.SetFloat(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_BACKGORUNDSOUND], (float)userdata.backGroundVolome);


        //非关键数据可以性能换存储
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_CAN_BUY_GOLDEQUIP_1], userdata.buyGoldEquip_1);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_CAN_BUY_GOLDEQUIP_2], userdata.buyGoldEquip_2);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_TRY_GOLDEQUIP_1], userdata.tryGoldEquip_1);

        // The function flags are plain ints and are read back only when their key exists.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_FUNCTION_CLOSE], userdata.functionClose);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_FUNCTION_USE], userdata.functionUse);

        PlayerPrefsX.SetBool(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SOUNDSWITCH], userdata.soundSwitch);
        PlayerPrefsX.SetBool(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_BACKGROUNDSOUNDSWITCH], userdata.backgroundSoundSwitch);
        PlayerPrefsX.SetBool(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SCREENSWITCH], userdata.screenQualitylSwitch);

        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_STATISTICS_VERSION], userdata.statisticVersion);
       
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_PVP_MONEY], (int)userdata.pvp_money);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_JIEJI_MONEY], (int)userdata.jieji_money);
        // Stored as a bool; readData restores it only if the key is present.
        PlayerPrefsX.SetBool(UserDataDef.UserProName[(int)UserPro.PRO_JIEJI_FREE_MONEY], (bool)userdata.jieji_isfree);

        // If this key is absent when loading, readData calls ResetStamina instead of leaving the
        // stamina value alone.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_STAMINA], (int)userdata.stamina);


        // UserData saves its clear-level data through its own method, so that key layout is not
        // fixed here.
        userdata.SaveClearLevel();

        // PVP rank data is saved only when a PVPRankData instance currently exists; otherwise this
        // step is skipped silently.
        if (PVPRankData._instance)
        {
            PVPRankData._instance.SaveData(true);
        }
        userdata.SaveDailyDiamondDrop(false);

        userdata.SaveLotteryMedicineID(false);
        userdata.SaveMedicineData();
    }

    /// <summary>
    /// 存储登录账号信息
    /// </summary>
    public void saveEmailAndPassword()
    {
        // Writes the account email and password, then the guid, token and guide-finished flag, and
        // calls PlayerPrefsX.Save right away. SaveBaseData, by contrast, leaves the final Save to
        // its callers.
        Debug.Log("save email:" + UserData.instance.email);
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_USERACCOUNT], UserData.instance.email);
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_PASSWORD], UserData.instance.passWord);
        
        Debug.Log("save guid:" + UserData.instance.guid);
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_GUID], UserData.instance.guid.ToString());
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_TOKEN], UserData.instance.token);
        // Every account save marks the new-player guide as finished by writing 1, whatever the
        // flag held before.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_NEW_GUIDE_FLAG], 1);	//设置新手指引结束标志
        PlayerPrefsX.Save();
    }
    /// <summary>
    /// Same as saveEmailAndPassword but without the email and password. Use it when only the guid
    /// and token change.
    /// </summary>
    public void saveGuidAndToken()
    {
        Debug.Log("save guid:" + UserData.instance.guid);
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_GUID], UserData.instance.guid.ToString());
        PlayerPrefsX.SetString(UserDataDef.UserProName[(int)UserPro.PRO_TOKEN], UserData.instance.token);
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_NEW_GUIDE_FLAG], 1);	//设置新手指引结束标志
        PlayerPrefsX.Save();
    }

    /// <summary>
    /// Checks the email and password held in memory on UserData, not the stored keys. It returns
    /// true only when both are non-empty. For example, an email with an empty password gives false.
    /// </summary>
    public bool existLocalAccount()
    {
        bool ret = (string.IsNullOrEmpty(UserData.instance.email) || string.IsNullOrEmpty(UserData.instance.passWord));
        return !ret;
    }
    /// <summary>
    /// Saves only the train skill array, under the same key that SaveBaseData and SaveData use.
    /// </summary>
    public void saveTrainSkill()
    {
        //训练数据
        UserData userdata = MonoInstancePool.getInstance<UserData>(true);
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_TRAINSKILL_LEVEL], userdata.TrainSkillLevel);
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    public void SaveData()
    {
        // The UserData instance fetched here is used further down for the lottery and daily
        // timestamp saves.
        UserData userdata = MonoInstancePool.getInstance<UserData>(true);
        // Base fields are written first; everything after this adds hero, bag and manager data on
        // top.
        SaveBaseData();                             //保存基本数据

        HeroData hero = HeroManager.instance.getMainHero();
        LocalHeroData localHeroData = hero.localHeroData();
        // The main hero is split into two arrays, the hero data and the extra equipment data.
        // readData passes them back together to parseArrData(arr, arrEquip), so both must be
        // written as a pair.
        int[] arr = localHeroData.serializeArrData();
        int[] arrEquips = localHeroData.serializeArrData2();
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MAINHERO], arr);
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG_ADDITIONAL], arrEquips);
        // The index of the general currently used in fights is stored as a plain int.
        int curGeneralIdx = HeroManager.instance.curGeneralIdx;
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_CURFIGHT_USEGENERAL], curGeneralIdx);

        int iHasNew = HeroManager.instance.bHasNewGeneral ? 1 : 0;
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_HAS_NEW_GENERAL], iHasNew);

        // Each general gets its own key, made of the PRO_GENERAL name followed by its index. For
        // example, three generals are written under name+"0", name+"1" and name+"2". readData
        // walks these keys from 0 until the first missing one.
        int cnt = HeroManager.instance.getGeneralCount();
        for (int i = 0; i < cnt; i++)
        {
            HeroData data = HeroManager.instance.getGeneralHeroByIdx(i);
            LocalGeneralData localData = data.localGeneralData();
            int[] arrGeneral = localData.serializeArrData();
            PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + i, arrGeneral);
        }

        FortressTaskManager.instance.SaveData();
        MonoInstancePool.getInstance<GuideLocalData>(true).saveData();

        // The bags are looked up by enBagType. The equipment bag has its own getter because it
        // serializes a second array of extended slots.
        BagStruct medicineBag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)enBagType.MEDICINE_BAG);		//药水背包
        BagStruct normalBag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)enBagType.NORMAL_BAG);			//普通背包
        EquipmentBag equipmentBag = MonoInstancePool.getInstance<BagManager>(true).getEquipmentBag();							//装备背包
        BagStruct materialBag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)enBagType.MATERIAL_BAG);		//材料背包

        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MEDICINE_BAG], medicineBag.serializeArrData());
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_NORMAL_BAG], normalBag.serializeArrData());
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG], equipmentBag.serializeArrData());
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MATERIAL_BAG], materialBag.serializeArrData());
        // The extended equipment slots come from the equipment bag's second array. readData hands
        // them back to equipmentBag.parseArrData as arrSlot.
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EXTEND_EQUIP_SLOTS], equipmentBag.serializeArrData2());

        userdata.SaveLotteryData();

        EndLessManager.instance.saveData();
        HeroSkillDataSource.instance.SaveData();
        
        // Writes the saved-at-least-once marker. HasData checks only that this key exists, so
        // after the first SaveData, readData takes the full load path.
        PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_HASDATA], 1);

        //save head
        HeadSetting.instance.SaveData(false);
        DataStatistics.instance.SaveLocalData();
        AchievementDataManager.instance.saveData();
        DungeonDataManager.instance.saveData();
        userdata.SaveLocalDailyTimeStamp();
        EquipmentSetManager.instance.SaveData();
        DailyTaskDataManager.instance.saveData();
        PVPShopManager.instance.SaveData();

        if (PVPRankData._instance)
        {
            PVPRankData._instance.SaveData(true);
        }

        // 保存无尽模式时间式相关
        EndLessManager.instance.saveData();
        CornucopiaGiftBagModel.instance.SaveData();
        Daily6GiftBagModel.instance.SaveData();
        FirstChargeGiftManager.instance.SaveData();
        GiftBagDataManager.instance.SaveLevelGift();
         ActivityDataManager.getInstance().SaveData();

        PlunderDataManager.instance.SaveData();
        AdsManager.instance.SaveData();
        TreasureManager.instance.SaveData();
        StrengthenDataManager.instance.SaveData();

        DiamondCardManager.instance.SaveData();

        // GlobalFunc.SaveData is called last, after every key above has been set.
        GlobalFunc.SaveData();
    }
    //保存不同数据
    public void saveDataByType(UserPro proType)
    {
        //保存
        switch (proType)
        {
            // All of these base values lead to a full SaveBaseData, since that method writes them
            // together.
            case UserPro.PRO_HASDATA:                   //是否存储过标记，不需保存
            case UserPro.PRO_GOLD:                      //用户金币
            case UserPro.PRO_DIAMOND:                   //用户钻石
            case UserPro.PRO_LEVEL:                     //等级
            case UserPro.PRO_EXP:                       //经验
			case UserPro.PRO_VIPLEVEL:		//Vip等级
			case UserPro.PRO_VIPEXP:		//Vip经验
			case UserPro.PRO_GUID:			//Guid
			case UserPro.PRO_TOKEN:			//Token
			case UserPro.PRO_USERNAME:		//名字
			case UserPro.PRO_PASSWORD:		//密码
				{
					SaveBaseData();
					break;
				}
			// Saves only the train skill array instead of the whole base block.
			case UserPro.PRO_TRAINSKILL_LEVEL:
				{
					saveTrainSkill();
					break;
				}
            // HeroManager does the hero saves itself here, while SaveData serializes the heroes
            // directly.
            case UserPro.PRO_MAINHERO:
                {
                    MonoInstancePool.getInstance<HeroManager>(true).saveMainHero();
                    break;
                }
            case UserPro.PRO_GENERAL:
                {
                    MonoInstancePool.getInstance<HeroManager>(true).saveGeneralHero();
                    break;
                }
            // Each bag case saves only its own bag type through BagManager.saveByType.
            case UserPro.PRO_MEDICINE_BAG:
                {
                    MonoInstancePool.getInstance<BagManager>(true).saveByType((int)enBagType.MEDICINE_BAG);
                    break;
                }
            case UserPro.PRO_NORMAL_BAG:
                {
                    MonoInstancePool.getInstance<BagManager>(true).saveByType((int)enBagType.NORMAL_BAG);
                    break;
                }
            case UserPro.PRO_EQUIPMENT_BAG:
                {
                    MonoInstancePool.getInstance<BagManager>(true).saveByType((int)enBagType.EQUIPMENT_BAG);
                    break;
                }
            case UserPro.PRO_MATERIAL_BAG:
                {
                    MonoInstancePool.getInstance<BagManager>(true).saveByType((int)enBagType.MATERIAL_BAG);
                    break;
                }
        // All lottery-related keys are written together by UserData.SaveLotteryData.
        case UserPro.PRO_NORMALCARD_TIME:   //普通卡片抽卡时间
        case UserPro.PRO_SPECIALCARD_TIME:  //特殊卡片抽卡时间
        case UserPro.PRO_ONEFREE_USED_COUNT:                 //单抽可使用次数
		case UserPro.PRO_ONEFREE_TIMESTAMP:		//单抽免费时间戳
		case UserPro.PRO_ONEFREE_TIME:			//单抽免费次数
        	case UserPro.PRO_LOTTERY_DAILY_COUNT:	//每天已经抽卡次数
				{
					UserData.instance.SaveLotteryData();
					break;
				}
		// Writes only the fight general index, using the same key as SaveData.
		case UserPro.PRO_CURFIGHT_USEGENERAL:
			{
				int curGeneralIdx = HeroManager.instance.curGeneralIdx;
				PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_CURFIGHT_USEGENERAL], curGeneralIdx);
				break;
			}
		case UserPro.PRO_HAS_NEW_GENERAL:
			{
				// The bool is stored as 1 or 0; readData treats only 1 as true.
				int iHasNew = HeroManager.instance.bHasNewGeneral ? 1 : 0;
				PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_HAS_NEW_GENERAL], iHasNew);
				break;
			}
        
		case UserPro.PRO_TASK_DATAS:
			{
		        // Daily task data is saved through the manager that UserData holds.
		        MonoInstancePool.getInstance<UserData>(true).m_dailyTaskMng.saveData();
				break;	
			}
			
        case UserPro.PRO_EXPEDITIONTASK:
            {
                FortressTaskManager.instance.SaveData();
                break;
            }
            // 无尽模式数据存储
            case UserPro.PRO_ENDLESS_HIGHSCORE:
            // All endless-mode values are saved together by EndLessManager.saveData.
            case UserPro.PRO_ENDLESS_MONSTERKILLS:
            case UserPro.PRO_ENDLESS_BOSSKILLS:
            case UserPro.PRO_ENDLESS_COSTTIME:
            case UserPro.PRO_ENDLESS_COUNT:
                {
                    EndLessManager.instance.saveData();
                    break;
                }            	
			//保存武将技能数据
			case UserPro.PRO_ALL_SKILL_DATA:
			// Both hero skill keys are saved together by HeroSkillDataSource.
			case UserPro.PRO_CUR_USE_SKILL_DATA:
				{
					HeroSkillDataSource.instance.SaveData();
					break;
				}
            case UserPro.PRO_FIRST_PAY:
                {
                    // isFirstPay is stored as an int, while the next case stores its flag as a
                    // bool.
                    PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)UserPro.PRO_FIRST_PAY], ShopManager.instance.isFirstPay);
                    break;
                }
            case UserPro.PRO_SHOP_FIRST_CHARGE_FOR_DIAMOND_DOUBLE_AWARD:
                {
                    PlayerPrefsX.SetBool(UserDataDef.UserProName[(int)UserPro.PRO_SHOP_FIRST_CHARGE_FOR_DIAMOND_DOUBLE_AWARD], ShopManager.instance.IsFirstChargeForDiamondDoubleAward);
                    break;

                }
                case UserPro.PRO_SHOP_FIRST_CHARGE:
                {
                        // First-charge gift state is written by its manager rather than by a key
                        // here.
                        FirstChargeGiftManager.instance.SaveData();
                        break;
                }
            // Any UserPro not listed above, such as PRO_STAMINA, triggers a full SaveData. On that
            // path GlobalFunc.SaveData therefore runs twice, once inside SaveData and once below.
            default:   //保存不同的内容
                {
                    SaveData();
                    break;
                }
        }

		// Runs after every branch, including the narrow single-key ones.
		GlobalFunc.SaveData();
    }
    /// <summary>
    /// 判断是否存储过数据
    /// </summary>
    public bool HasData()
    {
        // Tests only that the marker key exists, not what value it holds.
        return hasKey(UserDataDef.UserProName[(int)UserPro.PRO_HASDATA]);
    }
    /// <summary>
    /// 从本地读取数据
    /// </summary>
    public void readData(bool isFore = false)
    {
        // Stays false for the whole load and is set to true only when a path finishes.
        GlobalData.bLoadRecordSuccess = false;

        UserData userdata = MonoInstancePool.getInstance<UserData>(true);
        // Takes the first-launch path when no marker key exists. Passing isFore = true skips this
        // path and reads whatever keys are present, even without the marker.
        if (!HasData() && !isFore)              //没有数据，设置默认值
        {
            // Fills in defaults from the managers before anything is saved.
            setInitData();

            // On IsCM channels, when the previous or current scene is "Menu", both volumes follow
            // AndroidScript.MusicEnabled: 0 when it is off, 1.0 when it is on.
            if (ChannelMgr.GetInstance().IsCM())
            {
                if (string.Compare(userdata.previousSceneName, "Menu") == 0 ||
                    string.Compare(Application.loadedLevelName, "Menu") == 0)
                {
                    if (!AndroidScript.instance.MusicEnabled())
                    {
                        userdata.setMusicVolume(0);
                        userdata.setBackGroundMusicVolume(0);
                    }
                    else
                    {
                        userdata.setMusicVolume(1.0f);
                        userdata.setBackGroundMusicVolume(1.0f);
                    }
                }
            }

			// The flag is set before SaveData. SaveData writes PRO_HASDATA, so the next readData
			// loads instead of re-initializing.
			GlobalData.bLoadRecordSuccess = true;
            SaveData();                         //第一次纠正数据并保存
            return;
        }
        // From here on, each field is overwritten only when its key exists; otherwise the value
        // already in UserData is kept.
        DataStatistics.instance.ReadLocalData();
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_GOLD]))     //用户金币
        {
            userdata.gold = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_GOLD]);
        }
       
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_DIAMOND]))   //用户钻石
        {
            userdata.diamond = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_DIAMOND]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_PVP_MONEY]))
        {
            userdata.pvp_money = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_PVP_MONEY]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_JIEJI_MONEY]))
        {
            userdata.jieji_money = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_JIEJI_MONEY]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_STAMINA]))
        {
            userdata.stamina = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_STAMINA]);
        }
        else
        {
            // With no stored stamina, it is reset through UserData rather than left unset.
            userdata.ResetStamina(false);
        }

        userdata.ReadClearLevel();

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_JIEJI_FREE_MONEY]))
        {
            userdata.jieji_isfree = PlayerPrefsX.GetBool(UserDataDef.UserProName[(int)UserPro.PRO_JIEJI_FREE_MONEY]);
        }

        // Daily diamond drop is initialized here rather than read through a key in this method.
        userdata.InitDailyDiamondDrop();

        if (PVPRankData._instance)
        {
            PVPRankData._instance.ReadData();
        }

        //读取Vip等级
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_VIPLEVEL]))
        {
            userdata.vipLevel = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_VIPLEVEL]);
        }

        //读取Vip经验
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_VIPEXP]))
        {
            userdata.vipExp = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_VIPEXP]);
        }

        //读取Token
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_TOKEN]))
        {
            // The token is read only when its key exists, so an older value in memory survives a
            // save that lacks the key.
            userdata.token = PlayerPrefsX.GetString(UserDataDef.UserProName[(int)UserPro.PRO_TOKEN],string.Empty);
        }

        //Guid
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_GUID]))
        {
            // Parses the decimal text written by SaveBaseData or saveGuidAndToken.
            userdata.guid = Convert.ToInt64(PlayerPrefsX.GetString(UserDataDef.UserProName[(int)UserPro.PRO_GUID], string.Empty));
        }


        //名字
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_USERNAME]))
        {
            userdata.userName = PlayerPrefsX.GetString(UserDataDef.UserProName[(int)UserPro.PRO_USERNAME], string.Empty);
        }

        //非关键数据可以性能换存储
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_CAN_BUY_GOLDEQUIP_1]))
        {
            userdata.buyGoldEquip_1 = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_CAN_BUY_GOLDEQUIP_1]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_CAN_BUY_GOLDEQUIP_2]))
        {
            userdata.buyGoldEquip_2 = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_CAN_BUY_GOLDEQUIP_2]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_TRY_GOLDEQUIP_1]))
        {
            userdata.tryGoldEquip_1 = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_TRY_GOLDEQUIP_1]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_FUNCTION_CLOSE]))
        {
            userdata.functionClose = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_FUNCTION_CLOSE]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_FUNCTION_USE]))
        {
            userdata.functionUse = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_FUNCTION_USE]);
        }

        // The email is read before the key check so it can be logged. It is assigned to UserData
        // only when the key exists.
        string email = PlayerPrefsX.GetString(UserDataDef.UserProName[(int)UserPro.PRO_USERACCOUNT], string.Empty);
        Debug.Log("read email:" + email + " guid:" + userdata.guid);
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_USERACCOUNT]))
        {
            userdata.email = email;
        }
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_PASSWORD]))
        {
            userdata.passWord = PlayerPrefsX.GetString(UserDataDef.UserProName[(int)UserPro.PRO_PASSWORD], string.Empty);
        }

        // UserData restores its own lottery and medicine data.
        userdata.ReadLotteryData();

        //药水抽卡相关
        userdata.ReadMedicineData();

        // Skill data and lieutenant cards are loaded before the heroes are rebuilt below.
        HeroSkillDataSource.instance.LoadData();

        LieutCardManager.instance.LoadData();

        //读取主角
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_MAINHERO]))
        {
            // Restores the main hero from its two arrays. The equipment array stays null when its
            // key is absent, and parseArrData receives that null.
            int[] arr = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MAINHERO]);
            LocalHeroData heroLoaclData = new LocalHeroData();
            int[] arrEquip = null;
            if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG_ADDITIONAL]))
            {
                arrEquip = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG_ADDITIONAL]);
            }
            heroLoaclData.parseArrData(arr, arrEquip);

            HeroData hero = HeroManager.instance.getMainHero();

            // If HeroManager has no main hero yet, one is created from the stored template ID and
            // registered before the local data is applied.
            if (hero == null)
            {
                hero = new HeroData();
                hero.bIsGeneral = false;
                hero.parseData(heroLoaclData.templateID);
                HeroManager.instance.setMainHero(hero);
            }

            // Applies the stored values to either the existing hero or the new one.
            hero.parseHeroLocalData(heroLoaclData);
        }

		//读取新武将有未弹出标记
		if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_HAS_NEW_GENERAL]))
		{
			// Only a stored value of exactly 1 sets the flag; any other value clears it.
			int iHasNew = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_HAS_NEW_GENERAL]);
			HeroManager.instance.bHasNewGeneral = iHasNew == 1;
		}

		//读取出战武将索引
		int curGeneralIdx = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_CURFIGHT_USEGENERAL]);
		// The stored fight general index is applied before the generals are rebuilt below.
		MonoInstancePool.getInstance<HeroManager>(true).curGeneralIdx = curGeneralIdx;

        //读取武将
        int index = 0;
        // Counts only the generals newly added by the loop, so they are inserted at positions 0,
        // 1, 2 and so on, whatever their key indices are.
        int realIdx = 0;
        // HeroManager is cleared only when a general0 key exists. A save without generals keeps
        // the current hero list.
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + index))
        {
            MonoInstancePool.getInstance<HeroManager>(true).clear();
        }
        // Post-increment: the loop tests name+index, then index moves up by one, so the body reads
        // index - 1. For example, the first pass tests name+"0", sets index to 1 and reads
        // name+"0". The loop stops at the first missing key.
        while (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + (index++)))
        {
            int[] arrGeneral = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + (index - 1));
            LocalGeneralData generalData = new LocalGeneralData();
            generalData.parseArrData(arrGeneral);
            // If a hero with this guid is already known, the two are merged instead of adding a
            // duplicate.
            HeroData heroData = HeroManager.instance.getHeroByGuid(generalData.guid);
            if (heroData != null)
            {
                //以 大的等级与经验 为准
				if (generalData.level > heroData.level ||
					(generalData.level == heroData.level && generalData.exp > heroData.exp))
				{
                    // The stored data wins only if its level is higher, or the level is equal and
                    // its exp is greater. For example, stored level 5 with exp 100 replaces
                    // in-memory level 5 with exp 80, but stored level 4 does not.
                    heroData.parseGeneralLocalData(generalData);

                    //武器比较特殊，如果解锁了武器，就自动随着升级而换装。
                    EquipmentItem item = new EquipmentItem(new LocalEquipData(heroData.equipmentId, 0, 0, 0));
                    // After parsing, the weapon matching heroData.equipmentId is equipped again,
                    // built from a LocalEquipData whose other three fields are 0.
                    heroData.equipmentList.SwitchItem(item, true);
				}
            }
            else
            {
                // A guid not yet known becomes a new attendant-type hero. It is built from its
                // template first, then from the stored values.
                HeroData hero = new HeroData();
                hero.cha_type = enCharacterType.CHAR_TYPE_ATTENDANT;
                hero.parseData(generalData.templateID);
                hero.parseGeneralLocalData(generalData);

                //武器比较特殊，如果解锁了武器，就自动随着升级而换装。
                EquipmentItem item = new EquipmentItem(new LocalEquipData(hero.equipmentId, 0, 0, 0));
                hero.equipmentList.SwitchItem(item, true);
                // Inserted at realIdx, the count of generals added so far in this loop.
                HeroManager.instance.addHero(realIdx, hero);
                realIdx++;
            }
        }

        // Fortress task data is restored by its manager.
        FortressTaskManager.instance.ReadData();

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_GIFTBAGTIME]))
        {
            // The shop values below are each read only when their key exists.
            ShopManager.instance.GiftBagLeft = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_GIFTBAGTIME]);
        }

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_FIRST_PAY]))
        {
            ShopManager.instance.isFirstPay = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)UserPro.PRO_FIRST_PAY]);
        }

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_SHOP_FIRST_CHARGE_FOR_DIAMOND_DOUBLE_AWARD]))
        {
            ShopManager.instance.IsFirstChargeForDiamondDoubleAward = PlayerPrefsX.GetBool(UserDataDef.UserProName[(int)UserPro.PRO_SHOP_FIRST_CHARGE_FOR_DIAMOND_DOUBLE_AWARD]);

        }

        FirstChargeGiftManager.instance.ReadData();

        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_TRAINSKILL_LEVEL]))
        {
            // Read with GetIntArrayObs, which returns a different array type from the plain
            // GetIntArray used for the bags.
            userdata.TrainSkillLevel = PlayerPrefsX.GetIntArrayObs(UserDataDef.UserProName[(int)UserPro.PRO_TRAINSKILL_LEVEL]);
        }




        //读取背包
        BagStruct medicineBag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)enBagType.MEDICINE_BAG);		//药水背包
        // The same bag objects that SaveData serializes are filled back in place.
        BagStruct normalBag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)enBagType.NORMAL_BAG);			//普通背包
        EquipmentBag equipmentBag = MonoInstancePool.getInstance<BagManager>(true).getEquipmentBag();							//装备背包
        BagStruct materialBag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)enBagType.MATERIAL_BAG);		//材料背包

        // Each bag is parsed only when its key exists; otherwise it keeps its current contents.
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_MEDICINE_BAG]))
        {
            int[] arrMedicine = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MEDICINE_BAG]);
            medicineBag.parseArrData(arrMedicine, (int)enBagType.MEDICINE_BAG);
        }
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_NORMAL_BAG]))
        {
            int[] arrNormal = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_NORMAL_BAG]);
            normalBag.parseArrData(arrNormal, (int)enBagType.NORMAL_BAG);
        }
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG]))
        {
            int[] arrEquipment = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG]);
            // arrSlot stays null when no extended-slot key was stored, and parseArrData receives
            // that null.
            int[] arrSlot = null;;
            if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_EXTEND_EQUIP_SLOTS]))
            {
                arrSlot = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EXTEND_EQUIP_SLOTS]);
            }
            
            equipmentBag.parseArrData(arrEquipment, (int)enBagType.EQUIPMENT_BAG,arrSlot);
        }
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_MATERIAL_BAG]))
        {
            int[] arrMaterial = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MATERIAL_BAG]);
            materialBag.parseArrData(arrMaterial, (int)enBagType.MATERIAL_BAG);
        }

        // These managers are initialized before their readData calls further down, so the reads
        // apply on top of the defaults.
        EquipmentSetManager.instance.InitData();
        EquipmentExtractionManager.instance.InitData();
        DailyTaskDataManager.instance.InitData();
        PVPShopManager.instance.InitData();


        // 读取每日时戳信息
        UserData.instance.LoadDailyTimeStamp();
        // Daily tasks, achievements, dungeons, the shop and fashion each restore their own keys
        // after the daily timestamp is loaded.
        DailyTaskDataManager.instance.readData();
        UserData.instance.m_achieveMng.readData();
        UserData.instance.m_dungeonMng.readData();
        ShopManager.instance.readData();
        FashionManager.instance.readData();

        PVPShopManager.instance.readData();
        //设备核心相关
        EquipmentSetManager.instance.readData();

        //competitive 
        ArcadeManager.instance.LoadLocalData();

        // Endless-mode data is read by its manager.
        EndLessManager.instance.readData();


        //读取畅玩账户
        CornucopiaGiftBagModel.instance.ReadData();

        //6元日常礼包
        Daily6GiftBagModel.instance.ReadData();
        //audio
        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SOUND]))
        {
            // If a sound key is stored, UserData sets the volumes through setDefaultVolume;
            // otherwise both volumes go to full.
            userdata.setDefaultVolume();
		}
		else
		{
			userdata.setMusicVolume(1.0f);
			userdata.setBackGroundMusicVolume(1.0f);
		}

        // All three switches default to on and are then overwritten by any stored values.
        userdata.soundSwitch = true;
        userdata.backgroundSoundSwitch = true;
        userdata.screenQualitylSwitch = true;

        if(hasKey(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SOUNDSWITCH]))
        {
            userdata.soundSwitch = PlayerPrefsX.GetBool(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SOUNDSWITCH]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_BACKGROUNDSOUNDSWITCH]))
        {
            userdata.backgroundSoundSwitch = PlayerPrefsX.GetBool(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_BACKGROUNDSOUNDSWITCH]);
        }

        if (hasKey(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SCREENSWITCH]))
        {
            userdata.screenQualitylSwitch = PlayerPrefsX.GetBool(UserDataDef.UserProName[(int)UserPro.PRO_USET_SETTING_SCREENSWITCH]);
        }

		// The IsCM menu-scene volume rule runs after the stored volumes, so on that channel it
		// decides the final volume.
		if (ChannelMgr.GetInstance().IsCM())
		{
			if (string.Compare(userdata.previousSceneName, "Menu") == 0 ||
				string.Compare(Application.loadedLevelName, "Menu") == 0)
			{
				if (!AndroidScript.instance.MusicEnabled())
				{
					userdata.setMusicVolume(0);
					userdata.setBackGroundMusicVolume(0);
				}
				else
				{
					userdata.setMusicVolume(1.0f);
					userdata.setBackGroundMusicVolume(1.0f);
				}
			}
		}

        //guide
        MonoInstancePool.getInstance<GuideLocalData>(true).readData();

        //head tookkit 
        AchievementDataManager.instance.LoadAllData();

        // Statistics, head settings, level gifts, activity, plunder, ads, treasure, strengthen and
        // diamond card data each load through their managers.
        UDStatistics.instance.LoadData();

        HeadSetting.instance.ReadData();

        GiftBagDataManager.instance.ReadLevelGift();
      

        ActivityDataManager.getInstance().ReadData();

        PlunderDataManager.instance.ReadData();
        AdsManager.instance.ReadData();

        TreasureManager.instance.ReadData();
        StrengthenDataManager.instance.ReadData();
        DiamondCardManager.instance.ReadData();

        // The flag is set before the VIP update and the property refresh that follow.
        GlobalData.bLoadRecordSuccess = true;
		// Called with 0 after everything has loaded, followed by the VIP recheck on the next line.
		userdata.addVipExp(0);
		TreasureManager.instance.ReCheckVip();// Restart的时候必须判断一次VIP等级权限

        // Hero properties are refreshed last, after the generals, the main hero, the skills and
        // the equipment are all in place.
        HeroManager.RefreshAllGeneralProperty();
        HeroManager.RefreshMainHeroProperty();
        // Stores any changes made while loading by calling PlayerPrefsX.Save.
        PlayerPrefsX.Save();
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void setInitData()
    {
        //初始化技能图标数据
        HeroSkillDataSource.instance.LoadInitData();

        //初始化玩家数据
        UserData.instance.initData();

        //初始化武将数据
        HeroManager.instance.initData();

        //初始化背包数据
        BagManager.instance.initData();

        //通关实时数据初始化
        DataStatistics.instance.InitData();

        //装备核心数据初始化
        EquipmentSetManager.instance.InitData();
        // Equipment extraction defaults are set together with the equipment set defaults.
        EquipmentExtractionManager.instance.InitData();

        //初始化每日任務數據
        DailyTaskDataManager.instance.InitData();

        // PVP shop defaults are set here, just as readData does before reading the PVP shop.
        PVPShopManager.instance.InitData();

        //初始化 每日数据
        UserData.instance.LoadDailyTimeStamp();

        //商城
        ShopManager.instance.readData();

        //limit 
        GiftBagDataManager.instance.ReadLevelGift();

        //competitive 
        ArcadeManager.instance.LoadLocalData();

        // Head settings take their defaults here, while readData calls HeadSetting.ReadData
        // instead.
        HeadSetting.instance.InitData();

		// When GlobalData.bBanshu is set, every dungeon is unlocked, guides are switched off and a
		// general hero is added to the fresh state.
		if (GlobalData.bBanshu)
		{
			DungeonDataManager.instance.UnlockAllDungeon();
			DungeonDataManager.instance.UnlockAllDungeon();
			MonoInstancePool.getInstance<GuideLocalData>(true).closeGuide = true;
            MonoInstancePool.getInstance<GuideLocalData>(true).closeAllGuide();
            // Adds a general so this first-launch state starts with one; readData then saves it
            // through SaveData.
            HeroManager.instance.addGeneralHero();
		}
    }
    /// <summary>
    /// 判断是否存在键
    /// </summary>
    public bool hasKey(string key)
    {
        // Thin wrapper over PlayerPrefsX.hasKey, used for most of the key checks above.
        return PlayerPrefsX.hasKey(key);
    }
    //输出存储数据
    public void outPut()
    {
        // Dumps stored values to the log for debugging, between two separator lines.
        Debug.Log("-----------------------------------------");
        // Starts at PRO_GOLD and steps through consecutive UserPro slots with index++. Each slot
        // must therefore hold the type read at that step: six ints, then four strings, then one
        // int array.
        int index = (int)UserPro.PRO_GOLD;

        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetString(UserDataDef.UserProName[index++], string.Empty));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetString(UserDataDef.UserProName[index++], string.Empty));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetString(UserDataDef.UserProName[index++], string.Empty));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetString(UserDataDef.UserProName[index++], string.Empty));
        Debug.Log(UserDataDef.UserProName[index] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[index++])));
        int i = 0;
        // Logs each general key from index 0 until the first missing one, the same scan that
        // readData uses.
        while (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + i))
        {
            Debug.Log(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_GENERAL] + i)));
            ++i;
        }
        // Skips one UserPro slot before the next group of arrays, ints and a string.
        ++index;
        Debug.Log(UserDataDef.UserProName[index] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[index++])));
        Debug.Log(UserDataDef.UserProName[index] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[index++])));
        Debug.Log(UserDataDef.UserProName[index] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[index++])));
        Debug.Log(UserDataDef.UserProName[index] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[index++])));
        Debug.Log(UserDataDef.UserProName[index] + "  " + getArrStr(PlayerPrefsX.GetIntArray(UserDataDef.UserProName[index++])));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetInt(UserDataDef.UserProName[index++]));
        Debug.Log(UserDataDef.UserProName[index] + "  " + PlayerPrefsX.GetString(UserDataDef.UserProName[index++], string.Empty));
        
        Debug.Log("-----------------------------------------");
    }
    /// <summary>
    /// Joins the values with a trailing '|'. For example, [3, 7] gives "3|7|", and an empty array
    /// gives an empty string.
    /// </summary>
    private string getArrStr(int[] arr)
    {
        string ret = string.Empty;
        // Reads arr.Length directly, so a null array throws here.
        for (int i = 0; i < arr.Length; ++i)
            ret = ret + arr[i] + '|';
        return ret;
    }
}
