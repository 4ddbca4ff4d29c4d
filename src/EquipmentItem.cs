/*
 * Wraps one piece of equipment's saved level, experience and polish (step) level, and exposes its
 * static table fields by template id. Every experience change goes through the exp setter, which
 * calls CheckUpgrade to turn experience into levels. Levels are capped by a global maximum and by
 * twice the main hero's level, and each change refreshes properties and raises events. Static
 * helpers preview added experience on a throwaway copy made with the (id, level, exp) constructor,
 * which skips property refresh. UI code subscribes through Login/Logout pairs, and each Login
 * invokes the handler once at once with the current value.
 */
using System.Linq;
using GlobalDef;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipmentItem : BaseItem
{
    /// <summary>
    /// Upper bound for stepLevel: the setter clamps into 0..10, and IsMaxStepLevel and CanStep
    /// compare against it.
    /// </summary>
    private const int maxStepLevel = 10;

    #region Data

    /// <summary>
    /// Saved state behind enhanceLevel, exp and stepLevel; all their setters write straight into
    /// it.
    /// </summary>
    private LocalEquipData localData;
    public EquipProperty proptys;
    /// <summary>
    /// Set only by the (id, level, exp) constructor; when true, level and step changes skip
    /// Refresh, since that constructor never builds proptys.
    /// </summary>
    private bool isTestData = false;
    /// <summary>
    /// Set by CheckUpgrade when a level-up would pass twice the main hero's level; read by the
    /// static IsOutOfLevel preview.
    /// </summary>
    private bool outOfLevel = false;
    /// <summary>
    /// Highest zero-based enhance level: the global parameter minus one, because showLevel adds one
    /// back.
    /// </summary>
    private int m_maxLevel = 0;

    public EquipmentItem()
    {
        m_maxLevel = StaticGlobal_parameter.Instance().getInt(850026, "parameter") - 1;
    }
    public EquipmentItem(LocalEquipData data)
    {
        this.localData = data;
        this.templateID = data.id;
        // Only this constructor builds proptys, so Refresh, fight and CalcEquipFighting need an
        // item made this way.
        proptys = new EquipProperty(this);
        m_maxLevel = StaticGlobal_parameter.Instance().getInt(850026, "parameter") - 1;
    }
    public EquipmentItem(int id, int level, int exp)
    {
        localData = new LocalEquipData(id, level, exp, 0);
        this.templateID = id;
        isTestData = true;
        m_maxLevel = StaticGlobal_parameter.Instance().getInt(850026, "parameter") - 1;
    }

    public static bool HasItem(int _id)
    {
        return StaticEquipment.Instance().HasData(_id);
    }


    //强化等级
    public ObscuredInt enhanceLevel
    {
        get { return localData.level; }
        // A real change is clamped to maxLevel, refreshes properties unless this is a preview
        // copy, then reports the one-based showLevel; assigning the current value does nothing.
        private set
        {
            if (value != localData.level)
            {
                localData.level = value;
                if (maxLevel < localData.level) { localData.level = (int)(maxLevel); }
                if (!isTestData){ Refresh(); }
                if (eventOnLevel != null){ eventOnLevel(showLevel); }
            }
        }
    }

    //打磨等级
    public ObscuredInt stepLevel
    {
        get { return localData.stepLevel; }
        set
        {
            // Clamping comes before the change check, so 12 becomes 10 and -1 becomes 0, and a
            // clamped value equal to the current one raises no event.
            if (value < 0) { value = 0; }
            if (value > maxStepLevel) { value = maxStepLevel; }
            if (localData.stepLevel != value)
            {
                localData.stepLevel = value;
                if (!isTestData){ Refresh(); }
                if (eventOnStepLevel != null) { eventOnStepLevel(value); }
            }
        }
    }

    /// <summary>
    /// Sums every base property and every quality property, each weighted by a per-type global
    /// factor from AddFightingValue, then truncates the total to int.
    /// </summary>
    public int CalcEquipFighting()
    {
        float fight = 0;
        for (int i = 0; i < proptys.baseProps.Count; i++)
        {
            int t = proptys.baseProps.ElementAt(i ).Key;
            float f = proptys.baseProps.ElementAt(i).Value;
            fight += AddFightingValue(t, f);
        }
        for (int i = 0; i < proptys.inctQualityProp.Count; i++)
        {
            int t = proptys.inctQualityProp.ElementAt(i).key;
            // Quality property values are truncated to int before weighting.
            int v = (int)proptys.inctQualityProp[i].value;
            fight += AddFightingValue(t, v);
        }

        return (int)fight;
    }

    /// <summary>
    /// Multiplies the value by the global weight for the listed type codes; any other type adds 0
    /// to the total.
    /// </summary>
    float  AddFightingValue( int type,float value)
    {
        switch (type)
        {
            case 2:   
            return value * StaticGlobal_parameter.Instance().getFloat(850103, "parameter");
            
            case 0:
            return value * StaticGlobal_parameter.Instance().getFloat(850104, "parameter");
            
            case 1:
            return value * StaticGlobal_parameter.Instance().getFloat(850105, "parameter");
           
            case 25:
            return value * StaticGlobal_parameter.Instance().getFloat(850108, "parameter");
           
            case 18:
            return value * StaticGlobal_parameter.Instance().getFloat(850111, "parameter");
           
            case 19:
            return value * StaticGlobal_parameter.Instance().getFloat(850112, "parameter");
           
            case 16:
            return value * StaticGlobal_parameter.Instance().getFloat(850113, "parameter");
           
            default:
            return 0;
            
        }

    }

    #endregion

    #region Enhance

    public ObscuredInt exp
    {
        get { return localData.exp; }
        private set
        {
            // Runs only on an actual change. At or above maxLevel the level is pinned and exp
            // capped at the current requirement, so the bar shows full. Below it, CheckUpgrade
            // spends exp on levels, and Refresh plus the level event run only if the level moved.
            // The exp event fires last with the remaining exp and the current requirement.
            if (localData.exp != (int)value)
            {
                localData.exp = (int)value;
                if (enhanceLevel >= maxLevel)
                {
                    enhanceLevel = maxLevel;
                    if (localData.exp > infoEnhance.expByUpgrade)
                    {
                        localData.exp = infoEnhance.expByUpgrade;
                    }
                }
                else
                {
                    // The old level is kept because CheckUpgrade writes localData.level directly,
                    // bypassing the enhanceLevel setter's refresh and event.
                    int buff = enhanceLevel;
                    CheckUpgrade();
                    if (buff != enhanceLevel)
                    {
                        if (eventOnLevel != null) { eventOnLevel(showLevel); }
                        if (!isTestData) { Refresh(); }
                    }
                }
                if (eventOnEXP != null) { eventOnEXP(localData.exp, infoEnhance.expByUpgrade); }
            }
        }
    }

    /// <summary>
    /// enhanceLevel is zero-based, so level 0 displays as 1.
    /// </summary>
    public int showLevel { get { return enhanceLevel + 1; } }

    /// <summary>
    /// Recursively spends exp on levels, and infoEnhance reparses for the new level on each pass.
    /// With requirements 100 then 150 and exp 300, pass one leaves 200 at level+1, pass two leaves
    /// 50 at level+2, and pass three stops. If showLevel passes twice the hero level, the level
    /// becomes heroLevel*2-1 (showLevel heroLevel*2) with exp filled to the requirement. At max
    /// level, exp becomes 0.
    /// </summary>
    private void CheckUpgrade()
    {
        // Cleared on every pass, so only the pass that ends the recursion decides the flag.
        outOfLevel = false;
        if (localData.exp >= infoEnhance.expByUpgrade)
        {
            localData.exp -= infoEnhance.expByUpgrade;
            localData.level += 1;
            int heroLevel = (int)HeroManager.instance.getMainHero().level;
            if (IsOutOfLevel(showLevel))
            {
                localData.level = heroLevel * 2 - 1;
                localData.exp = infoEnhance.expByUpgrade;
                outOfLevel = true;
            }
            else if (IsMaxLevel())
            {
                localData.exp = 0;
            }
            else
            {
                CheckUpgrade();
            }
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// proptys is rebuilt before eventRefresh fires, so listeners read the updated values.
    /// </summary>
    private void Refresh()
    {
        proptys.Refresh();
        if (eventRefresh != null) { eventRefresh(); }
    }

    public delegate void DelOnEXPChange(int cur, int max);
    public delegate void DelOnLevel(int level);
    public delegate void DelOnPropertyChange();

    #endregion

    #region Funcs

    /// <summary>
    /// Checks gold and then diamonds, returning the first currency that is short without spending
    /// anything. Otherwise it deducts both, adds exp through the setter (which may level up),
    /// counts daily task 5 and an "equipStrengthen" record, and returns MONEY_NONE.
    /// </summary>
    public GlobalDef.MoneyType EnhanceEquip(int coin, int gem, int gainExp)
    {
        if (!DataTools.HasMoney(MoneyType.MONEY_GOLD, coin))
        {
            return MoneyType.MONEY_GOLD;
        }
        if (!DataTools.HasMoney(MoneyType.MONEY_DIAMOND, gem))
        {
            return MoneyType.MONEY_DIAMOND;
        }
        float timeSpan = Time.realtimeSinceStartup;
        UserData.instance.subMoney(MoneyType.MONEY_GOLD, coin);
        UserData.instance.subMoney(MoneyType.MONEY_DIAMOND, gem);
        exp += gainExp;
        DailyTaskDataManager.instance.DoDailyTask (5, 1);

        DataStatistics.instance.AddRecord("equipStrengthen",1);
        DataStatistics.instance.SaveLocalData();
        return MoneyType.MONEY_NONE;
    }

    /// <summary>
    /// Adds the target's inheritExp to this item, then resets the target to level 0 with no exp.
    /// inheritExp is read before the reset, so the full value moves across. It is refused when the
    /// target is this item or has neither level nor exp.
    /// </summary>
    public bool InheritEquip(EquipmentItem target)
    {
        if (target != this && CanInherit(target))
        {
            this.exp += target.inheritExp;
            target.exp = 0;
            target.enhanceLevel = 0;
            return true;
        }
        return false;
    }

    private int maxLevel
    {
        get { return m_maxLevel; }
    }

    public bool IsMaxLevel()
    {
        return enhanceLevel >= maxLevel;
    }

    public bool IsMaxStepLevel()
    {
        return stepLevel >= maxStepLevel;
    }

    public bool CanStep()
    {
        // Polishing needs more than three stars and a step level below 10.
        return (star > 3) && (!IsMaxStepLevel());
    }

    /// <summary>
    /// Fraction of the current level's requirement already filled; for example, 30 of 120 gives
    /// 0.25.
    /// </summary>
    public float GetEXPPercent()
    {
        return (localData.exp * 1.0f) / infoEnhance.expByUpgrade;
    }

    public bool IsHighLevel()
    {
        // True once showLevel reaches twice the main hero's level, the ceiling CheckUpgrade
        // enforces.
        return showLevel >= HeroManager.instance.getMainHero().level * 2;
    }

    public void TestAddExp(int addExp)
    {
        this.exp += addExp;
    }

    #endregion

    #region static Funcs

    /// <summary>
    /// The preview helpers copy template, level and exp into a copy without properties, add exp
    /// through the normal setter and read the result, leaving item unchanged.
    /// </summary>
    public static bool IsOutOfLevel(EquipmentItem item, int addExp)
    {
        EquipmentItem target = new EquipmentItem(item.templateID, item.enhanceLevel, item.exp);
        target.exp += addExp;
        return target.outOfLevel;
    }

    public static bool IsHighLevel(EquipmentItem item, int addExp)
    {
        EquipmentItem target = new EquipmentItem(item.templateID, item.enhanceLevel, item.exp);
        target.exp += addExp;
        return target.IsHighLevel();
    }

    public static bool IsMaxLevel(EquipmentItem item, int addExp)
    {
        EquipmentItem target = new EquipmentItem(item.templateID, item.enhanceLevel, item.exp);
        target.exp += addExp;
        return target.IsMaxLevel();

    }

    public static bool CanInherit(EquipmentItem item)
    {
        if (item != null)
        {
            if (item.enhanceLevel > 0) { return true; }
            if (item.exp > 0) { return true; }
        }
        return false;
    }

    /// <summary>
    /// True only when adding all exp reported by EquipMatItem.GetAllExp would raise the displayed
    /// level; false for null or max-level items.
    /// </summary>
    public static bool CanEnhanceLevel(EquipmentItem item)
    {
        if (item == null) { return false; }
        if (item.IsMaxLevel()) { return false; }
        bool can = false;
        EquipmentItem beforeItem = new EquipmentItem(item.templateID,item.enhanceLevel,item.exp);
        beforeItem.exp += EquipMatItem.GetAllExp();
        if (beforeItem.showLevel > item.showLevel)
        {
            can = true;
        }
        return can;

    }

    public static EquipmentItem GetAfterEnhance(EquipmentItem item, int addExp)
    {
        if (item == null) { return null;}
        // Unlike the preview helpers, this builds a full item with proptys, so the copy's
        // properties reflect the added exp; the copy starts at stepLevel 0.
        EquipmentItem afterItem = new EquipmentItem(new LocalEquipData(item.templateID, item.enhanceLevel, item.exp,0));
        afterItem.exp += addExp;
        return afterItem;   
    }

    public static bool IsOutOfLevel( int showLevel)
    {
        // For a hero at level 20, showLevel 41 is out of level and 40 is not.
        return showLevel > HeroManager.instance.getMainHero().level * 2;
    }

    #endregion

    #region Static Datas

    /// <summary>
    /// Every table getter below looks up templateID here, so changing templateID changes every
    /// value they return.
    /// </summary>
    StaticEquipment datas
    {
        get { return StaticEquipment.Instance(); }
    }

    public string icon
    {
        get { return datas.getStr(templateID, "icon"); }
    }

    public string name
    {
        get { return TextDataManager.GetStrFromStaticData(datas, templateID, "name"); }
    }

    public string resname
    {
        get { return datas.getStr(templateID, "resname"); }
    }

    //装备类型 武器、衣服、鞋子、头盔、项链、戒指
    public int equiptype
    {
        get { return datas.getInt(templateID, "equitype"); }
    }


    public GlobalDef.EquipmentTpye e_Type { get { return (GlobalDef.EquipmentTpye)equiptype; } }
    //这件武器需要哪种职业佩戴
    public GlobalDef.EquipNeedRoleType weaponType { get { return e_Type == EquipmentTpye.E_WEAPON ? (GlobalDef.EquipNeedRoleType)datas.getInt(templateID, "weapon_type") : EquipNeedRoleType.E_NON; } }

    //需要等级
    public int needlv { get { return datas.getInt(templateID, "needlv"); } }

    //品级  白绿蓝紫金橙红
    public int quality { get { return datas.getInt(templateID, "quality"); } }

    //星级
    public int star { get { return datas.getInt(templateID, "star"); } }

    //攻击间隔
    public int atkspeed { get { return datas.getInt(templateID, "atkspeed"); } }

    //出售价格1
    public int sellprice1 { get { return datas.getInt(templateID, "sellprice1"); } }
    //出售价格2
    public int sellprice2 { get { return datas.getInt(templateID, "sellprice2"); } }
    //出售价格3
    public int sellprice3 { get { return datas.getInt(templateID, "sellprice3"); } }
    //出售价格系数
    public int sellsystem { get { return datas.getInt(templateID, "sell2system"); } }

    //装备描述
    public string description { get { return TextDataManager.GetStrFromStaticData(datas, templateID, "description"); } }

    //初始属性1
    public int base1 { get { return datas.getInt(templateID, "base1"); } }
    public float base_value1 { get { return datas.getFloat(templateID, "base_value1"); } }
    //解锁等级
    public int base1_lv { get { return datas.getInt(templateID, "base1_lv"); } }

    //初始属性2
    public int base2 { get { return datas.getInt(templateID, "base2"); } }
    public float base_value2 { get { return datas.getFloat(templateID, "base_value2"); } }
    //解锁等级
    public int base2_lv { get { return datas.getInt(templateID, "base2_lv"); } }

    //强化成长描述
    public string growDesc { get { return TextDataManager.GetStrFromStaticData(datas, templateID, "grow_description"); } }

    //套装ID
    public int equipmentSetId { get { return datas.getInt(templateID, "setID"); } }
    //装备属性
    public int typeProperty { get { return datas.getInt(templateID, "type1"); } }


    /// <summary>
    /// Reused across calls and reparsed on every access with the current level and star, so
    /// infoEnhance always describes the present level.
    /// </summary>
    EquipIEItem mEquipIEItem = null;
    //装备强化信息
    public EquipIEItem infoEnhance
    {
        get
        {
            if (mEquipIEItem == null) { mEquipIEItem = new EquipIEItem(); }
            mEquipIEItem.ParseData(enhanceLevel, star);
            return mEquipIEItem;
        }
    }

	private static EquipmentItem mInstance = null;
    /// <summary>
    /// Returns one shared instance and reassigns its templateID on each call, so a reference kept
    /// from an earlier call then reads the new template's data.
    /// </summary>
    public static EquipmentItem GetData(int templateID)
    {
		if (mInstance == null) {
			mInstance = new EquipmentItem (new LocalEquipData (templateID, 0, 0, 0));
		}
		mInstance.templateID = templateID;
        return mInstance;
    }

    //被强化的话返还的exp值
    public int inheritExp
    {
        get
        {
            // floor((exp + expByLevel) * rate): with exp 40, expByLevel 960 and rate 0.8, the
            // result is 800.
            int total = exp + infoEnhance.expByLevel;
            float rate =StaticGlobal_parameter.Instance().GetParam(850001);
			int returnValue = Mathf.FloorToInt(total * rate);
			return returnValue;
        }
    }

    public int inheritCost
    {
        get
        {
            int a = (int)StaticGlobal_parameter.Instance().GetParam(850065);
            int b = (int)StaticGlobal_parameter.Instance().GetParam(850066);
            // Linear in level with a floor of 5; for a=10 and b=20, level 1 gives -10, which is
            // raised to 5.
            int cost = enhanceLevel * a - b;
            cost = Mathf.Max(5, cost);
            return cost;

        }
    }

    //打磨
    public int stepCost
    {
        get
        {
            // A base cost plus a per-step increment times the current stepLevel.
            float a = StaticGlobal_parameter.Instance().GetParam(850105);
            float b = StaticGlobal_parameter.Instance().GetParam(850106) * stepLevel;
            return (int)(a + b);
        }
    }


    public int fight
    {
        get
        {
            // Combines eight properties through GlobalFunc.CalcFight; this is separate from the
            // weighted sum in CalcEquipFighting.
            return GlobalFunc.CalcFight(
            proptys[NewHeroProperty.PRO_ATTACK_INIT],
            proptys[NewHeroProperty.PRO_DEF_INIT],
            proptys[NewHeroProperty.PRO_HP],
            proptys[NewHeroProperty.PRO_HIT],
            proptys[NewHeroProperty.PRO_ENDURE],
            proptys[NewHeroProperty.PRO_CRIT],
            proptys[NewHeroProperty.PRO_DODGE],
            proptys[NewHeroProperty.PRO_SP]);
        }
    }

    #endregion

    #region CallBack Events

    //屏幕Item熔炼EXP刷新
    event DelOnEXPChange eventOnEXP;
    event DelOnLevel eventOnLevel;
    //背包 显示 打磨等级
    event DelOnLevel eventOnStepLevel;
    event DelOnPropertyChange eventRefresh;

    #endregion

    #region 通过累加属于 完成打磨等级

    /// <summary>
    /// Consumes an item of the same template: its exp plus its expByLevel go into this item, it is
    /// removed from the equipment bag, and stepLevel rises by one (clamped at 10). Any other
    /// template returns false and changes nothing.
    /// </summary>
    public bool AddStepLevel(EquipmentItem target)
    {
		if (target.templateID == templateID)
        {
            exp += target.exp + target.infoEnhance.expByLevel;
            BagManager.instance.getEquipmentBag().RemoveItem(target);
            stepLevel++;
            return true;
        }
        return false;
    }

    public void TestAddLevel()
    {
        // The test helpers persist bag type 1 and the main hero after changing the level.
        enhanceLevel++;
        BagManager.instance.saveByType(1);
        HeroManager.instance.saveMainHero();
    }

    public void TestAddStepLevel()
    {
        stepLevel++;
        Debug.Log("step level ++");
        BagManager.instance.saveByType(1);
        HeroManager.instance.saveMainHero();

    }

    #endregion

    #region Event Login&Logout


    /// <summary>
    /// Each Login subscribes the handler and calls it once at once, so a new view shows current
    /// values without waiting for a change.
    /// </summary>
    public void LoginEventOnEXP(DelOnEXPChange method)
    {
        eventOnEXP += method;
        method(exp, infoEnhance.expByUpgrade);

    }
    public void LogoutEventOnExp(DelOnEXPChange method)
    {
        eventOnEXP -= method;
    }

    public void LoginEventRefresh(DelOnPropertyChange method)
    {
        eventRefresh += method;
        method();
    }

    public void LogoutEventRefresh(DelOnPropertyChange method)
    {
        eventRefresh -= method;
    }

    public void LoginEventOnLevel(DelOnLevel method)
    {
        eventOnLevel += method;
        method(showLevel);
    }
    public void LogoutEventOnLevel(DelOnLevel method)
    {
        eventOnLevel -= method;
    }

    public void LoginEventOnStepLevel(DelOnLevel method)
    {
        eventOnStepLevel += method;
        method(stepLevel);
    }
    public void LogoutEventOnStepLevel(DelOnLevel method)
    {
        eventOnStepLevel -= method;
    }
    #endregion

}
