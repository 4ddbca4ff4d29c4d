/*
 * Card kinds numbered from 0; COUNT is 2, the number of card kinds.
 */
namespace GlobalDef
{
    public enum DiamondCardType
    {
        //月卡
        MONTH = 0,

        //永久卡
        FOREVER,

		COUNT
    }
}
