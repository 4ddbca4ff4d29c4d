using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UserPro = GlobalDef.UserPro;

//主角技能存档: 全部技能等级和装备中的4个技能
public class HeroSkillDataSource
{
    private static HeroSkillDataSource mInstance;
    public static HeroSkillDataSource instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new HeroSkillDataSource();
            }
            return mInstance;
        }
    }

    public const int EQUIP_SKILL_NUM = 4;

    public SkillUpgradeController2 uiMng;
    public Dictionary<int, ObscuredInt> AllHeroSkill = new Dictionary<int, ObscuredInt>();
    public List<int> EquipSkill = new List<int>();
    public bool bIsEquipSkillUpgradeStateDirty = true;

    //新玩家: 前4个初始技能已学会并装备, 其余待学习
    public void LoadInitData()
    {
        InitData init = InitData.instance();
        int[] skills = { init.initSkill_1, init.initSkill_2, init.initSkill_3, init.initSkill_4,
            init.initSkill_5, init.initSkill_6, init.initSkill_7, init.initSkill_8 };
        AllHeroSkill.Clear();
        EquipSkill.Clear();
        for (int i = 0; i < skills.Length; i++)
        {
            if (skills[i] <= 0)
            {
                continue;
            }
            // The first four configured skills start at level 1 and are equipped. The rest are
            // stored at level 0. A zero id is skipped, so the later equipped ids shift left.
            AllHeroSkill[skills[i]] = i < EQUIP_SKILL_NUM ? 1 : 0;
            if (i < EQUIP_SKILL_NUM)
            {
                EquipSkill.Add(skills[i]);
            }
        }
        // EquipSkill always ends with at least four entries, padded with 0 for empty slots.
        while (EquipSkill.Count < EQUIP_SKILL_NUM)
        {
            EquipSkill.Add(0);
        }
        bIsEquipSkillUpgradeStateDirty = true;
    }

    public void LoadData()
    {
        string keyAll = UserDataDef.UserProName[(int)UserPro.PRO_ALL_SKILL_DATA];
        string keyEquip = UserDataDef.UserProName[(int)UserPro.PRO_CUR_USE_SKILL_DATA];
        // Only a missing all-skill key triggers the new-player defaults. A missing equip key alone
        // just leaves four empty slots.
        if (!PlayerPrefsX.hasKey(keyAll))
        {
            LoadInitData();
            return;
        }
        AllHeroSkill.Clear();
        int[] arr = PlayerPrefsX.GetIntArray(keyAll);
        // The array is read as (id, level) pairs. A trailing odd value is ignored, and a duplicate
        // id keeps its last level.
        for (int i = 0; i + 2 <= arr.Length; i += 2)
        {
            AllHeroSkill[arr[i]] = arr[i + 1];
        }
        EquipSkill.Clear();
        if (PlayerPrefsX.hasKey(keyEquip))
        {
            // A saved list longer than four is kept as is, because it is only padded, never
            // trimmed.
            EquipSkill.AddRange(PlayerPrefsX.GetIntArray(keyEquip));
        }
        while (EquipSkill.Count < EQUIP_SKILL_NUM)
        {
            EquipSkill.Add(0);
        }
        bIsEquipSkillUpgradeStateDirty = true;
    }

    //每个技能2个int: 技能ID, 等级
    public void SaveData()
    {
        List<int> data = new List<int>();
        foreach (KeyValuePair<int, ObscuredInt> pair in AllHeroSkill)
        {
            data.Add(pair.Key);
            data.Add(pair.Value);
        }
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_ALL_SKILL_DATA], data.ToArray());
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_CUR_USE_SKILL_DATA], EquipSkill.ToArray());
    }

    public void SaveSkillLevelByID(int skillID, int level)
    {
        AllHeroSkill[skillID] = level;
        SaveData();
    }

    public void SaveEquipSkillList(List<int> list)
    {
        EquipSkill.Clear();
        EquipSkill.AddRange(list);
        SaveData();
    }

    //下一级未到顶, 主角等级够, 钱够
    public bool CheckSkillCanUpgrade(int skillID, int level)
    {
        CostParam cost = SkillUpgradeCostData.GetData(skillID, level, true);
        if (cost.IsMax() || UserData.instance.level < cost.unlockLevel)
        {
            return false;
        }
        // A positive money1 means the cost is in gold; otherwise diamonds are compared with
        // money2.
        if (cost.money1 > 0)
        {
            return (int)UserData.instance.gold >= cost.money1;
        }
        return (int)UserData.instance.diamond >= cost.money2;
    }

    public bool CheckEquipSkillUpgrade()
    {
        for (int i = 0; i < EquipSkill.Count; i++)
        {
            ObscuredInt level;
            // Empty slots and skill ids not in AllHeroSkill are skipped.
            if (EquipSkill[i] > 0 && AllHeroSkill.TryGetValue(EquipSkill[i], out level) && CheckSkillCanUpgrade(EquipSkill[i], level))
            {
                return true;
            }
        }
        return false;
    }
}
