using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// What the current level has dropped so far; the finish panels hand it to the player.
/// </summary>
public class LevelDataManager
{
	private static LevelDataManager mInstance;
	public static LevelDataManager instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new LevelDataManager();
			return mInstance;
		}
	}

	/// <summary>
	/// ObscuredInt from the anti-cheat library keeps these values encoded in memory.
	/// </summary>
	public ObscuredInt exp = 0;
	public ObscuredInt gold = 0;
	public ObscuredInt diamond = 0;
	// 首通奖励
	public ObscuredInt firstGold = 0;
	public ObscuredInt firstDiamond = 0;
	public Dictionary<int, ObscuredInt> m_equipment = new Dictionary<int, ObscuredInt>();
	public Dictionary<int, ObscuredInt> m_medicine = new Dictionary<int, ObscuredInt>();
	public Dictionary<int, ObscuredInt> m_meterial = new Dictionary<int, ObscuredInt>();
	public Dictionary<int, ObscuredInt> m_general = new Dictionary<int, ObscuredInt>();

	// 进关卡（或扫荡）前清空
	public void InitMax()
	{
		exp = 0;
		gold = 0;
		diamond = 0;
		firstGold = 0;
		firstDiamond = 0;
		m_equipment.Clear();
		m_medicine.Clear();
		m_meterial.Clear();
		m_general.Clear();
	}

	public void AddExp(int num, bool isShow = false)
	{
		exp += num;
	}

	public void AddGold(int num, bool isShow = false)
	{
		gold += num;
	}

	public void AddDiamond(int num, bool isShow = false)
	{
		diamond += num;
	}

	public void AddEquipment(int id, int num = 1)
	{
		Add(m_equipment, id, num);
	}

	public void AddMedicine(int id, int num)
	{
		Add(m_medicine, id, num);
	}

	public void AddMeterial(int id, int num)
	{
		Add(m_meterial, id, num);
	}

	public void AddGeneral(int id, int num = 1)
	{
		Add(m_general, id, num);
	}

	public void AddFirstPassAward(FirstPassAward award)
	{
		// First-clear rewards are kept apart from the gold and diamonds dropped during play. Their
		// items still go into the shared dictionaries.
		firstGold += award.gold;
		firstDiamond += award.diamond;
		if (award.equipmentID > 0)
			AddEquipment(award.equipmentID, award.equipmentNum);
		if (award.medicineID > 0)
			AddMedicine(award.medicineID, award.medicineNum);
		if (award.meterialID > 0)
			AddMeterial(award.meterialID, award.meterialNum);
		if (award.generalID > 0)
			AddGeneral(award.generalID, award.generalNum);
	}

	private static void Add(Dictionary<int, ObscuredInt> items, int id, int num)
	{
		// An id or count of zero or below is ignored, so the totals only grow. This is how an
		// award id of 0 means "no item".
		if (id <= 0 || num <= 0)
			return;
		ObscuredInt old;
		// Counts for the same id add up. For example, adding 2 and then 3 of id 5 stores 5.
		items[id] = items.TryGetValue(id, out old) ? old + num : (ObscuredInt)num;
	}
}
