/*
 * Targets numbered 1 to 12: hero classes occupy 1 to 7, then camps Wei to Jin occupy 8 to 12.
 */
namespace GlobalDef
{
    public enum LieutPropTarget
    {
        XiaoHD = 1,
        Assassin,
        BraveWarrior,
        Spear,
        Archer,
        Adviser,
        Bachelor,
        Wei,
        Shu,
        Wu,
        Qun,
        Jin,
    }
}
