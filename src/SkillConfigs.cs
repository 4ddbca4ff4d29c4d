using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// All skill setups, keyed by editor_config_id. The edited list is kept as the text asset
/// SkillEdit/SkillConfigs (an object keyed by id).
/// </summary>
public class SkillConfigs : MonoBehaviour
{
	public List<Config> m_configs = new List<Config>();
	private Dictionary<int, Config> m_dict;

	private void Load()
	{
		// Inspector entries go in first; a text asset entry with the same id replaces it in the
		// dictionary, while both stay in m_configs.
		m_dict = new Dictionary<int, Config>();
		foreach (Config c in m_configs)
		{
			m_dict[c.m_id] = c;
		}
		TextAsset asset = Resources.Load("SkillEdit/SkillConfigs", typeof(TextAsset)) as TextAsset;
		if (asset == null)
		{
			return;
		}
		JSONClass root = JSON.Parse(asset.text).AsObject;
		for (int i = 0; i < root.Count; i++)
		{
			JSONNode node = root[i];
			Config c = new Config();
			// Keys must be integer text, or int.Parse throws.
			c.m_id = int.Parse(root.key(i));
			c.m_aniName = node["aniName"];
			c.m_castAniName = node["castAniName"];
			c.m_aniType = node["aniType"].AsInt;
			c.m_objType = node["objType"].AsInt;
			c.m_Aniparam1 = ToFloat(node["aniparam1"].Value);
			c.m_Aniparam2 = ToFloat(node["aniparam2"].Value);
			JSONArray fx = node["fx"].AsArray;
			for (int j = 0; fx != null && j < fx.Count; j++)
			{
				Config.FxItem item = new Config.FxItem();
				item.name = fx[j]["name"];
				item.frame = ToFloat(fx[j]["frame"].Value);
				c.m_fx.Add(item);
			}
			m_configs.Add(c);
			m_dict[c.m_id] = c;
		}
	}

	private static float ToFloat(string s)
	{
		float v;
		// Invariant culture reads "1.5" the same under any locale; text that fails to parse gives
		// 0.
		float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v);
		return v;
	}

	public Config GetConfigByID(int id)
	{
		// Loaded on the first lookup; without the asset only the inspector entries exist.
		if (m_dict == null)
		{
			Load();
		}
		Config c;
		// An unknown id gives null.
		return m_dict.TryGetValue(id, out c) ? c : null;
	}
}
