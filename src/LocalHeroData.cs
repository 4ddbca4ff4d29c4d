/*
 * Holds one hero's stats, skills, six equipment slots and seven extra parameters, and converts
 * them to int arrays for storage. serializeArrData writes the main array and serializeArrData2
 * writes a separate per-slot step-level array. parseArrData reads both back, so both layouts must
 * stay in step with it. The equipment slots start as null and are filled only by parseArrData, so
 * serializing a hero whose slots were never assigned throws on the first null slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalHeroData
{
    public int templateID;
    public int level;
    public int exp;
    public int starLevel;
    public int curHP;
    public int[] skillLevel;
    public int[] skillID;
    public int param_1;
    public int param_2;
    public int param_3;
    public int param_4;
    public int param_5;
    public int param_6;
    public int param_7;
    public LocalEquipData[] equip = new LocalEquipData[6];

    public LocalHeroData()
    {
		skillLevel = new int[4] { 0, 0, 0, 0 };
		skillID = new int[4] { 0, 0, 0, 0 };
    }

    private List<int> data = new List<int>();
    public int[] serializeArrData()
    {
        data.Clear();
        data.Add(templateID);
        data.Add(level);
        data.Add(exp);
        data.Add(starLevel);
        data.Add(curHP);
        data.Add(skillLevel[0]);
        data.Add(skillLevel[1]);
        data.Add(skillLevel[2]);
        data.Add(skillLevel[3]);
        data.Add(skillID[0]);
        data.Add(skillID[1]);
        data.Add(skillID[2]);
        data.Add(skillID[3]);
        // Each slot adds three ints (id, level, exp). With six slots this block is 18 ints, for a
        // total of 13 + 18 + 7 = 38.
        for (int i = 0; i < equip.Length; ++i)
        {
			data.Add((int)equip[i].id);
            data.Add((int)equip[i].level);
            data.Add((int)equip[i].exp);
        }
        data.Add(param_1);
        data.Add(param_2);
        data.Add(param_3);
        data.Add(param_4);
        data.Add(param_5);
        data.Add(param_6);
        data.Add(param_7);


        int[] result = new int[data.Count];
        for (int i = 0; i < data.Count; ++i)
        {
            result[i] = data[i];
        }
        return result;
    }

    private List<int> data2 = new List<int>();
    public int[] serializeArrData2()
    {
        data2.Clear();

        // Each slot gets four ints but only the first is used: stepLevel followed by three zeros,
        // giving 24 ints for six slots. parseArrData reads index i*4 to match this layout.
        for (int i = 0; i < equip.Length; ++i)
        {
            data2.Add((int)equip[i].stepLevel);
            data2.Add(0);
            data2.Add(0);
            data2.Add(0);
        }
        

        return data2.ToArray();

    }

    public bool parseArrData(int[] arr, int[] equipArr = null)
    {
        // An empty or one-int array is rejected without touching any field. A longer array must
        // still hold all 38 ints, or the list indexer throws.
        if (arr.Length <= 1)
        {
            return false;
        }
        data.Clear();
        for (int i = 0; i < arr.Length; ++i)
        {
            data.Add(arr[i]);
        }
        int index = 0;
        templateID = data[index++];
        level = data[index++];
        exp = data[index++];
        starLevel = data[index++];
        curHP = data[index++];
        skillLevel[0] = data[index++];
        skillLevel[1] = data[index++];
        skillLevel[2] = data[index++];
        skillLevel[3] = data[index++];
        skillID[0] = data[index++];
        skillID[1] = data[index++];
        skillID[2] = data[index++];
        skillID[3] = data[index++];
        for (int i = 0; i < equip.Length; ++i)
        {
			// Each parse replaces every slot with a new object, so earlier LocalEquipData
			// references held elsewhere no longer belong to this hero.
			equip[i] = new LocalEquipData();

			equip[i].id = data[index++];
            equip[i].level = data[index++];
            equip[i].exp = data[index++];
        }
        param_1  = data[index++];
        param_2  = data[index++];
        param_3  = data[index++];
        param_4  = data[index++];
        param_5  = data[index++];
        param_6  = data[index++];
        param_7  = data[index++];

		if (equipArr != null) {
			for(int i = 0; i < equip.Length; ++i)
			{
				equip[i].stepLevel = equipArr[i*4];
			}
		}

        return true;
    }
}
