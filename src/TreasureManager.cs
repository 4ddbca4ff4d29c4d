/*
 * Tracks which treasures the player owns and applies them. Owned IDs live in a per-instance
 * dictionary that is saved to and loaded from a PlayerPrefsX int array, while TreasureItem
 * templates are parsed once into a static cache. Owned treasures can swap one skill ID for another
 * and add up stat bonuses, and the static bEnable flag turns both effects off. ReCheckVip grants
 * treasures by VIP level, then saves and refreshes the main hero's skills.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureManager : MonoBehaviour
{
	public static TreasureManager instance
	{
		get
		{
			return MonoInstancePool.getInstance<TreasureManager>(true);
		}
	}

	static bool m_bEnable = true;
	public static bool bEnable
	{
		get
		{
			return m_bEnable;
		}
		set
		{
			m_bEnable = value;
		}
	}

	Dictionary<int,bool> myTreasureDict = new Dictionary<int, bool>();
	List<int> myTreasureList = new List<int>();

	static Dictionary<int, TreasureItem> m_dict = new Dictionary<int, TreasureItem>();

	public static TreasureItem GetData (int _id)
	{
		if (m_dict.ContainsKey (_id)) {
			return m_dict[_id];
		}

		TreasureItem ti = new TreasureItem ();
		ti.Parse (_id);
		m_dict.Add (_id, ti);
		return ti;
	}

	/// <summary>
	/// Rebuilds and returns the same list object on every call, so a caller that keeps it will see
	/// its contents change on the next call.
	/// </summary>
	public List<int> GetMyTreasureList()
	{
		myTreasureList.Clear ();
		foreach (KeyValuePair<int, bool> kv in myTreasureDict) 
		{
			myTreasureList.Add(kv.Key);
		}
		return myTreasureList;
	}

	public int GetTreasureSkill(int skillID)
	{
		List<int> myTreasureList = this.GetMyTreasureList ();
		return TreasureManager.GetTreasureSkill (skillID, myTreasureList);
	}

	public static int GetTreasureSkill(int skillID, List<int> treasureList)
	{
		int curID = skillID;

		if (bEnable)
		{
			// The first owned treasure whose source skill matches wins. With no match, or with
			// bEnable off, the original skill ID is returned.
			for (int i = 0; i < treasureList.Count; ++i)
			{
				TreasureItem ti = GetData(treasureList[i]);
				if (ti.srcSkillID == skillID)
				{
					curID = ti.newSkillID;
					break;
				}
			}
		}

		return curID;
	}

	public void ReadData()
	{
		myTreasureDict.Clear ();
		
		string key = UserDataDef.UserProName [126];
		if (PlayerPrefsX.hasKey (key)) 
		{
			int[] treasuresArray = PlayerPrefsX.GetIntArray(key);
			// A repeated ID in the stored array makes Dictionary.Add throw.
			for (int i = 0; i < treasuresArray.Length; ++i)
			{
				myTreasureDict.Add(treasuresArray[i], true);
			}
		}
	}

	public void SaveData()
	{
		// Refreshes myTreasureList from the dictionary, which the next line then writes out.
		GetMyTreasureList ();
		
		string key = UserDataDef.UserProName[126];
		PlayerPrefsX.SetIntArray(key, myTreasureList.ToArray());
	}

	public bool HasData(int _id)
	{
		bool tag = false;
		
		if (myTreasureDict.ContainsKey (_id)) 
		{
			tag = myTreasureDict[_id];
		}
		return tag;
	}

	public void AddTreasure(int _id)
	{
		if (myTreasureDict.ContainsKey (_id)) 
		{
			myTreasureDict[_id] = true;
		} 
		else 
		{
			myTreasureDict.Add(_id, true);
		}
	}

	public void ReCheckVip()
	{
		int vipLevel = (int)UserData.instance.vipLevel;
		int[] allIDs = StaticTreasure.Instance().allID;
		
		for (int i = 0; i < allIDs.Length; ++i) 
		{
			int tempLevel = VipDataManager.GetVipLevelByItemType(allIDs[i], (int)GlobalDef.VipEffectType.VIP_UNLOCK_TREASURE);
			// A negative level means the treasure is not unlocked by VIP. Treasures are only added
			// here, never removed.
			if(tempLevel >= 0)
			{
				if (vipLevel >= tempLevel)
				{
					AddTreasure(allIDs[i]);
				}
			}
		}
		
		SaveData ();

		HeroManager.RefreshMainHeroSkillList ();
	}

	static Dictionary<GlobalDef.NewHeroProperty, int> curAddProDict = new Dictionary<GlobalDef.NewHeroProperty, int>();
	public Dictionary<GlobalDef.NewHeroProperty,int> GetAddProDict()
	{
		List<int> tempIDList = GetMyTreasureList ();
		return GetAddProDict (tempIDList);
	}

	public static Dictionary<GlobalDef.NewHeroProperty,int> GetAddProDict(List<int> lst)
	{
		// The static result dictionary is cleared and reused on every call. It comes back empty
		// when bEnable is off, and an ID listed twice adds its bonuses twice.
		curAddProDict.Clear ();
		
		if (bEnable)
		{
			for (int i = 0; i < lst.Count; ++i)
			{
				int tempID = lst[i];
				
				TreasureItem ti = GetData(tempID);
				Dictionary<GlobalDef.NewHeroProperty, int> dict = ti.GetAddProDict();
				foreach (KeyValuePair<GlobalDef.NewHeroProperty, int> kv in dict)
				{
					if (curAddProDict.ContainsKey(kv.Key))
					{
						curAddProDict[kv.Key] += kv.Value;
					}
					else
					{
						curAddProDict.Add(kv.Key, kv.Value);
					}
				}
			}
		}
		
		return curAddProDict;
	}
}
