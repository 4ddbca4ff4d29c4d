using UnityEngine;
using System.Collections.Generic;
using ElvoFen;

// 街机排行榜，服务器下发
public class ArcadeRankManager
{
    static ArcadeRankManager instance = new ArcadeRankManager();

    public bool bEnterArcadeUI;
    public List<ArcadeRankItem> rankList = new List<ArcadeRankItem>();
    public ArcadeRankItem self;

    public static ArcadeRankManager Instance()
    {
        return instance;
    }

    // 联网时请求排行榜，回包后再打开街机界面
    public bool Request()
    {
        // Offline this sends nothing and returns false, so no reply will come.
        if (!GlobalData.bEnableNetwork)
            return false;
        HttpMsgHandler.SendGetArcadeRankReq();
        return true;
    }

    public void ParseNetData(MsgArcadeRankRep rep)
    {
        // The list is rebuilt from each reply.
        rankList.Clear();
        foreach (ArcadeRank rank in rep.rankList)
            rankList.Add(ToItem(rank));
        // When a reply has no self entry, the previous one is kept.
        if (rep.self != null)
            self = ToItem(rep.self);
    }

    static ArcadeRankItem ToItem(ArcadeRank rank)
    {
        ArcadeRankItem item = new ArcadeRankItem();
        item.uid = rank.uid;
        item.rank = rank.rank;
        item.area = rank.area;
        item.name = rank.name;
        item.score = rank.score;
        item.scoreLevel = rank.scoreLevel;
        item.cost = rank.cost;
        item.stage = rank.stage;
        item.skinId = rank.skinId;
        // The server field vip maps to vipLevel.
        item.vipLevel = rank.vip;
        item.head = rank.head;
        item.frame = rank.frame;
        return item;
    }
}
