/*
 * Adapts an EnemyProperty, bound to the StaticMonster table, to the CharacterData interface for
 * monsters. parseData must run first: it lets the base class parse, fills the property from the
 * template and then rebuilds the skill list from the property's skill ids. Most overrides forward
 * to property. Buff changes to attribute 25 also refresh the skill cooldowns.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterData : CharacterData
{
    protected EnemyProperty property;

    public MonsterData()
        : base()
    {
        property = new EnemyProperty();
        property.data = StaticMonster.Instance();
    }

    //解析数据
    public override void parseData(int templateId)
    {
        base.parseData(templateId);
        InitProperty(templateId);
        InitSkill();
    }

    // 属性初始化
    void InitProperty(int templateId)
    {
        property.parseData(templateId);
    }

    void InitSkill()
    {
        //必须清理，确保技能真正释放
        skillMrg.Clear();

        // Ids are de-duplicated and non-positive ids are skipped. For example, skill ids {5, 0, 5,
        // 7} create two active skills, 5 and 7, in that order.
        Dictionary<int, bool> tempDic = new Dictionary<int, bool>();
        int skillid = 0;

        for (int i = 0; i < property.skillid.Length; i++)
        {
            skillid = property.skillid[i];
            //不去初始化0技能 或已被初始化的技能ID,同一个技能只能被初始化一次
            if (skillid <= 0 || tempDic.ContainsKey(skillid))
            {
                continue;
            }
            tempDic.Add(skillid, true);

            SkillItem skillItem = new SkillItem(skillid);
            skillItem.active = true;
            skillMrg.Add(skillItem);
        }
    }

    #region 属性操作 
    //等级
    public override int GetLevel()
    {
        return property.level;
    }

    //当前属性值
    public override float getCurPro(int type)
    {
        return property.getCurPro(type);
    }

    //最大属性值
    public override float getMaxPro(int type)
    {
        return property.getMaxPro(type);
    }

    //设置当前属性值
    public override void setCurPro(int type, float value)
    {
        property.setCurPro(type, value);
    }

    //设置基础属性数值
    public override void setMaxPro(int type, float value)
    {
        property.setMaxPro(type, value);
    }

    //资源名称
    public override string GetResName()
    {
        return property.resname;
    }

    //获得头像资源
    public override string GetTipPicResName()
    {
        return property.tipResName;
    }

    //修改数值属性值加成数值 type:属性ID  num:加成数值  如10则表示增加生命值10点
    public override void addEffectProNum(int type, float num)
    {
        property.addEffectProNum(type, num);
        // Cooldowns are recomputed after the property change so they use the new buff totals.
        UpdateSkillCD(type);
    }

    //修改百分比属性的加成比例 type:属性ID  num:加成比例  如10则表示增加移动速度10%
    public override void addEffectProPercent(int type, float num)
    {
        property.addEffectProPercent(type, num);
        UpdateSkillCD(type);
    }

    //获得高级buff的百分比加成效果
    public override float getAddEffectPercent(int type)
    {
        return property.getAddEffectPercent(type);
    }

    //获得高级buff的数值加成效果
    public override float getAddEffectNum(int type)
    {
        return property.getAddEffectNum(type);
    }

    //添加这个方法用以特殊处理CD时间
    void UpdateSkillCD(int type)
    {
        // Only attribute type 25 triggers this. Every skill then gets the current percent and flat
        // bonus for that type through SetCDByBuff, and null entries are skipped.
        if (type == 25)
        {
            int nSkillCount = skillMrg.count();
            for (int i = 0; i < nSkillCount; ++i)
            {
                float flat = property.getAddEffectPercent(type);
                float baseValue = property.getAddEffectNum(type);

                SkillItem skillItem = skillMrg.getSkillByIdx(i);
                if (skillItem != null)
                {
                    skillItem.SetCDByBuff(flat, baseValue);
                }
            }
        }
    }

    #endregion

    #region 独立属性访问
    public override float GetIdleTimeBeforeAtk() { return property.idleTimeBeforeAtk; }
    public override float GetIdleTimeAfterAtk() { return property.idleTimeAfterAtk; }
    public override float GetMovDisAfterAtk() { return property.movDisAfterAtk; }

    public override float GetWalkDis() 
    {
        float _disMin = property.walkDisMin;
        float _disMax = property.walkDisMax;

        // The range is 0 to 99, so values 31 to 99 pick the maximum distance (69 percent) and
        // values 0 to 30 pick the minimum (31 percent).
        int _tempValue = Random.Range(0, 100);
        if (_tempValue > 30)
            return _disMax;

        return _disMin;
    }

    public override int GetDropCount() { return property.dropNum; }

    public override int GetExp() { return property.dropExp; }

    public override int GetFoodProbability() { return property.foodProbability; }
    public override int GetSoulProbability() { return property.soulProbability; }

    //随机掉落物品
    public override int RockDropItem()
    {
        return property.RockDropItem();
    }

    public override void refreshProperty()
    {
        // The order matters. Buff effects are cleared, the inherited refreshBufEffect re-adds them
        // from the buff manager, and defaultAddEffectProperty then runs on the rebuilt totals.
        property.ClearEffectPro();

        //生成buffManager里的buff属性
        refreshBufEffect();

        property.defaultAddEffectProperty();
    }

    /// <summary>
    /// animName is ignored, and every animation gets the property's single animSpeed.
    /// </summary>
    public override float GetAnimSpeed(string animName)
    {
        //先获得主角一般的速度，若技能动作需改变，需从EnemyProperty取值
        return property.animSpeed;
    }

    public override void refreshCurProperty()
    {
        //刷新当前属性
        property.InitCurData();
    }
    #endregion

}
