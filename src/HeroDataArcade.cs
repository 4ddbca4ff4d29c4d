using UnityEngine;

//街机模式的角色: 只用表中属性和装备, 不带养成加成
public class HeroDataArcade : HeroData
{
    public int selectIdx;   // 选的第几个街机角色

    public HeroDataArcade()
    {
        bIsGeneral = false;
        cha_type = enCharacterType.CHAR_TYPE_MYPLAYER;
    }

    /// <summary>
    /// Empty on purpose, so no training, card or strengthen bonuses are added.
    /// </summary>
    protected override void AddExtraProperty()
    {
    }
}
