using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

//PVP对手的数据: 加成来自服务器下发的属性列表
public class PVPHeroData : HeroData
{
    /// <summary>
    /// Bonus per property index. It is rebuilt on every SetProperty, and AddExtraProperty adds it
    /// onto m_basePro.
    /// </summary>
    private Dictionary<int, float> extraPro = new Dictionary<int, float>();

    private void AddList(List<ElvoFen.PVPProperty> list, float scale)
    {
        for (int i = 0; i < list.Count; i++)
        {
            float v;
            // A missing key leaves v at 0, so a key repeated within a list or across lists adds
            // up.
            extraPro.TryGetValue(list[i].key, out v);
            // With scale 10000 a raw 1500 becomes 0.15; with scale 1 the value is used as sent.
            extraPro[list[i].key] = v + list[i].value / scale;
        }
    }

    public void SetProperty(ElvoFen.Hero_Data data)
    {
        // Cleared first so that a second SetProperty replaces the bonuses instead of stacking
        // them.
        extraPro.Clear();
        AddList(data.pro, 10000f);
        AddList(data.item, 10000f);
        AddList(data.headPro, 10000f);
        AddList(data.strengthenPro, 1f);
        refreshProperty();
        refreshCurProperty();
    }

    protected override void AddExtraProperty()
    {
        foreach (KeyValuePair<int, float> pair in extraPro)
        {
            // Keys outside m_basePro are dropped instead of throwing.
            if (pair.Key >= 0 && pair.Key < m_basePro.Length)
            {
                m_basePro[pair.Key] += pair.Value;
            }
        }
    }
}
