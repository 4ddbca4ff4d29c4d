// 竞技场商店管理器

using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class PVPShopManager
{
	const int ITEM_COUNT = 6;
	const int ITEM_DATA_LEN = 4;
	
	public static readonly PVPShopManager instance = new PVPShopManager();
	
	private bool bLoad = false;
	
	/// <summary>
	/// Both caches are static and shared. m_dict holds one lazily created PVPShopData per template
	/// ID, and GetStaticData always returns that same object. A slot's rolled item and bought flag
	/// therefore live on that object, while curShopList keeps only IDs.
	/// </summary>
	private static Dictionary<int, PVPShopData> m_dict = new Dictionary<int, PVPShopData>();
	/// <summary>
	/// Maps a pool index to the template IDs in it. LoadAllData fills it from each template's
	/// poolIdx, and ResetShop reads pools 1 to ITEM_COUNT, one for each slot.
	/// </summary>
	private static Dictionary<int, List<int>> m_itemPool = new Dictionary<int, List<int>>();
	
	public List<int> GetCurShopList()
	{
		return curShopList;
	}
	List<int> curShopList = new List<int>();
	string curShopTime = string.Empty;
	
	ObscuredInt mRefreshCount = 0;
	public int refreshCount { get { return mRefreshCount; } }
	
	/// <summary>
	/// Holds the IDs shown before the current ResetShop. The weighted draw skips them so that a
	/// reroll does not offer the same template again.
	/// </summary>
	Dictionary<int, bool> oldShopList = new Dictionary<int, bool>();
	
	public bool isDirty { get; set; }
	
	public static PVPShopData GetStaticData(int templateID)
	{
		if (m_dict.ContainsKey(templateID))
		{
			return m_dict[templateID];
		}
		
		PVPShopData t_sb = new PVPShopData();
		t_sb.parseData(templateID);
		
		m_dict.Add(templateID, t_sb);
		
		return t_sb;
	}
	
	List<int> GetPool(int _index)
	{
		if (m_itemPool.ContainsKey(_index))
		{
			return m_itemPool[_index];
		}
		
		List<int> t_list = new List<int>();
		m_itemPool.Add(_index, t_list);
		
		return t_list;
	}
	
	/// <summary>
	/// The bLoad guard makes the table scan run once. Without it, repeated readData calls would
	/// append duplicate IDs to every pool and skew the draw.
	/// </summary>
	void LoadAllData()
	{
		if (bLoad == false)
		{
			bLoad = true;
		}
		else
			return;

		int dataNum = StaticCompetition_shop.Instance().num();
		string[,] dataArray = StaticCompetition_shop.Instance().getDataArray();
		
		for (int i = 0; i < dataNum; i++)
		{
			int templateID = int.Parse(dataArray[i, 0]);
			PVPShopData t_sb = GetStaticData(templateID);
			List<int> t_itemPool = GetPool(t_sb.poolIdx);
			t_itemPool.Add(templateID);
		}
	}
	
	public void InitData()
	{
		LoadAllData();
	}
	
	/// <summary>
	/// The tables are loaded first so that parseArrData can resolve template IDs. Any missing key
	/// leaves its default: an empty list, an empty time string or a refresh count of zero.
	/// </summary>
	public void readData()
	{
		InitData();
		
		bool t_bSuccs = false;
		
		// shop list data.
		if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_LIST]))
		{
			int[] t_arr = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_LIST]);
			t_bSuccs = parseArrData(t_arr);
		}
		
		// time.
		if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_TIME]))
		{
			curShopTime = PlayerPrefsX.GetString(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_TIME], string.Empty);
		}
		else
		{
			curShopTime = string.Empty;
		}
		
		// refresh count.
		if (PlayerPrefsX.hasKey(UserDataDef.UserProName[(int)PRO_NAME.PVP_REFRESH_COUNT]))
		{
			mRefreshCount = PlayerPrefsX.GetInt(UserDataDef.UserProName[(int)PRO_NAME.PVP_REFRESH_COUNT]);
		}
		else
		{
			mRefreshCount = 0;
		}
		
		isDirty = true;
	}

	public void SaveData()
	{
		// shoplist.
		PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_LIST],
			serializeArrData());
		
		// time.
		PlayerPrefsX.SetString(UserDataDef.UserProName[(int)PRO_NAME.PVP_SHOP_TIME],
			curShopTime);
		
		// refresh count.
		PlayerPrefsX.SetInt(UserDataDef.UserProName[(int)PRO_NAME.PVP_REFRESH_COUNT],
			mRefreshCount);
		
		GlobalFunc.SaveData();
	}
	
	/// <summary>
	/// Writes ITEM_DATA_LEN ints per slot: template ID, rolled item ID, rolled count and bought
	/// flag (1 or 0). Six slots give 24 ints, with slot k at indices 4k to 4k+3.
	/// </summary>
	int[] serializeArrData()
	{
		int[] t_arrInt = new int[curShopList.Count * ITEM_DATA_LEN];
		
		// serialize arr.
		for (int i = 0; i < curShopList.Count; i++)
		{
			t_arrInt[i*ITEM_DATA_LEN] = curShopList[i];
			
			PVPShopData t_sb = GetStaticData(curShopList[i]);
			
			t_arrInt[i*ITEM_DATA_LEN + 1] = t_sb.rollItemId;
			t_arrInt[i*ITEM_DATA_LEN + 2] = t_sb.rollItemNum;
			t_arrInt[i*ITEM_DATA_LEN + 3] = t_sb.bought ? 1 : 0;
		}
		
		return t_arrInt;
	}
	
	/// <summary>
	/// Rejects arrays shorter than 24 ints and leaves the list empty. Each pass advances i three
	/// times inside the body and once in the header, so it consumes one four-int record. The
	/// restored values are written onto the shared data objects.
	/// </summary>
	bool parseArrData(int[] arr)
	{
		curShopList.Clear();
		
		if (arr.Length < (ITEM_COUNT * ITEM_DATA_LEN))
		{
			return false;
		}
		
		for (int i = 0; i < arr.Length; i++)
		{
			int templateID = arr[i++];
			curShopList.Add(templateID);
			
			PVPShopData t_sb = GetStaticData(templateID);
			t_sb.rollItemId = arr[i++];
			t_sb.rollItemNum = arr[i++];
			t_sb.bought = (arr[i] == 1 ? true : false);
		}
		
		return true;
	}
	
	/// <summary>
	/// Checks only unbought slots. For item_type 3, a rolled equipment entry whose name is "-1"
	/// makes the whole shop reroll through ResetShop(false), which also zeroes the refresh count.
	/// </summary>
	public void CheckShopItem()
	{
		bool t_needReset = false;
		
		List<int> t_shopList = GetCurShopList();
		int t_count = t_shopList.Count;
		for (int i = 0; i < t_count; i++)
		{
			int t_id = t_shopList[i];
			
			PVPShopData t_sb = GetStaticData(t_id);
			if (t_sb.bought)
			{
				continue;
			}
			
			if (t_sb.item_type == 3)
			{
				// 装备是否有效.
				EquipmentItem t_eitem = EquipmentItem.GetData(t_sb.rollItemId);
				if (t_eitem.name == "-1")
				{
					t_needReset = true;
					break;
				}
			}
		}
		
		if (t_needReset)
		{
			ResetShop(false);
		}
	}
	
	// is load success.
	public void CheckShopTime(bool bLoadSuc = true)
	{
		string t_currTimeStr = GlobalFunc.getTodayTimeStr();
		
		if (!bLoadSuc || string.Compare(t_currTimeStr, curShopTime) != 0)
		{
			ResetShop(false);
		}
	}

	
	// 测试调用npc商店刷新逻辑.
	void ResetShopTest()
	{
		curShopTime = GlobalFunc.getTodayTimeStr();

		curShopList.Clear();
		
		for (int i = 0; i < ITEM_COUNT; i++)
		{
			// Picks the pool entry at mRefreshCount modulo the pool size, with no weights and no
			// exclusion. Successive calls therefore cycle through each pool.
			List<int> t_itemPool = m_itemPool[i + 1];
			PVPShopData t_sb = null;
			
			int t_random = t_itemPool[mRefreshCount % t_itemPool.Count];
			curShopList.Add(t_random);
			
			t_sb = GetStaticData(t_random);
			t_sb.RollItem();
		}
		
		isDirty = true;
		
		mRefreshCount++;
		SaveData();
	}

	// add, slider index.
	public void ResetShop(bool bAdd = true)
	{
		// 由于比武锁定兑换会时间改变，从新更新种子
		UnityEngine.Random.seed = (int)Time.time;

		Debug.Log("PVPShop old shop list = ");
		int[] t_arr = serializeArrData();
		GlobalFunc.printArray(t_arr);
		
		// The old IDs are recorded before curShopList is cleared so that the draw below can
		// exclude them.
		oldShopList.Clear();
		for (int i = 0; i < curShopList.Count; i++)
		{
			oldShopList.Add(curShopList[i], true);
		}
		
		curShopTime = GlobalFunc.getTodayTimeStr();

		curShopList.Clear();
		
		for (int i = 0; i < ITEM_COUNT; i++)
		{
			List<int> t_itemPool = m_itemPool[i + 1];
			PVPShopData t_sb = null;
			
			// Sums the weights of the candidates that were not just shown. Example: pool A(10,
			// old), B(30), C(60) gives a sum of 90. A roll of 35 misses B's range [0,30) and lands
			// in C's range [30,90).
			int t_wetightSum = 0;
			for (int j = 0; j < t_itemPool.Count; j++)
			{
				if (oldShopList.ContainsKey(t_itemPool[j]))
				{
					continue;
				}
				
				t_sb = GetStaticData(t_itemPool[j]);
				t_wetightSum += t_sb.item_weight;
			}
			
			Debug.Log("pvpshop grid " + i + " total wetight = " + t_wetightSum);

			int t_random = UnityEngine.Random.Range(0, t_wetightSum);
			Debug.Log("pvpshop grid roll wetight = " + t_random);

			
			// If every entry was excluded, the sum is 0, so Range(0, 0) returns 0 and no entry
			// matches. The slot then falls back to the pool's first entry.
			int t_index = 0;
			int t_wetight = 0;
			for (int j = 0; j < t_itemPool.Count; j++)
			{
				if (oldShopList.ContainsKey(t_itemPool[j]))
				{
					continue;
				}
				
				t_sb = GetStaticData(t_itemPool[j]);
				if (t_random < (t_wetight + t_sb.item_weight) && t_random >= t_wetight)
				{
					t_index = j;
					break;
				}
				
				t_wetight += t_sb.item_weight;
			}
			
			int t_templateID = t_itemPool[t_index];
			curShopList.Add(t_templateID);
			
			t_sb = GetStaticData(t_templateID);
			t_sb.RollItem();
		}
		
		isDirty = true;
		
		// A paid refresh raises the count and so the next price. A free reroll, from the day or
		// item checks, resets it to zero.
		if (bAdd)
		{
			mRefreshCount++;
		}
		else
		{
			mRefreshCount = 0;
		}
		
		Debug.Log("PVPShop new shop list = ");
		t_arr = serializeArrData();
		GlobalFunc.printArray(t_arr);
		
		SaveData();
	}
	
	/// <summary>
	/// Price grows linearly with the refreshes already paid. With base 10, extra 5 and a count of
	/// 2, the price is 10 × 3 + 5 = 35.
	/// </summary>
	public int GetCurRefreshCost()
	{
		int t_base = StaticGlobal_parameter.Instance().getInt(850090, "parameter");
		int t_more = StaticGlobal_parameter.Instance().getInt(850091, "parameter");
		int t_price = t_base * (mRefreshCount + 1) + t_more;
		return t_price;
	}
	
	/// <summary>
	/// Deducts the PVP coins before rerolling. ResetShop runs with its default bAdd = true, so the
	/// count rises and the next refresh costs one more base.
	/// </summary>
	public void RefreshShop()
	{
		int t_price = GetCurRefreshCost();
		int t_curMoney = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN);
		if (t_curMoney < t_price)
		{
			UITipManager.instance.ShowNormal(@"Tip_NoPVPMoney", null, null);
		}
		else
		{
			UserData.instance.subMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN, t_price);
			PVPRankShop.instance.RefreshMoney();
			ResetShop();
		}
	}
	
	/// <summary>
	/// The price comes from the caller and is checked only against the PVP coin balance. After run,
	/// SaveData serializes the shared data object, including its bought flag.
	/// </summary>
	public void Buy(int _id, int _price)
	{
		PVPShopData t_sb = GetStaticData(_id);
		
		int t_curMoney = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN);
		if (t_curMoney < _price)
		{
			UITipManager.instance.ShowNormal(@"Tip_NoPVPMoney", null, null);
			return;
		}
		
		UserData.instance.subMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN, _price);
		
		t_sb.run();
		
		isDirty = true;
		SaveData();
		
		PVPRankShop.instance.RefreshMoney();

		PVPRankShop.instance.ShowSuccess(t_sb.GetShowItems());
	}
}
