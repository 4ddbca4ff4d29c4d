using System.Collections.Generic;
using GlobalDef;
using UnityEngine;

//装备属性: 基础 + 强化成长 + 品质加成 + 打磨加成
public class EquipProperty
{
    public class QualityProp
    {
        public int key;
        public float value;
    }

    private EquipmentItem item;

    //初始属性
    public Dictionary<int, float> baseProps = new Dictionary<int, float>();
    //初始 + 强化
    public Dictionary<int, float> baseNEnahceProp = new Dictionary<int, float>();
    //品质加成
    public List<QualityProp> inctQualityProp = new List<QualityProp>();
    //打磨加成
    public Dictionary<int, float> stepProp = new Dictionary<int, float>();
    public float addPercentStepValue1;
    public float addPercentStepValue2;
    //总属性, 加到武将身上
    public Dictionary<int, float> dictProperty = new Dictionary<int, float>();

    public EquipProperty(EquipmentItem item)
    {
        this.item = item;
        Refresh();
    }

    /// <summary>
    /// A property the item does not give reads as 0.
    /// </summary>
    public float this[NewHeroProperty type]
    {
        get
        {
            float v;
            return dictProperty.TryGetValue((int)type, out v) ? v : 0;
        }
    }

    public void Refresh()
    {
        baseProps.Clear();
        baseNEnahceProp.Clear();
        inctQualityProp.Clear();
        stepProp.Clear();
        dictProperty.Clear();

        // base2 is dropped when it repeats base1's type, has a value of 0 or less, or is out of
        // range.
        AddBase(item.base1, item.base_value1);
        AddBase(item.base2, item.base_value2);

        //强化成长, 每级
        EquipIAItem ia = EquipIAItem.GetData(item.templateID, item.star);
        int level = item.enhanceLevel;
        foreach (var pair in baseProps)
        {
            // Growth is per enhance level: base 100, growth 5, level 10 gives 150.
            baseNEnahceProp[pair.Key] = pair.Value + Grow(ia, pair.Key) * level;
            //品质加成 (按星级, 套装另列)
            int add = QualityAdd(ia, pair.Key);
            // Only positive quality adds are listed; they are flat and not scaled by the step
            // percent.
            if (add > 0)
            {
                inctQualityProp.Add(new QualityProp { key = pair.Key, value = add });
            }
        }

        //打磨: 每级按百分比加成 初始+强化
        int step = item.stepLevel;
        StaticEquipment datas = StaticEquipment.Instance();
        // Negative table values count as 0; step 3 at 0.02 gives 0.06.
        addPercentStepValue1 = step * Mathf.Max(0, datas.getFloat(item.templateID, "step_percent1"));
        addPercentStepValue2 = step * Mathf.Max(0, datas.getFloat(item.templateID, "step_percent2"));
        if (step > 0)
        {
            int i = 0;
            foreach (var pair in baseNEnahceProp)
            {
                // The first property enumerated takes percent1 and every later one percent2; 150
                // at 0.06 adds 9.
                stepProp[pair.Key] = pair.Value * (i == 0 ? addPercentStepValue1 : addPercentStepValue2);
                i++;
            }
        }

        // The total adds base plus enhance, then step, then quality, summing any repeated keys.
        foreach (var pair in baseNEnahceProp)
        {
            AddTotal(pair.Key, pair.Value);
        }
        foreach (var pair in stepProp)
        {
            AddTotal(pair.Key, pair.Value);
        }
        foreach (QualityProp p in inctQualityProp)
        {
            AddTotal(p.key, p.value);
        }
    }

    void AddBase(int type, float value)
    {
        if (type >= 0 && type < (int)NewHeroProperty.MAX && value > 0 && !baseProps.ContainsKey(type))
        {
            baseProps[type] = value;
        }
    }

    void AddTotal(int type, float value)
    {
        float v;
        // A missing key leaves v at 0, so the first add simply stores the value.
        dictProperty.TryGetValue(type, out v);
        dictProperty[type] = v + value;
    }

    static float Grow(EquipIAItem ia, int type)
    {
        float v = 0;
        switch ((NewHeroProperty)type)
        {
            case NewHeroProperty.PRO_ATTACK_INIT: v = ia.attack; break;
            case NewHeroProperty.PRO_DEF_INIT: v = ia.def; break;
            case NewHeroProperty.PRO_HP: v = ia.hp; break;
            case NewHeroProperty.PRO_SP: v = ia.sp; break;
            case NewHeroProperty.PRO_HIT: v = ia.hit; break;
            case NewHeroProperty.PRO_ENDURE: v = ia.endure; break;
            case NewHeroProperty.PRO_CRIT: v = ia.crit; break;
            case NewHeroProperty.PRO_DODGE: v = ia.dodge; break;
        }
        // Negative growth counts as 0; properties not listed above never grow.
        return v > 0 ? v : 0;
    }

    static int QualityAdd(EquipIAItem ia, int type)
    {
        switch ((NewHeroProperty)type)
        {
            case NewHeroProperty.PRO_ATTACK_INIT: return ia.add_att;
            case NewHeroProperty.PRO_DEF_INIT: return ia.add_def;
            case NewHeroProperty.PRO_HP: return ia.add_hp;
            case NewHeroProperty.PRO_SP: return ia.add_sp;
            case NewHeroProperty.PRO_HIT: return ia.add_hit;
            case NewHeroProperty.PRO_ENDURE: return ia.add_endure;
            case NewHeroProperty.PRO_CRIT: return ia.add_crit;
            case NewHeroProperty.PRO_DODGE: return ia.add_dodge;
        }
        return 0;
    }
}
