/*
 * Models one equipment set's bonus tiers: SetTempleteId loads the set's name, six member equipment
 * ids and three bonus entries from the static set table, and RefreshProperty turns the count of
 * owned pieces into active bonuses. Owning more than one, three or five pieces unlocks the first,
 * second and third entry respectively, and the same thresholds drive GetFight and
 * GetCurPropInfoList. AddEquipment and RemoveEquipment only change the owned list, so
 * RefreshProperty must run afterwards for dictProperty and buffIds to follow. Bonus entries of
 * type 1000 become buff ids instead of stat bonuses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


//装备套装属性
public class EquipmentSet
{

    public int templeteId
    {
        get;
        private set;
    }

    public string name
    {
        get;
        private set;
    }

    //加成属性
    public Dictionary<int, ObscuredFloat> dictProperty = new Dictionary<int, ObscuredFloat>();

    //套装的buffid
    public List<int> buffIds = new List<int>();

    //所有装备id
    public List<int> equipmentIds = new List<int>();

    //拥有装备id
    public List<int> hasEquipment = new List<int>();

    /// <summary>
    /// Holds the three bonus entries in tier order; it is empty when the set id is 0, which makes
    /// RefreshProperty do nothing.
    /// </summary>
    public List<PropInfo> propsInfo = new List<PropInfo>();

    /// <summary>
    /// Reused buffer returned by GetCurPropInfoList, so each call clears what the previous caller
    /// received.
    /// </summary>
    private List<PropInfo> m_curPropInfoList = new List<PropInfo>();

	public EquipmentSet(int id)
	{
		SetTempleteId(id);
	}

    //设置套装id
    public void SetTempleteId(int _id)
    {
        // Setting the same id again returns early, keeping owned pieces and computed bonuses; a
        // new id wipes everything, including owned pieces.
        if (this.templeteId != _id)
            templeteId = _id;
        else
            return;
        dictProperty.Clear();
        equipmentIds.Clear();
        hasEquipment.Clear();
        buffIds.Clear();
        propsInfo.Clear();
        // Id 0 means no set: only the localized placeholder name is set and every list stays
        // empty.
        if (this.templeteId == 0)
        {
            name = TextDataManager.GetText("UI_TEXT_EQUIPMENT_SET_NON", null, TextDataManager.LANGUAGE.DEFAULT);
            return;
        }
        name = StaticEquipment_set.Instance().getStr(_id, "name");

        int nEquip = StaticEquipment_set.Instance().getInt(_id, "equipid1");
        equipmentIds.Add(nEquip);
        nEquip = StaticEquipment_set.Instance().getInt(_id, "equipid2");
        equipmentIds.Add(nEquip);
        nEquip = StaticEquipment_set.Instance().getInt(_id, "equipid3");
        equipmentIds.Add(nEquip);
        nEquip = StaticEquipment_set.Instance().getInt(_id, "equipid4");
        equipmentIds.Add(nEquip);
        nEquip = StaticEquipment_set.Instance().getInt(_id, "equipid5");
        equipmentIds.Add(nEquip);
        nEquip = StaticEquipment_set.Instance().getInt(_id, "equipid6");
        equipmentIds.Add(nEquip);

        // Reads columns Function1 to Function3, giving exactly three tiers.
        for (int nFunction = 1; nFunction < 4; nFunction++)
        {
            int nPropID = StaticEquipment_set.Instance().getInt(_id, "Function" + nFunction);
            PropInfo propInfo = new PropInfo(nPropID);
            propsInfo.Add(propInfo);
        }
        // Owned pieces were just cleared, so this leaves dictProperty and buffIds empty until
        // pieces are added and it is called again.
        RefreshProperty();
    }

    //添加装备
    public void AddEquipment(int id)
    {
        // Duplicate ids are rejected with an error log, so each owned equipment id counts once.
        if (hasEquipment.Contains(id))
            Debug.LogError("please after remove id and add id!! has id :  " + id);
        else
            hasEquipment.Add(id);
    }

    //移除装备
    public void RemoveEquipment(int id)
    {
        if (hasEquipment.Contains(id))
            hasEquipment.Remove(id);
        else
            Debug.LogError("not find id " + id);
    }

    //刷新属性
    public void RefreshProperty()
    {
        // Without bonus entries (set id 0) the previous results are left as they are.
        if (propsInfo.Count < 1)
        {
            return;
        }
        dictProperty.Clear();
        buffIds.Clear();

        // Example: with 5 pieces owned, count > 1 and count > 3 hold but count > 5 does not, so
        // tiers 0 and 1 apply.
        int count = hasEquipment.Count;

        if (count > 1)
        {
            AddProperty(0);

            if (count > 3)
            {
                AddProperty(1);

                if (count > 5)
                {
                    AddProperty(2);
                }
            }

        }
    }

    //添加属性
    private void AddProperty(int index)
    {
        if (index < 0 || index >= propsInfo.Count)
        {
            Debug.LogError("index is error  " + index + "  count is " + propsInfo.Count);
            return;
        }

        PropInfo info = propsInfo[index];

		// Type 1000 entries store a buff id in their parameter, truncated to int, and add no stat.
		if (info.propType == 1000)
        {
            buffIds.Add((int)info.propValue);
            return;
        }

        // Tiers sharing a stat type add up; e.g. entries of 20 and 30 on one type give 50.
        if (dictProperty.ContainsKey(info.propType))
        {
            dictProperty[info.propType] = (float)dictProperty[info.propType] + info.propValue;
        }
        else
        {
            dictProperty.Add(info.propType, info.propValue);
        }
    }
    //获取套装装备名称
    public List<string> GetEquipmentNames()
    {
        List<string> eqNames = new List<string>();
        for (int i = 0; i < equipmentIds.Count; i++)
        {
            // Overseas builds read the set_EN column of the equipment table instead of name.
            string lantype = "name";
            if (GlobalData.bOverseas) lantype = "set_EN";
            string name = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), equipmentIds[i], lantype);
            eqNames.Add(name);
        }
        return eqNames;
    }

    //缓存
    private static EquipmentSet mEquipmentSet;

    /// <summary>
    /// 获取一个套装的static data
    /// </summary>
    /// <param name="id">套装ID</param>
    /// <returns></returns>
    public static EquipmentSet GetDatas(int id)
    {
        // Every call reuses one shared instance, so an object returned earlier is retargeted to
        // the new id and loses its owned pieces; callers should not keep it across calls.
        if (mEquipmentSet == null)
            mEquipmentSet = new EquipmentSet(id);
        else
            mEquipmentSet.SetTempleteId(id);
        return mEquipmentSet;
    }

    //获取战斗力
    public int GetFight()
    {
        int nFight = 0;
        // Same thresholds as RefreshProperty, with a count check on propsInfo before each index;
        // e.g. 4 pieces add the capacity of tiers 0 and 1.
        if (hasEquipment.Count > 1 && propsInfo.Count > 0)
        {
            nFight += propsInfo[0].fight;

            if (hasEquipment.Count > 3 && propsInfo.Count > 1)
            {
                nFight += propsInfo[1].fight;

                if (hasEquipment.Count > 5 && propsInfo.Count > 2)
                {
                    nFight += propsInfo[2].fight;
                }
            }
        }
        return nFight;
    }

    //获取属性
	private float GetProperty(GlobalDef.NewHeroProperty propertyType)
    {
		int type = (int)propertyType;
        // Stat types absent from the active bonuses read as 0.
        if (dictProperty.ContainsKey(type))
        {
            return (float)dictProperty[type];
        }
        return 0;
    }

	//获取套装生效的词条列表
	public List<PropInfo> GetCurPropInfoList()
	{
        m_curPropInfoList.Clear();
        // Works from the owned count directly, so it reflects AddEquipment and RemoveEquipment
        // without a RefreshProperty call.
        if (propsInfo.Count > 0)
        {
            int count = hasEquipment.Count;
            if (count > 1)
            {
                m_curPropInfoList.Add(propsInfo[0]);
            }
            if (count > 3)
            {
                m_curPropInfoList.Add(propsInfo[1]);
            }
            if (count > 5)
            {
                m_curPropInfoList.Add(propsInfo[2]);
            }
        }
        return m_curPropInfoList;
	}

    //加成属性信息
    public class PropInfo
    {
        /// <summary>
        /// Keeps only the function-table id; every property below rereads the static table on each
        /// access, and nothing is cached.
        /// </summary>
        public PropInfo(int _id)
        {
            this.id = _id;
        }

        public int id
        {
            get;
            private set;
        }
        //描述
        public string describe
        {
            get
            {
                return TextDataManager.GetStrFromStaticData(StaticSet_function.Instance(), id, "describe");
            }
        }
        //属性类型
		public int propType
        {
            get
            {
				return StaticSet_function.Instance().getInt(id, "type");
            }
        }
        //属性值
        public float propValue
        {
            get
            {
                return StaticSet_function.Instance().getFloat(id, "parameter");
            }
        }
        //加成战斗力
        public int fight
        {
            get
            {
                return StaticSet_function.Instance().getInt(id, "capacity");
            }
        }
        
        //触发的不同伤害属性 --词条不识相关
        public int att_type
        {
            // Positive values are turned into AttributeData entries by
            // EquipmentSets.GetCurAttribute.
            get
            {
                return StaticSet_function.Instance().getInt(id, "type1");
            }
        }
        public float att_param1
        {
            get
            {
                return StaticSet_function.Instance().getFloat(id, "parameter1");
            }
        }
        public float att_param2
        {
            get
            {
                return StaticSet_function.Instance().getFloat(id, "parameter2");
            }
        }
        public float att_param3
        {
            get
            {
                return StaticSet_function.Instance().getFloat(id, "parameter3");
            }
        }
    }
}
