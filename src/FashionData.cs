/*
 * Holds one fashion item's display text, resources, capacity and buff IDs, filled from the
 * StaticFashion table by parseData for a template ID. parseData also sets bGot and bDressed to
 * false, so ownership and dressed state must be applied after it runs.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;
using LitJson;

public class FashionData
{
    public int templateID { get; set; }

    public bool bGot { get; set; }
    public bool bDressed { get; set; }

    public string name { get; set; }
    public string desc { get; set; }
    public string icon { get; set; }
    public string resname { get; set; }
    public string effect { get; set; }
    public int capacity { get; set; }
    public List<int> buffIDList = new List<int>();

    public void parseData(int _id)
    {
        templateID = _id;
        bGot = false;
        bDressed = false;

        name = TextDataManager.GetStrFromStaticData(StaticFashion.Instance(), _id, "name");
        desc = TextDataManager.GetStrFromStaticData(StaticFashion.Instance(), _id, "description");
        // Turns literal backslash-n sequences from the table into line breaks and drops trailing
        // newlines.
        desc = desc.Replace("\\n", "\n").TrimEnd("\n".ToCharArray());
        icon = StaticFashion.Instance().getStr(_id, "icon");
        resname = StaticFashion.Instance().getStr(_id, "resname");
        effect = StaticFashion.Instance().getStr(_id, "effect");
        capacity = StaticFashion.Instance().getInt(_id, "capacity");

        // Cleared first so a second parse replaces the buff IDs instead of appending to them.
        buffIDList.Clear();
        string buffStr = StaticFashion.Instance().getStr(_id, "buffid");

        // buffid holds a JSON array of integers. When parsing yields no node or no array, the list
        // stays empty.
        JSONNode buffData = JSON.Parse(buffStr);
        if (buffData != null)
        {
            JSONArray data = buffData.AsArray;
            if (data != null)
            {
                for (int i = 0; i < data.Count; ++i)
                {
                    int buffID = data[i].AsInt;
                    buffIDList.Add(buffID);
                }
            }
        }
    }
}
