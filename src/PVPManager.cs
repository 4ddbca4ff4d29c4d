using UnityEngine;

/// <summary>
/// 竞技场/掠夺对手：开战前服务器下发的敌方主角和战将，掠夺目标和能抢到的收集奖励
/// </summary>
public class PVPManager
{
    public static readonly PVPManager instance = new PVPManager();

    public HeroData enemyPlayer;
    public HeroData enemyGeneral;
    public int fightType;

    public int targetUid;
    /// <summary>
    /// Starts empty, so readers never see null before a plunder target is set.
    /// </summary>
    public int[] targetDungeonIds = new int[0];
    public int plunderGold;
    public int plunderGem;
    public int plunderEquipMat;

    public void SetData(HeroData player, HeroData general, int type)
    {
        enemyPlayer = player;
        enemyGeneral = general;
        fightType = type;
    }

    public void SetPlunderTargetUid(int uid)
    {
        targetUid = uid;
    }

    // 掠夺所得：对手这些副本的收集奖励
    public void SetPlunderTargetDungeon(int[] dungeonIds)
    {
        // The array is kept by reference and the totals are rebuilt from zero. A null array throws
        // in the loop below.
        targetDungeonIds = dungeonIds;
        plunderGold = 0;
        plunderGem = 0;
        plunderEquipMat = 0;
        foreach (int id in dungeonIds)
        {
            DungeonData data = DungeonDataManager.GetStaticData(id);
            // Each dungeon has three reward slots. Two dungeons with 100 gold each give
            // plunderGold 200.
            AddLoot(data.collect_reward_type1, data.collect_reward_num1);
            AddLoot(data.collect_reward_type2, data.collect_reward_num2);
            AddLoot(data.collect_reward_type3, data.collect_reward_num3);
        }
    }

    void AddLoot(int type, int num)
    {
        // Reward types other than gold, diamond and material are not counted.
        if (type == (int)DungeonCollectionData.CollectionType.COLLECTION_TYPE_GOLD)
            plunderGold += num;
        else if (type == GlobalDef.ItemDefine.ITEM_TYPE_DIAMOND)
            plunderGem += num;
        else if (type == GlobalDef.ItemDefine.ITEM_TYPE_MATERIAL)
            plunderEquipMat += num;
    }
}
