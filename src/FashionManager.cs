/*
 * Keeps the player's fashion items in a static dictionary keyed by template ID, which holds both
 * the parsed definitions and the owned/dressed state that gets saved. readData rebuilds that
 * dictionary from a stored int array of (id, got, dressed) triples, and SaveData writes it back
 * after DoGet or DoDress changes a flag. The dressed item is also tracked separately in
 * curDressedId, which HaveDressed and GetCurDressedFashion read instead of the per-item flags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FashionManager
{
    public static readonly FashionManager instance = new FashionManager();
    int curDressedId = -1;
    int otherDressedId = -1;
    int curSelectId = -1;
    List<int> data = new List<int>();

    /// <summary>
    /// Static, so every FashionManager shares it; any entry created through GetStaticData, even for
    /// a plain lookup, is written out by the next SaveData.
    /// </summary>
    static Dictionary<int, FashionData> m_dict = new Dictionary<int, FashionData>();

    /// <summary>
    /// Returns the cached entry or parses a new one and caches it, so repeated calls for one ID
    /// return the same object and flag changes on it stay in the dictionary.
    /// </summary>
    public static FashionData GetStaticData(int templateID)
    {
        if (m_dict.ContainsKey(templateID))
        {
            return m_dict[templateID];
        }

        FashionData data = new FashionData();
        data.parseData(templateID);
        m_dict.Add(templateID, data);

        return data;
    }

    public void readData()
    {
        curDressedId = -1;
        otherDressedId = -1;
        curSelectId = -1;
        m_dict.Clear();
        if (PlayerPrefsX.hasKey(UserDataDef.UserProName[UserDataDef._Fashion_list]))
        {
            int[] arr = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[UserDataDef._Fashion_list]);
            parseArrData(arr);
        }
    }

    public void SaveData()
    {
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[UserDataDef._Fashion_list], serializeArrData());
        GlobalFunc.SaveData();
    }


    /// <summary>
    /// Flattens each entry into three ints and reuses the data list as scratch space; e.g. item 101
    /// owned and dressed plus item 102 owned gives [101,1,1,102,1,0].
    /// </summary>
    private int[] serializeArrData()
    {
        data.Clear();

        foreach(KeyValuePair<int, FashionData> kv in m_dict)
        {
            data.Add(kv.Value.templateID);
            data.Add(kv.Value.bGot ? 1 : 0);
            data.Add(kv.Value.bDressed ? 1 : 0);
        }

        return data.ToArray();
    }
    private bool parseArrData(int[] arr)
    {
        int i = 0;

        // An array of zero or one ints holds no full triple, so the dictionary is left as readData
        // cleared it.
        if (arr.Length <= 1)
        {
            return false;
        }

        data.Clear();
        m_dict.Clear();

        for (i = 0; i < arr.Length; i++)
        {
            data.Add(arr[i]);
        }

        int index = 0;
        // Integer division drops a trailing partial record; an array of length 7 yields two items.
        int total = data.Count/3;

        for (i = 0; i < total; i++)
        {
            int templateID = data[index++];
            FashionData fashionData = GetStaticData(templateID);

            int bGot = data[index++];
            fashionData.bGot = 1 == bGot ? true : false;

            int bDressed = data[index++];
            fashionData.bDressed = 1 == bDressed ? true : false;

            // If several records are flagged dressed, the last one read wins.
            if (fashionData.bDressed)
            {
                curDressedId = templateID;
            }
        }

        return true;
    }

    public bool HaveGot(int _id)
    {
        bool bResult = false;


        if (m_dict.ContainsKey(_id))
        {
            bResult =  m_dict[_id].bGot;
        }

        return bResult;
    }

    public bool HaveDressed(int _id)
    {
        bool bResult = false;
        if (curDressedId == _id)
        {
            bResult = true;
        }

        return bResult;
    }

    public void DoGet(int _id)
    {
         FashionData data = GetStaticData(_id);

         if (null != data)
         {
             data.bGot = true;
         }
        HeadSetting.instance.UpdateGotListOld();
        SaveData();
    }

    /// <summary>
    /// Clears the flag on the previous item and sets it on the new one; an ID of zero or less
    /// undresses without dressing anything. Saving before curDressedId is updated does not matter,
    /// because serialization reads only the per-item flags.
    /// </summary>
    public void DoDress(int _id)
    {
        if (curDressedId > 0)
        {
            FashionData olddress = GetStaticData(curDressedId);
            olddress.bDressed = false;
        }

        if (_id > 0)
        {
            FashionData newDress = GetStaticData(_id);

            newDress.bDressed = true;
        }

        SaveData();

        curDressedId = _id;
    }

    public FashionData GetCurDressedFashion()
    {
        if (curDressedId > 0)
        {
            return GetStaticData(curDressedId);
        }

        return null;
    }

    public FashionData GetOtherDressedFashion()
    {
        // The opponent's outfit comes from the PVP rank data; without that object the result is
        // null and otherDressedId keeps its last value.
        if (PVPRankData._instance)
        {
            otherDressedId = PVPRankData._instance.fightOtherData.fashion;
            if (otherDressedId > 0)
            {
                return GetStaticData(otherDressedId);
            }
        }

        return null;
    }


    public FashionData GetCurSelectFashion()
    {
        if (curSelectId > 0)
        {
            return GetStaticData(curSelectId);
        }

        return null;
    }

    /// <summary>
    /// The selection lives only in memory and is not saved.
    /// </summary>
    public void SetCurSelectFashion(int _id)
    {
        curSelectId = _id;
    }

    public void GMRemoveAllFashion()
    {
        curDressedId = -1;
        m_dict.Clear();
        SaveData();
    }
}
