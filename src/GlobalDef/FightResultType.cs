/*
 * Fight outcome: success is 0, the default value, and failure is 1.
 */
namespace GlobalDef
{
    public enum FightResultType
    {
        FIGHT_SUCCESS=0,
        FIGHT_FAILED
    }
}
