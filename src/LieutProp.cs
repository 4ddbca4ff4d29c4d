using UnityEngine;

//图鉴加成: 图鉴表中阵营行(10000+阵营)或兵种行(10000+兵种*100)的属性, 按星级倍增
public class LieutProp
{
    public GlobalDef.NewHeroProperty pType;
    public float value;
    //受益对象, 小黑帝表示主角
    public GlobalDef.LieutPropTarget target;

    public void CalcByCamp(int camp, int star)
    {
        Calc(10000 + camp, star);
    }

    public void CalcByHeroType(int heroType, int star)
    {
        // For example, hero type 2 reads row 10200.
        Calc(10000 + heroType * 100, star);
    }

    private void Calc(int id, int star)
    {
        StaticIllustrated table = StaticIllustrated.Instance();
        int type = table.getInt(id, "pro_type");
        float v = table.getFloat(id, "value");
        pType = (GlobalDef.NewHeroProperty)Mathf.Max(0, type);
        target = (GlobalDef.LieutPropTarget)table.getInt(id, "target");
        // A negative pro_type or value gives 0. Otherwise the value is scaled by star, e.g. 2.5 at
        // star 3 gives 7.5.
        value = (type >= 0 && v > 0) ? v * Mathf.Max(0, star) : 0;
    }
}
