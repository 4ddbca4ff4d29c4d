/*
 * Replaces the stored rankings with a list received as ElvoFen.Rank, copying each entry into a
 * local Rank keyed by its zero-based position.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankDataManager
{
	public static readonly RankDataManager instance = new RankDataManager();
	
	public Dictionary<int, Rank> rankDataList = new Dictionary<int, Rank>();
	
	public void decode(List<ElvoFen.Rank> rankList)
	{
		rankDataList.Clear();
		
		for (int i=0; i<rankList.Count; i++)
		{
			Rank tRank = new Rank();
			tRank.uid = rankList[i].uid;
			tRank.username = rankList[i].username;
			tRank.fight = rankList[i].fight;
			tRank.star = rankList[i].star;
			tRank.weaponFight = rankList[i].weaponFight;
			tRank.stage = rankList[i].stage;
            tRank.score = rankList[i].score;
			
			tRank.vipLevel = rankList[i].vip;
			tRank.head = rankList[i].head;
			// A head or frame of zero or less is replaced by the default chosen from the entry's
			// VIP level.
			if (tRank.head <= 0)
			{
				tRank.head = HeadSetting.GetDefaultIconByVipLevel(tRank.vipLevel);
			}
			tRank.frame = rankList[i].frame;
			if (tRank.frame <= 0)
			{
				tRank.frame = HeadSetting.GetDefaultFrameByVipLevel(tRank.vipLevel);
			}
			
			// The dictionary was cleared above, so position keys cannot collide.
			rankDataList.Add(i, tRank);
		}
	}
}
