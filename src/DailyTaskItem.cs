/*
 * Progress record for one daily task, with counters and a finished flag held in anti-cheat
 * Obscured types.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct DailyTaskItem
{
    public int idx;
    public int templateID;
    public ObscuredInt total;
    public ObscuredInt cur;
    public ObscuredBool finished;
}
