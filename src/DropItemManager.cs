/*
 * Spawns pooled "itemBox" objects for dungeon drops while enforcing per-dungeon caps, plus per-day
 * caps for diamonds and functional medicines. InitDropData must run before any Create method,
 * because it zeroes the session counters and loads curDungeonData, whose max_ fields the cap
 * checks read. CreateBox rolls an item from a cached DropItem pool and routes gold and diamond
 * results to CreateGold and CreateDiamond; CreateFood and CreateSp are not reached through it.
 * Gold, diamond and typed box drops also report to LevelDataManager, and a reached cap returns
 * null. Spawned boxes are tracked in m_dict through Add2Dict and RemoveFromDict.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemManager
{
    /// <summary>
    /// Resolves through EnemyCtrl.instance on every access, so this manager is whatever that
    /// controller's dropItemMng field currently holds.
    /// </summary>
    public static DropItemManager instance
    {
        get { return EnemyCtrl.instance.dropItemMng; }
    }

    //掉落的物品
    private int nFood;              //食物次数
    private int nSkillStone;        //技能次数
    private int nGold;              //金钱数
    private int nDiamond;           //钻石数
    private int nEquipment;         //装备数
    private int nMedicine;          //药
    private int nMeterial;          //材料数
    private int nGeneral;           //各类碎片数
    private int nTotalNum;          //总共可掉落的数量
    /// <summary>
    /// Per-session count for each of the three functional medicines, indexed like
    /// GlobalData.FUNCTION_MEDICINE_ID and reset by InitDropData.
    /// </summary>
    private int[] nFunctionMedicines = new int[3];    //功能药

    private DungeonData curDungeonData;    
    private DropStruct m_data = new DropStruct();

    //技能石的掉落概率
    private float m_fSkillStoneCommonP = 0.0f;      //技能石掉落的概率
    /// <summary>
    /// Added to the accumulated skill stone chance after each failed roll; loaded from global
    /// parameters in InitDropData.
    /// </summary>
    private float m_fBaseSkillStoneAddFac = 0.0f;   //技能石掉落概率的递增系数

    //食物的掉落概率
    private float m_fFoodCommonP = 0.0f;            //食物掉落的概率
    private float m_fBaseFoodAddFac = 0.0f;         //食物掉落概率的递增系数

    //当前掉落物列表，已掉落物字典
    private Dictionary<ItemBox, bool> m_dict = new Dictionary<ItemBox, bool>();      

    void OnDestroy()
    {
    }

    public void AddNum()
    {
        nTotalNum++;
    }

    public Dictionary<ItemBox, bool> GetItemDict()
    {
        return m_dict;
    }

    public void InitDropData()
    {
        nFood = 0;
        nSkillStone = 0;
        nGold = 0;
        nDiamond = 0;
        nEquipment = 0;
        nMedicine = 0;
        for (int i = 0; i < 3; ++i)
        {
            nFunctionMedicines[i] = 0;
        }
        nMeterial = 0;
        nGeneral = 0;

        // Must succeed before any Create call, because every cap check dereferences
        // curDungeonData.
        curDungeonData = DungeonDataManager.GetStaticData(LevelData.curDungeonId);
        
        //技能石,当前关卡的配置参数
        m_fBaseSkillStoneAddFac = StaticGlobal_parameter.Instance().GetParam(850008);

        //食物,当前关卡的配置参数
        m_fBaseFoodAddFac = StaticGlobal_parameter.Instance().GetParam(850035);

        // m_fSkillStoneCommonP and m_fFoodCommonP are not cleared here, so bonus chance built up
        // from misses carries into the next InitDropData cycle.
        m_dict.Clear();
    }

    public void Add2Dict(ItemBox item)
    {
        if (!m_dict.ContainsKey(item))
        {
            m_dict.Add(item, true);
        }
    }

    public void RemoveFromDict(ItemBox item)
    {
        if (m_dict.ContainsKey(item))
        {
            m_dict.Remove(item);
        }
    }

    public void RemoveAllFromDict()
    {
        // Keys are copied first so the dictionary is not enumerated while Despawn runs. The
        // dictionary is emptied afterward whether or not Despawn removed entries.
        List<ItemBox> itemBoxList = new List<ItemBox>();
        foreach (KeyValuePair<ItemBox, bool> kv in m_dict)
        {
            itemBoxList.Add(kv.Key);
        }

        for (int i = 0; i < itemBoxList.Count; ++i)
        {
            PrefabManager.Instance().Despawn(itemBoxList[i].myTransform);
        }

        itemBoxList.Clear();
        itemBoxList = null;

        m_dict.Clear();
    }

    public int GetCurFoodCount()
    {
        // Counts only boxes still tracked in m_dict, so food already removed through
        // RemoveFromDict is not included.
        int num = 0;
        foreach (KeyValuePair<ItemBox, bool> kv in m_dict)
        {
            if (kv.Key.IsFood())
            {
                ++num;
            }
        }

        return num;
    }

    //创建金钱
    public Transform CreateGold(int _id, int _num, Vector3 preDir, out Vector3 curDir)
    {
        // curDir defaults to preDir, so a capped drop hands back the incoming direction unchanged.
        curDir = preDir;

        // The cap is checked before adding, so the total can pass it by up to _num minus one. With
        // max_gold 100, nGold 90 and _num 50, the drop spawns and nGold becomes 140.
        if (nGold < curDungeonData.max_gold)
        {
            nGold += _num;
            
            Transform _effect = PrefabManager.Instance().Spawn("itemBox");
            ItemBox _ib = _effect.gameObject.GetComponent<ItemBox>();
            curDir = _ib.SetGold(_id, _num, preDir);

            LevelDataManager.instance.AddGold(_num, true);

            _ib.Show();

            return _effect;
        }

        return null;
    }

    //创建钻石
    public Transform CreateDiamond(int _id, int _num, Vector3 preDir, out Vector3 curDir)
    {
        curDir = preDir;

        int dailyDiamondDropMax = UserData.instance.dailyDiamondDropMax;
        if (VipDataManager.GetDropDiamondBonus())
        {
            // A VIP drop bonus doubles the daily cap, so 20 becomes 40.
            dailyDiamondDropMax += dailyDiamondDropMax;
        }

        // Both caps count this session's nDiamond, and the daily check also adds the stored
        // dailyDiamondDropCount. As with gold, either cap can be passed by part of _num.
        if (nDiamond < curDungeonData.max_diamond && UserData.instance.dailyDiamondDropCount + nDiamond < dailyDiamondDropMax)
        {
            nDiamond += _num;

            Transform _effect = PrefabManager.Instance().Spawn("itemBox");
            ItemBox _ib = _effect.gameObject.GetComponent<ItemBox>();
            curDir = _ib.SetDiamond(_id, _num, preDir);

            LevelDataManager.instance.AddDiamond(_num, true);

            _ib.Show();

            return _effect;
        }

        return null;
    }

    //创建食物
    public Transform CreateFood(Vector3 preDir, out Vector3 curDir)
    {
        curDir = preDir;

        if (nFood < curDungeonData.max_food)
        {
            nFood += 1;

            Transform _effect = PrefabManager.Instance().Spawn("itemBox");
            ItemBox _ib = _effect.gameObject.GetComponent<ItemBox>();
            curDir = _ib.SetFood(preDir);

            _ib.Show();

            return _effect;
        }

        return null;
    }

    //创建技能石
    public Transform CreateSp(Vector3 preDir, out Vector3 curDir)
    {
        curDir = preDir;

        if (nSkillStone < curDungeonData.max_skillStone)
        {
            nSkillStone += 1;

            Transform _effect = PrefabManager.Instance().Spawn("itemBox");
            // Only this method resets the rotation of the spawned box.
            _effect.localRotation = Quaternion.Euler(Vector3.zero);

            ItemBox _ib = _effect.gameObject.GetComponent<ItemBox>();
            curDir = _ib.SetSp(preDir);

            _ib.Show();

            return _effect;
        }

        return null;
    }

    //创建装备,药
    public Transform CreateBox(int _id, Vector3 preDir, out Vector3 curDir)
    {
        curDir = preDir;

        // The pool for _id is parsed on first use and cached in m_data. RockItem then picks _id2,
        // which is used as the amount for gold and diamonds and as the item id for all other
        // types.
        DropItem _di = m_data.GetItem(_id);
        int _id2 = _di.RockItem();

        if (_di.itemType == 1)
        {
            // Gold and diamonds keep their own caps and return directly, skipping the generic box
            // spawn below.
            return CreateGold(_id, _id2, preDir, out curDir);
        }
        else if (_di.itemType == 2)
        {
            return CreateDiamond(_id, _id2, preDir, out curDir);
        }
        else if (_di.itemType == 3)
        {
            if (nEquipment >= curDungeonData.max_equipment)
            {
                return null;
            }
            else
            {
                nEquipment += 1;

                LevelDataManager.instance.AddEquipment(_id2, 1);
            }
        }
        else if (_di.itemType == 4)
        {
            if (nMedicine >= curDungeonData.max_medicine)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < 3; ++i)
                {
                    // A functional medicine is refused once this session's count plus the user's
                    // daily count reaches the daily max. An id not in the table is limited only by
                    // max_medicine.
                    if (_id2 == GlobalData.FUNCTION_MEDICINE_ID[i])
                    {
                        if (nFunctionMedicines[i] + UserData.instance.dailyMedicineDropCount[i] >= UserData.instance.dailyMedicineDropMax[i])
                        {
                            return null;
                        }

                        nFunctionMedicines[i] += 1;
                        break;
                    }
                }

                nMedicine += 1;

                LevelDataManager.instance.AddMedicine(_id2, 1);
            }
        }
        else if (_di.itemType == 5)
        {
            if (nMeterial >= curDungeonData.max_meterial)
            {
                return null;
            }
            else
            {
                nMeterial += 1;

                LevelDataManager.instance.AddMeterial(_id2, 1);
            }
        }
        else if (_di.itemType == 6)
        {
            if (nGeneral >= curDungeonData.max_general)
            {
                return null;
            }
            else
            {
                nGeneral += 1;

                LevelDataManager.instance.AddGeneral(_id2, 1);
            }
        }

        // Item types outside 1 to 6 reach here with no cap check and no LevelDataManager call, and
        // still spawn a box.
        Transform _effect = PrefabManager.Instance().Spawn("itemBox");
        ItemBox _ib = _effect.gameObject.GetComponent<ItemBox>();
        curDir = _ib.SetBox(_di.itemType, _id2, preDir);

        _ib.Show();

        return _effect;
    }

    //技能掉落概率递增
    public bool GetSkillStoneProbability(int _id, int baseMax)
    {
        // A non-positive base chance returns false without changing the accumulated bonus.
        if (baseMax <= 0)
        {
            return false;
        }

        float _initProbability = 1.0f;
        _initProbability += m_fSkillStoneCommonP;

        int nMax = GlobalData.PROBABILITY_MAX;
        int nRandom = UnityEngine.Random.Range(0, nMax);
        // The base chance is scaled by one plus the accumulated bonus. Example: with baseMax 1000
        // and a factor of 0.5, the threshold is 1000 after no misses, 1500 after one and 2000
        // after two. A hit resets the bonus to 0.
        int baseRand = (int)(((float)baseMax) * _initProbability);

        bool _canDrop = false;
        if (nRandom < baseRand)
        {
            _canDrop = true;

            //出现掉落物，重置概率
            m_fSkillStoneCommonP = 0.0f;
        }
        else
        {
            m_fSkillStoneCommonP += m_fBaseSkillStoneAddFac;
        }

        return _canDrop;
    }

    //食物掉落概率递增
    public bool GetFoodProbability(int _id, int baseMax)
    {
        if (baseMax <= 0)
        {
            return false;
        }

        float _initProbability = 1.0f;
        _initProbability += m_fFoodCommonP;

        int nMax = GlobalData.PROBABILITY_MAX;
        int nRandom = UnityEngine.Random.Range(0, nMax);
        // Works like the skill stone roll but with its own accumulated bonus, so food and skill
        // stone miss streaks build up independently.
        int baseRand = (int)(((float)baseMax) * _initProbability);

        bool _canDrop = false;
        if (nRandom < baseRand)
        {
            _canDrop = true;

            //出现掉落物，重置概率
            m_fFoodCommonP = 0.0f;
        }
        else
        {
            m_fFoodCommonP += m_fBaseFoodAddFac;
        }

        return _canDrop;
    }
}
