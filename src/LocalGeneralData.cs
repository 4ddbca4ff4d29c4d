/*
 * Stores one general's stats and converts them to a fourteen-int array and back, in a field order
 * that both methods share. Both methods reuse the private list as scratch space, so the array
 * returned from serialization is a separate copy.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class LocalGeneralData
{
    public int guid;
    public int templateID;
    public int level;
    public int exp;
    public int starLevel;
    public int curHP;
    public int skillLevel_1;
    public int skillLevel_2;
    public int skillID_1;
    public int skillID_2;
    public int topSkillID;
    public int topSkillLevel;
    public int isExpedition;
    public int passiveLevel;

    public LocalGeneralData()
    {
    }

    /// <summary>
    /// Scratch buffer that is cleared at the start of each serialize or parse call; whatever it
    /// holds between calls means nothing.
    /// </summary>
    private List<int> data = new List<int>();
    public int[] serializeArrData()
    {
        data.Clear();
        data.Add(guid);
        data.Add(templateID);
        data.Add(level);
        data.Add(exp);
        data.Add(starLevel);
        data.Add(curHP);
        data.Add(skillLevel_1);
        data.Add(skillLevel_2);
        data.Add(skillID_1);
        data.Add(skillID_2);
        data.Add(topSkillID);
        data.Add(topSkillLevel);
		data.Add(isExpedition);
		data.Add(passiveLevel);
        int[] result = new int[data.Count];
        for (int i = 0; i < data.Count; ++i)
        {
            result[i] = data[i];
        }
        return result;
    }

    public void parseArrData(int[] arr)
    {
        data.Clear();
        for (int i = 0; i < arr.Length; ++i)
        {
            data.Add(arr[i]);
        }
        // Fields are read in the same order they are written above. Fewer than fourteen ints makes
        // the list indexer throw, and any extra ints are ignored.
        int index = 0;
        guid = data[index++];
        templateID = data[index++];
        level = data[index++];
        exp = data[index++];
        starLevel = data[index++];
        curHP = data[index++];
        skillLevel_1 = data[index++];
        skillLevel_2 = data[index++];
        skillID_1 = data[index++];
        skillID_2 = data[index++];
        topSkillID = data[index++];
        topSkillLevel = data[index++];
		isExpedition = data[index++];
		passiveLevel = data[index++];

        // Overrides the stored star level for these two template IDs, so whatever was saved, these
        // generals load at star level 6.
        if (templateID == GlobalData.GOD_GENERAL_ID_DIAOCHAN || templateID == GlobalData.GOD_GENERAL_ID_SUNSHANGXIANG)
        {
            starLevel = 6;
        }
    }
}
