/*
 * Hero entry whose icon, name, star, camp and hero type are read from StaticHero by template id.
 * Setting a different template id recalculates two LieutProp bonuses, one from camp and one from
 * hero type, both scaled by star and kept in props. GetData hands out one shared instance,
 * retargeting it to each requested template.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class HeroItem : BaseItem
{
    public bool isOpen = false;

    public bool isNew = false;

    public List<LieutProp> props = new List<LieutProp>();
    public LieutProp propByCamp;
    public LieutProp propByHeroType;
    bool isInit = false;

    public HeroItem(int id)
    {
        this.templateID = id;
    }

    /// <summary>
    /// Hides the base property so that changing the id runs RefreshProp; assigning the same id does
    /// nothing.
    /// </summary>
    new public ObscuredInt templateID
    {
        get { return base.templateID; }
        set
        {
            if (value != base.templateID)
            {
                base.templateID = value;
                RefreshProp();
            }
        }
    }

    StaticHero datas
    {
        get { return StaticHero.Instance(); }
    }

    public string icon
    {
        get { return datas.getStr(templateID, "icon"); }
    }

    public string name
    {
        get { return TextDataManager.GetStrFromStaticData(datas, templateID, "name"); }
    }

    public int star
    {
        get { return datas.getInt(templateID, "star"); }
    }

    void RefreshProp()
    {
        // The two props are created and added to the list once here; later refreshes recalculate
        // the same objects in place.
        if (!isInit)
        {
            propByCamp = new LieutProp();
            propByHeroType = new LieutProp();
            props.Add(propByCamp);
            props.Add(propByHeroType);
            isInit = true;
        }
        propByCamp.CalcByCamp(this.index_Camp,this.star);
        propByHeroType.CalcByHeroType(this.index_HeroType, this.star);
    }

    public int index_HeroType
    {
        get { return datas.getInt(templateID, "hero_type"); }
    }

    public int index_Camp
    {
        get { return datas.getInt(templateID, "camp"); }
    }

    public GlobalDef.HeroType hero_type
    {
        get { return (GlobalDef.HeroType)this.index_HeroType; }
    }

    public GlobalDef.CampType camp
    {
        get { return (GlobalDef.CampType)this.index_Camp; }
    }

    private static HeroItem mInstance;
    /// <summary>
    /// Every call returns the same object, so a reference taken earlier is switched to the new
    /// template too.
    /// </summary>
    public static HeroItem GetData(int templateId)
    {
        if (mInstance == null)
        {
            mInstance = new HeroItem(templateId);
        }
        else
        {
            mInstance.templateID = templateId;
        }
        return mInstance;
    }
}
