/*
 * Holds one dungeon's static table fields and its progress state, which is stored in anti-cheat
 * obscured types. parseData fills the object: it copies each column of the StaticDungeon row for
 * the given id into the properties, resets star and unlock, and appends three false entries to
 * starLst. IsPassed then reads only star, so a dungeon counts as passed once star is set above
 * zero.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class DungeonData {
	public int templateID { get; set; }
	public int myType { get; set; }							//副本类型
	
	public string name { get; set; }						//副本名称
	public int linkeddg { get; set; }						//连接下个Dungeon
	public string pic { get; set; }							//副本头像

	public int max_exp { get; set; }
	public int max_food { get; set; }
	public int max_skillStone { get; set; }
	public int max_gold { get; set; }
	public int max_diamond { get; set; }
	public int max_equipment { get; set; }
	public int max_medicine { get; set; }
	public int max_meterial { get; set; }
	public int max_general { get; set; }

	public int tablefile1 { get; set; }

	public int difficulty_type { get; set; }				//副本难度 1:普通 2:困难 3:地狱
	public int belongto_id { get; set; }					//隶属Dungeon

	public int collect_reward_type1 { get; set; }			//收集到0元宝扫荡奖励(三个)
	public int collect_reward_id1 { get; set; }
	public int collect_reward_num1 { get; set; }

	public int collect_reward_type2 { get; set; }
	public int collect_reward_id2 { get; set; }
	public int collect_reward_num2 { get; set; }
	public int collect_reward_type3 { get; set; }
	public int collect_reward_id3 { get; set; }
	public int collect_reward_num3 { get; set; }

	public ObscuredInt star { get; set; }			//0为无星级，对应副本未通关
	public ObscuredBool unlock { get; set; }
	/// <summary>
	/// Stays empty until parseData runs; each call to parseData appends three more entries and does
	/// not clear the list first.
	/// </summary>
	public List<ObscuredBool> starLst = new List<ObscuredBool>();


	public void parseData(int _id)
	{
		templateID = _id;

		StaticDungeon gd = StaticDungeon.Instance();

		myType = gd.getInt(_id, "type");

		// The name is read through TextDataManager, while pic is read directly with getStr.
		name = TextDataManager.GetStrFromStaticData( gd, _id, "name");
		linkeddg = gd.getInt(_id, "linkeddg");
		pic = gd.getStr(_id, "pic");

		max_exp = gd.getInt(_id, "max_exp");
		max_food = gd.getInt(_id, "max_food");
		// The table column is called max_skill, not max_skillStone.
		max_skillStone = gd.getInt(_id, "max_skill");
		// The columns max_drop1 to max_drop6 feed, in order, gold, diamond, equipment, medicine,
		// meterial and general.
		max_gold = gd.getInt(_id, "max_drop1");
		max_diamond = gd.getInt(_id, "max_drop2");
		max_equipment = gd.getInt(_id, "max_drop3");
		max_medicine = gd.getInt(_id, "max_drop4");
		max_meterial = gd.getInt(_id, "max_drop5");
		max_general = gd.getInt(_id, "max_drop6");

		tablefile1 = gd.getInt(_id, "tablefile1");

		difficulty_type = gd.getInt(_id, "difficulty_type");
		belongto_id = gd.getInt(_id, "belongto_id");

		collect_reward_type1 = gd.getInt(_id, "collect_reward_type1");
		collect_reward_id1 = gd.getInt(_id, "collect_reward_id1");
		collect_reward_num1 = gd.getInt(_id, "collect_reward_num1");

		collect_reward_type2 = gd.getInt(_id, "collect_reward_type2");
		collect_reward_id2 = gd.getInt(_id, "collect_reward_id2");
		collect_reward_num2 = gd.getInt(_id, "collect_reward_num2");
		collect_reward_type3 = gd.getInt(_id, "collect_reward_type3");
		collect_reward_id3 = gd.getInt(_id, "collect_reward_id3");
		collect_reward_num3 = gd.getInt(_id, "collect_reward_num3");
		
		// No saved progress is read here, so IsPassed returns false until star is set.
		star = 0;
		unlock = false;

		for (int i = 0; i < 3; ++i)
		{
			starLst.Add(false);
		}
	}
	public bool IsPassed()
	{
		// The cast unwraps the ObscuredInt, so a star of 2 gives true and a star of 0 gives false.
		return (int)star > 0;
	}
}
