/*
 * Grants endless-mode rewards for a level by finding the first award row whose level range covers
 * it and passing the amounts to LevelDataManager. Rows are parsed lazily and kept in awardDict,
 * which is reached through the EndLessManager that owns this object. GiveAward rolls each reward
 * separately, while GiveMinimumAward grants only the row's base material count.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndLessAwardManager
{
    public static EndLessAwardManager instance
    {
        get
        {
            
                return EndLessManager.instance.awardMng;
            
        }
    }
    /// <summary>
    /// Cache of parsed award rows keyed by table id; filled by GetStaticData and never emptied.
    /// </summary>
    private Dictionary<int, EndLessAward> awardDict = new Dictionary<int, EndLessAward>();
    /// <summary>
    /// Levels of zero or below, and levels that no row covers, grant nothing.
    /// </summary>
    public void GiveAward(int nLvl)
    {
        if (nLvl > 0)
        {
            EndLessAward award = this.GetStaticDataByLevel(nLvl);
            if (award != null)
            {
                LevelDataManager mng = LevelDataManager.instance;
                int _nRandom = 0;
                // Each reward gets its own draw from 0 to PROBABILITY_MAX - 1 and pays out only
                // when the draw exceeds that reward's "no" rate: with a maximum of 100 and
                // nomoney_rate 30, draws 31 to 99 pay, which is 69 in 100.
                _nRandom = UnityEngine.Random.Range(0, GlobalData.PROBABILITY_MAX);
                if (_nRandom > award.nomoney_rate)
                {
                    mng.AddGold(award.money);
                }
                _nRandom = UnityEngine.Random.Range(0, GlobalData.PROBABILITY_MAX);
                if (_nRandom > award.nojade_rate)
                {
                    mng.AddDiamond(award.jade);
                }
                _nRandom = UnityEngine.Random.Range(0, GlobalData.PROBABILITY_MAX);
                if (_nRandom > award.noforge_rate)
                {
                    // The upper bound is exclusive, so forge_num 2 and max_forge_num 5 give 2, 3
                    // or 4.
                    int _nCount = UnityEngine.Random.Range(award.forge_num, award.max_forge_num);
                    mng.AddMeterial(award.forgeid, _nCount);
                }
                _nRandom = UnityEngine.Random.Range(0, GlobalData.PROBABILITY_MAX);
                if (_nRandom > award.noexp_rate)
                {
                    mng.AddMedicine(award.expid, award.exp_num);
                }
                // Experience is granted on every call, with no draw.
                mng.AddExp(award.exp);
                _nRandom = UnityEngine.Random.Range(0, GlobalData.PROBABILITY_MAX);
                if (_nRandom > award.noequip_rate)
                {
                    int equipListLen = award.equipList.Count;
                    // equipList must be non-empty for the drawn index to be valid.
                    int _nIndex = UnityEngine.Random.Range(0, equipListLen);
                    mng.AddEquipment(award.equipList[_nIndex]);
                }
                _nRandom = UnityEngine.Random.Range(0, GlobalData.PROBABILITY_MAX);
                if (_nRandom > award.nohero_rate)
                {
                    // Each of the hero_num grants draws its own hero, so the same id can be
                    // granted more than once.
                    for (int _i = 0; _i < award.hero_num; _i++)
                    {
                        int _nGeneralID = award.GetRandomHeroId();
                        mng.AddGeneral(_nGeneralID);
                    }
                }
            }
        
        }
    }

    public void GiveMinimumAward(int nLvl)
    {
        if(nLvl>0)
        {
            EndLessAward award = this.GetStaticDataByLevel(nLvl);
            if (award != null)
            {
                LevelDataManager mng = LevelDataManager.instance;

                // There is no random draw here: the count is always the lower bound forge_num.
                mng.AddMeterial(award.forgeid, award.forge_num);

            }
        }
    }

    private EndLessAward GetStaticData(int _id)
    {
        if (awardDict.ContainsKey(_id))
        {
            return awardDict[_id];
        }
        EndLessAward value = new EndLessAward();
        value.ParseData(_id);
        awardDict.Add(_id, value);
        return value;
    }

    /// <summary>
    /// Rows are tried in allID order and the first whose inclusive range contains the level wins,
    /// so overlapping ranges resolve to the earlier row; every row visited is parsed and cached on
    /// the way.
    /// </summary>
    private EndLessAward GetStaticDataByLevel(int nLvl)
    {
        foreach (int _id in StaticEver_award.Instance().allID)
        {
            EndLessAward award = GetStaticData(_id);
            if (award.isInLevel(nLvl))
            {
                return award;
            }
        }
        return null;
    }
}
