/*
 * Holds the starting gold, diamonds, skills, generals, equipment and stone reward read from fixed
 * rows of StaticInit_data, behind a lazily created shared instance. The constructor calls
 * readData, so the first instance() call loads the table. Rows 1 and 2 are gold and diamonds, 3–10
 * the eight skills, 11–15 generals, 16–21 equipment, and 22 the stone.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class InitData {
	//初始值
	public int initGold    ;
	public int initDiamond ;
    public int initSkill_1 ;
    public int initSkill_2 ;
    public int initSkill_3 ;
    public int initSkill_4 ;
    public int initSkill_5 ;
    public int initSkill_6 ;
    public int initSkill_7 ;
    public int initSkill_8 ;
    public int[] initGeneral   = new int[5];//initGeneral
    public int[] initEquipment = new int[6];//initEquipment
  	//装备
    public int EquipmentStoneID;
    public int EquipmentStoneNum;
    public InitData()
    {
        readData();
    }	

	private static InitData init_Data = null;
	/// <summary>
	/// Created on first call; later calls return the same object without rereading, so readData
	/// must be called directly to refresh.
	/// </summary>
	public static InitData instance()
	{
		if(init_Data == null)
		{
			init_Data = new InitData();
		}
		return init_Data;
	}
	
	public void readData()
	{
        initGold      = StaticInit_data.Instance().getInt(1, "data");
        initDiamond   = StaticInit_data.Instance().getInt(2, "data");
        // When this flag is set, the table's diamond value is replaced by a fixed amount.
        if(GlobalData.bBanshu)
        {
            initDiamond = 1200000;
        }
        initSkill_1   = StaticInit_data.Instance().getInt(3, "data");
        initSkill_2   = StaticInit_data.Instance().getInt(4, "data");
        initSkill_3   = StaticInit_data.Instance().getInt(5, "data");
        initSkill_4   = StaticInit_data.Instance().getInt(6, "data");
        initSkill_5   = StaticInit_data.Instance().getInt(7, "data");
        initSkill_6   = StaticInit_data.Instance().getInt(8, "data");
        initSkill_7   = StaticInit_data.Instance().getInt(9, "data");
        initSkill_8   = StaticInit_data.Instance().getInt(10, "data");
        initGeneral[0]   = StaticInit_data.Instance().getInt(11, "data");
        initGeneral[1]   = StaticInit_data.Instance().getInt(12, "data");
        initGeneral[2]   = StaticInit_data.Instance().getInt(13, "data");
        initGeneral[3]   = StaticInit_data.Instance().getInt(14, "data");
        initGeneral[4]   = StaticInit_data.Instance().getInt(15, "data");
        initEquipment[0] = StaticInit_data.Instance().getInt(16, "data");
        initEquipment[1] = StaticInit_data.Instance().getInt(17, "data");
        initEquipment[2] = StaticInit_data.Instance().getInt(18, "data");
        initEquipment[3] = StaticInit_data.Instance().getInt(19, "data");
        initEquipment[4] = StaticInit_data.Instance().getInt(20, "data");
        initEquipment[5] = StaticInit_data.Instance().getInt(21, "data");
        // Row 22 supplies both values, the id from its data column and the amount from its num
        // column.
        EquipmentStoneID = StaticInit_data.Instance().getInt(22, "data");
        EquipmentStoneNum = StaticInit_data.Instance().getInt(22, "num");			  
	}
}
