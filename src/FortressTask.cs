/*
 * Models one expedition task: the heroes sent on it, its time and its rewards, plus the chance
 * that it succeeds. ParseLocalData rebuilds a task from saved data and static tables, and
 * LocalData writes it back out. A task runs NotStart → InProgress (Start) → Success or Fail
 * (FinishTask) → END (End). Heroes can only be added or removed while the task is NotStart. Each
 * hero change recomputes passPercent and flags the hero's isExpedition plus the manager dirty
 * flags, so the UI and other tasks see the change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJson;

public class FortressTask
{
	public ObscuredInt id = 0;//组队表id
	public ObscuredInt dataId = 0;//静态表id
	public ObscuredInt type = 1;//任务类型，1绿的，2蓝得，3紫
	public ObscuredInt[] rewardIds = { 0, 0, 0 };//对应3个奖励
	/// <summary>
	/// Success chance in percent, 0..100. It is set only by ComputePercent and ResetHero.
	/// </summary>
	public ObscuredInt passPercent { get; private set; }//通过概率

	public ObscuredInt expAdd;
	/// <summary>
	/// Holds at most three rewards, filled by GetAwards. Slots stay null until GetAwards finds
	/// enough table entries.
	/// </summary>
	public FortressAward[] awards = new FortressAward[3];
	public ObscuredInt[] limitSkillIds = { 0, 0, 0, 0 };//对应的限制技能
	/// <summary>
	/// Each entry is set to 1 when the sent heroes meet the matching condition. The entries are
	/// rewritten on every percent computation.
	/// </summary>
	public ObscuredInt[] limitSkillFits = { 0, 0, 0, 0 };
	public ObscuredInt limitLevel = 1;//限制等级
	/// <summary>
	/// Bounds every hero-slot loop, so it must not exceed the length of activeHeroIds.
	/// </summary>
	public ObscuredInt limitHeroCount = 2;//可以派出的人数
	/// <summary>
	/// A value of -1 marks an empty slot.
	/// </summary>
	public ObscuredInt[] activeHeroIds = { -1, -1 };//玩家选的伙伴guid
	public FortressTaskStatus currentStatus;
	public ObscuredString description = "this is content";
	public ObscuredString[] typeName = { string.Empty, "green", "blue", "violet" };
	public ObscuredString title = "mission";

	/// <summary>
	/// Task duration in seconds before any VIP halving.
	/// </summary>
	public ObscuredInt SecondCost = 6666;//6666
	public ObscuredInt SecondLeft = 0;//剩余时间

	/// <summary>
	/// Whole seconds from ZeroPointTime to the moment Start ran.
	/// </summary>
	public ObscuredInt StartTime = 0;

	public bool isDirty = true;
	public int awardRate;
	public bool isHeroChange=false;

	/// <summary>
	/// Fixed reference point. StartTime and elapsed time are both measured in seconds from it.
	/// </summary>
	DateTime ZeroPointTime = new System.DateTime(2015, 6, 1, 0, 0, 0);
	public void init() { }

	public void ChangeStatus( FortressTaskStatus status )
	{
		currentStatus = status;
		isDirty = true;
	}

	public bool CanChangeHero()
	{
		if ( currentStatus == FortressTaskStatus.NotStart )
			return true;
		else
			return false;
	}

	/// <summary>
	/// Frees only the first slot holding heroId, and only when that hero still resolves. A freed
	/// slot becomes -1 and the odds are recomputed.
	/// </summary>
	public void CancelHero( int heroId )
	{
		if ( !CanChangeHero() )
			return;
		isDirty = true;
		for ( int i = 0; i < limitHeroCount; i++ )
		{
			if ( activeHeroIds[i] == heroId )
			{
				HeroData hero = HeroManager.instance.getHeroByGuid( heroId );
				if ( hero != null )
				{
					HeroManager.instance.getHeroByGuid( heroId ).isExpedition = false;
					HeroManager.instance.isGeneralDirty = true;
					activeHeroIds[i] = -1;
					ComputePercent();
					isHeroChange = true;
					FortressTaskManager.instance.heroIsDirty = true;
					break;
				}
			}
		}
	}


	/// <summary>
	/// Puts the hero into the first empty slot. It returns false if the task has started, the guid
	/// is unknown, the hero is already on an expedition, or both slots are full.
	/// </summary>
	public bool AddHero( int heroId )
	{
		if ( !CanChangeHero() )
			return false;
		isDirty = true;
		HeroData hero = HeroManager.instance.getHeroByGuid( heroId );
		if ( hero == null )
			return false;
		if ( hero.isExpedition )
			return false;

		for ( int i = 0; i < limitHeroCount; i++ )
		{
			if ( activeHeroIds[i] < 0 )
			{
				hero.isExpedition = true;
				HeroManager.instance.isGeneralDirty = true;
				activeHeroIds[i] = heroId;
				ComputePercent();
				isHeroChange = true;
				FortressTaskManager.instance.heroIsDirty = true;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// StartTime is computed as the tick difference to ZeroPointTime converted to seconds. It is
	/// truncated to int.
	/// </summary>
	public void Start()
	{
		if ( currentStatus != FortressTaskStatus.NotStart )
			return;
		isDirty = true;
		currentStatus = FortressTaskStatus.InProgress;
		TimeSpan Zero = new TimeSpan( ZeroPointTime.Ticks );
		TimeSpan NTime = new TimeSpan( System.DateTime.Now.Ticks );
		TimeSpan Ts2 = NTime.Subtract( Zero );
		StartTime = (int)Ts2.TotalSeconds;

		JsonObject para = new JsonObject();
		para.Add( "status" , 0 );
		// Analytics event. Status 0 marks a start and End sends 1.
		AndroidScript.instance.LogEvent( "expedition" , para.ToString() );
	}

	/// <summary>
	/// Pays out a task that FinishTask has already resolved. If an occupied slot's hero no longer
	/// resolves, the manager resets the tasks and no rewards are paid. Otherwise it records stats
	/// and runs each reward, adjusted only on Fail. It then moves to END and releases the heroes.
	/// </summary>
	public void End()
	{
		bool awardAdjust = false;
		if ( activeHeroIds[0] > 0 )
		{
			HeroData hero = HeroManager.instance.getHeroByGuid( activeHeroIds[ 0 ] );
			if ( hero == null )
			{
				FortressTaskManager.instance.GMResetTasks();
				return;
			}
			DataStatistics.instance.AddRecord( "generalExpedition_"+ (hero.templateID / 10) );
		}
		if ( activeHeroIds[ 1 ] > 0 )
		{
			HeroData hero = HeroManager.instance.getHeroByGuid( activeHeroIds[ 1 ] );
			if ( hero == null )
			{
				FortressTaskManager.instance.GMResetTasks();
				return;
			}
			DataStatistics.instance.AddRecord( "generalExpedition_" + (hero.templateID / 10) );
		}
		DataStatistics.instance.AddRecord( "expeditionTimes" );

		DailyTaskDataManager.instance.DoDailyTask( 9 );

		if ( currentStatus == FortressTaskStatus.Success )
		{
			awardAdjust = false;
			DataStatistics.instance.AddRecord( "perfectExpedition" );
		}
		else if ( currentStatus == FortressTaskStatus.Fail )
		{
			awardAdjust = true;
		}

		for ( int i = 0; i < 3; i++ )
		{
			if ( awards[ i ] != null )
			{
				awards[ i ].Run( awardAdjust );
			}
		}
		
		currentStatus = FortressTaskStatus.END;
		isDirty = true;
		// The status is already END here, so ResetHero's condition passes.
		ResetHero();

		JsonObject para = new JsonObject();
		para.Add( "status" , 1 );
		AndroidScript.instance.LogEvent( "expedition" , para.ToString() );
		DataStatistics.instance.SaveLocalData();
	}

	/// <summary>
	/// Releases heroes only when forced or when the task is NotStart or END. This keeps heroes on
	/// an InProgress task locked. It also zeroes passPercent and the fit flags.
	/// </summary>
	public void ResetHero( bool bForce = false )
	{
		if ( bForce || currentStatus == FortressTaskStatus.NotStart || currentStatus == FortressTaskStatus.END )
		{
			for ( int i = 0; i < limitHeroCount; i++ )
			{
				if ( activeHeroIds[ i ] >= 0 )
				{
					if ( HeroManager.instance.getHeroByGuid( activeHeroIds[ i ] ) == null )
						break;
					HeroManager.instance.getHeroByGuid( activeHeroIds[ i ] ).isExpedition = false;
					HeroManager.instance.isGeneralDirty = true;
					activeHeroIds[ i ] = -1;
				}
			}
			isHeroChange = true;
			FortressTaskManager.instance.heroIsDirty = true;
			passPercent = 0;
			resetFits();
		}
	}

	private void resetFits()
	{
		for (int i = 0; i < 4; i++) {
			limitSkillFits[i] = 0;
		}
	}

	/// <summary>
	/// Snapshot for local saving. ParseLocalData reads back exactly these fields.
	/// </summary>
	public LocalExpeditionTaskData LocalData()
	{
		LocalExpeditionTaskData result = new LocalExpeditionTaskData();
		result.dataId = (int)this.dataId;
		result.status = (int)this.currentStatus;
		result.startTime = (int)this.StartTime;
		result.heroIds[ 0 ] = (int)this.activeHeroIds[ 0 ];
		result.heroIds[ 1 ] = (int)this.activeHeroIds[ 1 ];
		result.secondCost = (int)this.SecondCost;
		result.awardRate = awardRate;
		result.levelLimit = limitLevel;
		return result;
	}

	/// <summary>
	/// Step order matters here. Hero ids are restored before ResetHero so that NotStart/END tasks
	/// release them. type and limitLevel are set before GetAwards, because both pick its table row
	/// and column.
	/// </summary>
	public void ParseLocalData( LocalExpeditionTaskData data )
	{
		isDirty = true;
		dataId = data.dataId;
		currentStatus = (FortressTaskStatus)data.status;
		StartTime = data.startTime;
		activeHeroIds[ 0 ] = data.heroIds[ 0 ];
		activeHeroIds[ 1 ] = data.heroIds[ 1 ];
		if ( currentStatus == FortressTaskStatus.NotStart || currentStatus == FortressTaskStatus.END )
		{
			ResetHero();
		}
		SecondCost = data.secondCost;
		awardRate = data.awardRate;

		limitLevel = data.levelLimit;
		StaticExpedition staticExpedition = StaticExpedition.Instance();
		type = staticExpedition.getInt(dataId, "quality");
		title = TextDataManager.GetStrFromStaticData(staticExpedition, dataId, "name");
		description = TextDataManager.GetStrFromStaticData(staticExpedition, dataId, "describe");
		// Full remaining time for a task that is not running, halved at VIP level 2 or above.
		SecondLeft = SecondCost;
		if (UserData.instance.vipLevel >= 2) {
			SecondLeft = SecondCost / 2;
		}

        GetAwards(awardRate);
        // For a running task, the remaining time is duration minus elapsed seconds. Example:
        // SecondCost 7200 at VIP 2, started 1000 s ago, gives 3600 + StartTime − now = 2600.
        if (currentStatus == FortressTaskStatus.InProgress)
        {
            TimeSpan Zero = new TimeSpan(ZeroPointTime.Ticks);
            TimeSpan NTime = new TimeSpan(System.DateTime.Now.Ticks);
            TimeSpan Ts2 = NTime.Subtract(Zero);

            if (UserData.instance.vipLevel >= 2)
            {
                SecondLeft = SecondCost / 2 + StartTime - (int)Ts2.TotalSeconds;
            }
            else
            {
                SecondLeft = SecondCost + StartTime - (int)Ts2.TotalSeconds;
            }
        }
		limitSkillIds[ 0 ] = staticExpedition.getInt( dataId , "type1" );
		limitSkillIds[ 1 ] = staticExpedition.getInt( dataId , "type2" );
		limitSkillIds[ 2 ] = staticExpedition.getInt( dataId , "type3" );
		limitSkillIds[ 3 ] = staticExpedition.getInt( dataId, "type4" );
		// The chance is computed once the task's conditions are read.
		ComputePercent();
	}

    /// <summary>
    /// The level is capped at 60 and picks the table row; type picks the colour prefix of the
    /// columns. expAdd and integer rewards are scaled by awardRate percent. Example: 200 at rate
    /// 150 gives 300.
    /// </summary>
    public List<FortressAward> GetAwards(int awardRate = 100)
    {
        StaticExpedition_award staticExpeditionAward = StaticExpedition_award.Instance();
        int lv = this.limitLevel;
        if (lv > 60)
            lv = 60;

        expAdd = staticExpeditionAward.getInt(lv, (string)this.typeName[(int)this.type] + "_exp") * awardRate / 100;

        int classIndex = staticExpeditionAward.getIdxByTemplateID(lv);
        string[,] array = staticExpeditionAward.getDataArray();
        List<FortressAward> awardList = new List<FortressAward>();
        for (int i = 1; i <= 6; i++)
        {
            int columnIndex = staticExpeditionAward.getTypeNum((string)this.typeName[(int)this.type] + "_award" + i);
            string intText = array[classIndex, columnIndex];
            int value = 0;
            bool isInt = int.TryParse(array[classIndex, columnIndex], out value);
            if (isInt)
            {
                if (value != 0)
                {
                    value = value * awardRate / 100;
                    FortressAward award = new FortressAward(i, value, 0);
                    awardList.Add(award);
                }
            }
            else
            {
                // A non-integer cell loses its first and last characters and is split on commas.
                // Example: "(7,40)" becomes FortressAward(i, 40, 7).
                string valueText = intText.Substring(1, intText.Length - 2);
                string[] splitText = valueText.Split(',');
                FortressAward award = new FortressAward(i, int.Parse(splitText[1]), int.Parse(splitText[0]));
                awardList.Add(award);
            }
        }

        // Only the first three found rewards go into awards. If fewer are found, the remaining
        // slots keep their earlier contents. The full list is still returned.
        int size = awardList.Count;
        if (size > 3) size = 3;
        for (int i = 0; i < size; i++)
        {
            awards[i] = awardList[i];
        }
        return awardList;
    }

    private void ComputePercent()
	{
		passPercent = 0;
		resetFits();
		// With both slots empty the chance stays 0. computePercentNew would also return 0 in that
		// case.
		if ( activeHeroIds[ 0 ] < 0 && activeHeroIds[ 1 ] < 0 )
			return;
        passPercent = computePercentNew(activeHeroIds[0], activeHeroIds[1]);
	}

	/// <summary>
	/// Scores a hero pair for ChooseFitHero and, as a side effect, writes limitSkillFits. Each met
	/// camp/type/sex condition adds 84 / conditionCount. Example: two conditions give 42 each. If
	/// no condition is set, no branch runs, so the zero count is never divided by.
	/// </summary>
	private int MatchCondition( int heroId1 = -1, int heroId2 = -1 )
	{
		int result = 0;
		HeroData[] heros = new HeroData[ 2 ];
		if ( heroId1 < 0 && heroId2 < 0 )
		{
			heros[ 0 ] = HeroManager.instance.getHeroByGuid( activeHeroIds[ 0 ] );
			heros[ 1 ] = HeroManager.instance.getHeroByGuid( activeHeroIds[ 1 ] );
		}
		else
		{
			heros[ 0 ] = HeroManager.instance.getHeroByGuid( heroId1 );
			heros[ 1 ] = HeroManager.instance.getHeroByGuid( heroId2 );
		}

		int limct = limitSkillIds[ 0 ];
		int limht = limitSkillIds[ 1 ];
		int limsex = limitSkillIds[ 2 ];
		int limes = limitSkillIds[ 3 ];
		int conditionCount = 0;
		int fitNumber = 0;
		for ( int i = 0; i < 4; i++ )
		{
			if ( limitSkillIds[ i ] > 0 )
				conditionCount++;
		}
		if ( limct > 0 )
		{
			for ( int i = 0; i < 2; i++ )
			{
				if ( heros[ i ] != null && heros[ i ].camp == limct )
				{
					result += 84 / conditionCount;
					limitSkillFits[ fitNumber ] = 1;
					break;
				}
			}
		}
		if ( limht > 0 )
		{
			fitNumber++;
			for ( int i = 0; i < 2; i++ )
			{
				if ( heros[ i ] != null && heros[ i ].heroType == limht )
				{
					result += 84 / conditionCount;
					limitSkillFits[ fitNumber ] = 1;
					break;
				}
			}
		}
		if ( limsex > 0 )
		{
			fitNumber++;
			for ( int i = 0; i < 2; i++ )
			{
				if ( heros[ i ] != null && heros[ i ].sex == limsex )
				{
					result += 84 / conditionCount;
					limitSkillFits[ fitNumber ] = 1;
					break;
				}
			}
		}
		if ( limes > 0 )
		{
			fitNumber++;
			int maxSkillRank = 0;
			for ( int i = 0; i < 2; i++ )
			{
				if ( heros[ i ] != null )
				{
					// A skill matches when it has the same remainder mod 4 as the limit. Its rank
					// is item/4, rounded up. Example: item 9 with limes 5 gives rank 3, which
					// scores 3*28/conditionCount.
					foreach ( int item in heros[ i ].m_exSkill )
					{
						if ( item % 4 == limes % 4 )
						{
							int v = item / 4;
							if ( item % 4 != 0 )
								v++;
							if ( v > maxSkillRank )
								maxSkillRank = v;
						}
					}
				}
			}
			if ( maxSkillRank > 0 )
			{
				result += maxSkillRank * 28 / conditionCount;
				limitSkillFits[ fitNumber ] = 1;
			}
		}
		return result;
	}

    /// <summary>
    /// The experience is halved on Fail, using integer division. It is then multiplied by the ratio
    /// of the current experience activity.
    /// </summary>
    public int GetExpAdd()
    {
        int EXP = (int)this.expAdd;
        if (currentStatus == FortressTaskStatus.Fail)
        {
            EXP = (int)this.expAdd / 2;
        }

        int ratio = ActivityDataManager.getInstance().checkExprienceActivity();
        EXP *= ratio;

        return EXP;
    }

	/// <summary>
	/// 任务出结果，要用到此处
	/// </summary>
	public void FinishTask()
	{
		// Reseeds the global Unity RNG from the game time, so the roll is 0..99. dataId 5 forces
		// the roll to 0, so that task succeeds whenever passPercent is above 0.
		UnityEngine.Random.seed = (int)( Time.time ) % 1000;
		int RandomK = UnityEngine.Random.Range( 0 , 100 );
		if ( (int)dataId == 5 )
			RandomK = 0;
		// Strict comparison: 100 always succeeds and 0 always fails.
		if ( passPercent > RandomK )
		{
			currentStatus = FortressTaskStatus.Success;
		}
		else
		{
			currentStatus = FortressTaskStatus.Fail;
		}

        // Each sent hero gets the same experience amount. Empty slots resolve to null and are
        // skipped.
        int EXP = GetExpAdd();
        HeroData hero = HeroManager.instance.getHeroByGuid(activeHeroIds[0]);
        if (hero != null) {
            hero.AddExp(EXP);
        }
        HeroData hero1 = HeroManager.instance.getHeroByGuid(activeHeroIds[1]);
        if (hero1 != null) {
            hero1.AddExp(EXP);
        }
	}

	/// <summary>
	/// Picks one of four durations: 1800, 3600, 7200 or 14400 seconds. It outputs the reward rate
	/// stored in the matching consecutive parameter row. Example: rd = 2 returns 7200. randomKey
	/// shifts the seed so that calls in the same second can differ.
	/// </summary>
	public int randomTimeCost( out int awardRate, int randomKey = 0 )
	{
		int[] randomLevel = new int[]{ 1, 2, 4, 8 };
		int constStaticIndex = 850028;
		UnityEngine.Random.seed = ( (int)( Time.time ) % 1000 ) + randomKey;
		int rd = UnityEngine.Random.Range( 0, 4 );
		awardRate = (int)(100f *StaticGlobal_parameter.Instance().getFloat( constStaticIndex + rd, "parameter" ));
		return randomLevel[rd] * 1800;
	}

	/// <summary>
	/// With two or more guids, the first two are the default pick, and guide module 18 takes them
	/// without scoring. Otherwise every pair is scored with MatchCondition. A strictly greater
	/// score is needed to replace the pick, so the earliest best pair wins ties. AddHero then
	/// recomputes the odds and fit flags that scoring overwrote.
	/// </summary>
	public void ChooseFitHero(List<int> guidList,out int hero1,out int hero2)
	{
		int size = guidList.Count;
		int maxValue = 0;
		hero1 = 0;
		hero2 = 0;
		if (size >= 2)
		{
			hero1 = guidList[0];
			hero2 = guidList[1];
			GuideLocalData localData = MonoInstancePool.getInstance<GuideLocalData>();
			if (localData.curGuideModule == 18)
			{
				AddHero(hero1);
				AddHero(hero2);
				return;
			}
		}
		else if (size == 1)
		{
			hero1 = guidList[0];
			AddHero(hero1);
			return;
		}
		for (int i = 0; i < size; i++)
		{
			for (int j = i + 1; j < size; j++)
			{
				int value = MatchCondition(guidList[i], guidList[j]);
				if (value > maxValue)
				{
					hero1 = guidList[i];
					hero2 = guidList[j];
					maxValue = value;
				}
			}
		}
		AddHero(hero1);
		AddHero(hero2);
		Debug.Log("hero1 is " + hero1 + " hero2 is " + hero2);
	}

	/// <summary>
	/// Adds the level and condition bonuses, raises the sum to a global minimum parameter, and adds
	/// the VIP bonus. The result is capped at 100.
	/// </summary>
	public int computePercentNew(int heroId1 = -1, int heroId2 = -1)
	{
		int percent = 0;
		resetFits();
		if (heroId1 < 0 && heroId2 < 0)
		{
			return 0;
		}
		HeroData hero1 = HeroManager.instance.getHeroByGuid(heroId1);
		HeroData hero2 = HeroManager.instance.getHeroByGuid(heroId2);
		int data1 = hero1 != null ? (int)hero1.level : 0;
		int data2 = hero2 != null ? (int)hero2.level : 0;
		double cPer = computeLevelPercent(limitLevel, data1) + computeLevelPercent(limitLevel, data2);
		percent += (int)System.Math.Round(cPer, 0);
		percent += computeConditionPercent(heroId1, heroId2);
		int least = StaticGlobal_parameter.Instance().getInt(850118, "parameter");
		if (percent < least)
		{
			percent = least;
		}
		percent += computeVipPercent();
		if (percent > 100)
		{
			percent = 100;
		}
		return percent;
	}

	/// <summary>
	/// A hero at or above the limit level adds 1.5. A hero 1..9 levels below gets 0.15 − 0.15·gap;
	/// example: a gap of 3 gives −0.3. A gap of 10 or more, or no hero, adds 0.
	/// </summary>
	private double computeLevelPercent(int limit, int level)
	{
		double result = 0;
		if (level > 0)
		{
			int num = limit - level;
			if (num < 10)
			{
				if (num > 0)
				{
					result = 0.15 - 0.15 * num;
				}
				else
				{
					result = 1.5;
				}
			}
		}
        return result;
	}

	/// <summary>
	/// Each camp/type/sex condition that is unset counts as met and adds the global bonus
	/// parameter. A set condition adds it only when a hero matches. index advances only for set
	/// conditions, so the fit flags are packed in the order of the set conditions.
	/// </summary>
	private int computeConditionPercent(int heroId1, int heroId2)
	{
		int v = 0;
		HeroData[] heros = new HeroData[2];
		if (heroId1 < 0 && heroId2 < 0)
		{
			heros[0] = HeroManager.instance.getHeroByGuid(activeHeroIds[0]);
			heros[1] = HeroManager.instance.getHeroByGuid(activeHeroIds[1]);
		}
		else
		{
			heros[0] = HeroManager.instance.getHeroByGuid(heroId1);
			heros[1] = HeroManager.instance.getHeroByGuid(heroId2);
		}
		int limitnumber = limitSkillIds[0];
		int limitheroTypeA = limitSkillIds[1];
		int limitsex = limitSkillIds[2];
		int limitskill = limitSkillIds[3];
		int onbest = StaticGlobal_parameter.Instance().getInt(850117, "parameter");
		int index = 0;
		if (limitnumber > 0)
		{
			for (int i = 0; i < 2; i++)
			{
				if (heros[i] != null && heros[i].camp == limitnumber)
				{
					v += onbest;
					limitSkillFits[index] = 1;
					break;
				}
			}
			index++;
		}
		else
		{
			v += onbest;
		}
		if (limitheroTypeA > 0)
		{
			for (int i = 0; i < 2; i++)
			{
				if (heros[i] != null && heros[i].heroType == limitheroTypeA)
				{
					v += onbest;
					limitSkillFits[index] = 1;
					break;
				}
			}
			index++;
		}
		else
		{
			v += onbest;
		}
		if (limitsex > 0)
		{
			for (int i = 0; i < 2; i++)
			{
				if (heros[i] != null && heros[i].sex == limitsex)
				{
					v += onbest;
					limitSkillFits[index] = 1;
					break;
				}
			}
			index++;
		}
		else
		{
			v += onbest;
		}
        // Every matching skill of each hero adds its own table rate as a percentage. There is no
        // break, so several skills add up.
        if (limitskill > 0)
        {
            for (int i = 0; i < 2; i++)
            {
                if (heros[i] != null)
                {
                    foreach (int item in heros[i].m_exSkill)
                    {
                        if (item % 4 == limitskill % 4)
                        {
                            v += (int)System.Math.Round(StaticExpedition_skill.Instance().getFloat(item, "rate") * 100f, 0);
                            limitSkillFits[index] = 1;
                        }
                    }
                }
            }
        }
		return v;
	}

	/// <summary>
	/// The VIP bonus is read from the parameter row offset by the VIP level.
	/// </summary>
	private int computeVipPercent()
	{
		int vipLevel = UserData.instance.vipLevel;
		int tempId = 850119 + vipLevel;
		return StaticGlobal_parameter.Instance().getInt(tempId, "parameter");
	}
}
