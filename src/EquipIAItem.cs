/// <summary>
/// Looks up an equipment item's stat values. Per-step base stats come from the StaticEquipment row
/// of templateID, and added stats come from the row numbered by star in the enhancement-attribute
/// table. parseData sets the id and star and checks setID; a non-zero setID switches every add_
/// property to its "1"-suffixed column. GetData hands out one shared instance and re-parses it on
/// each call.
/// </summary>
public class EquipIAItem : BaseItem
{
    private StaticEquipment datas
    {
        get
        {
            return StaticEquipment.Instance();
        }
    }
    private StaticEquip_intensify_attribute stepDatas
    {
        get
        {
            return StaticEquip_intensify_attribute.Instance();
        }
    }
    public int attack
    {
        get
        {
            // Base step stats are read on every access, so they follow whatever templateID the
            // latest parseData set.
            return datas.getInt(templateID, "att_step");
        }
    }
    public int def
    {
        get
        {
            return datas.getInt(templateID, "def_step");
        }
    }
    public int hp
    {
        get
        {
            return datas.getInt(templateID, "hp_step");
        }
    }
    public int sp
    {
        get
        {
            return datas.getInt(templateID, "sp_step");
        }
    }
    public float hit
    {
        get
        {
            return datas.getFloat(templateID, "hit_step");
        }
    }
    public float endure
    {
        get
        {
            return datas.getFloat(templateID, "endure_step");
        }
    }
    public float crit
    {
        get
        {
            return datas.getFloat(templateID, "crit_step");
        }
    }
    public float dodge
    {
        get
        {
            return datas.getFloat(templateID, "dodge_step");
        }
    }

    //添加的血量
    public int add_hp
    {
        // The enhancement table is keyed by star, not by equipment id: star 3 on a set item reads
        // add_hp1 from row 3.
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_hp1");
            }
            else
            {
                return stepDatas.getInt(star, "add_hp");
            }
        }
    }
    //添加的攻击力
    public int add_att
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_att1");
            }
            else
            {
                return stepDatas.getInt(star, "add_att");
            }
        }
    }
    //添加的防御力
    public int add_def
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_def1");
            }
            else
            {
                return stepDatas.getInt(star, "add_def");
            }
        }
    }
    //添加的术力
    public int add_sp
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_sp1");
            }
            else
            {
                return stepDatas.getInt(star, "add_sp");
            }
        }
    }
    //添加的命中
    public int add_hit
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_hit1");
            }
            else
            {
                return stepDatas.getInt(star, "add_hit");
            }
        }
    }
    //添加的耐力
    public int add_endure
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_endure1");
            }
            else
            {
                return stepDatas.getInt(star, "add_endure");
            }
        }
    }
    //添加的暴击率
    public int add_crit
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_crit1");
            }
            else
            {
                return stepDatas.getInt(star, "add_crit");
            }
        }
    }
    //添加的闪避率
    public int add_dodge
    {
        get
        {
            if (isSet)
            {
                return stepDatas.getInt(star, "add_dodge1");
            } else
            {
                return stepDatas.getInt(star, "add_dodge");
            }
        }
    }


    private bool isSet;
    /// <summary>
    /// Stays at row 1 until parseData sets it.
    /// </summary>
    private int star = 1;
    public void parseData(int equipId, int star)
    {
        // Must run before any stat is read; the setID check on the equipment row decides isSet.
        templateID = equipId;
        this.star = star;
        isSet = datas.getInt(equipId, "setID") != 0;
    }


    private static EquipIAItem mInstance;

    public static EquipIAItem GetData(int equipId, int star)
    {
        // Every call returns the same object, refilled for the given id and star, so a reference
        // kept from an earlier call shows the latest call's values. Read what is needed before
        // calling again.
        if (mInstance == null)
        {
            mInstance = new EquipIAItem();
        }   

        mInstance.parseData(equipId, star);
        return mInstance;
    }

}
