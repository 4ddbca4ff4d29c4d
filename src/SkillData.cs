using System.Collections.Generic;

/// <summary>
/// One row of the skill table, read once and cached. A skill has up to five effects
/// (effect1..effect5 columns); an effect of type 0 does nothing.
/// </summary>
public class SkillData
{
	public const int EFFECT_NUM = 5;

	public class EffectParam
	{
		public int type;            //GlobalDef.SkillType, 0 = 无效果
		public int obj;             //0 同类型 1 友方 2 敌方
		public float parameter1;    //伤害/治疗百分比, buff: buffID
		public float parameter2;    //固定值, buff: 对友方是否生效
		public int RT_effect;       //受击反应
		public string acceptor_effectid;
	}

	private static Dictionary<int, SkillData> s_datas = new Dictionary<int, SkillData>();

	public int templateID;
	public string name;
	public string icon;
	public string describe;
	public string info;
	public int editor_config_id;
	public int range_type;
	public float range_R;
	public float indicator_range;
	public float boss_warningtime;
	public int invincible;
	public int costSkillStone;
	public int rageskill_type;
	public int realm;
	public int face_type;
	public int camera;
	public string gifName;
	public int gifFrame;
	public bool bActive;
	public bool bOriginal;
	public List<EffectParam> m_effects = new List<EffectParam>();

	public static SkillData GetData(int id)
	{
		SkillData data;
		// A null is cached too for ids missing from the table, so each missing id is looked up
		// only once.
		if (!s_datas.TryGetValue(id, out data))
		{
			StaticSkill table = StaticSkill.Instance();
			data = table.HasData(id) ? new SkillData(table, id) : null;
			s_datas[id] = data;
		}
		return data;
	}

	private SkillData(StaticSkill table, int id)
	{
		templateID = id;
		name = TextDataManager.GetStrFromStaticData(table, id, "name");
		describe = TextDataManager.GetStrFromStaticData(table, id, "describe");
		info = TextDataManager.GetStrFromStaticData(table, id, "info");
		icon = table.getStr(id, "icon");
		editor_config_id = table.getInt(id, "editor_config_id");
		range_type = table.getInt(id, "range_type");
		range_R = table.getFloat(id, "range_R");
		indicator_range = table.getFloat(id, "indicator_range");
		boss_warningtime = table.getFloat(id, "boss_warningtime");
		invincible = table.getInt(id, "invincible");
		// A negative cost counts as 0.
		costSkillStone = UnityEngine.Mathf.Max(0, table.getInt(id, "cost_skillstone"));
		rageskill_type = table.getInt(id, "rageskill_type");
		realm = table.getInt(id, "realm");
		face_type = table.getInt(id, "face_type");
		camera = table.getInt(id, "camera");
		gifName = table.getStr(id, "gif_name");
		gifFrame = table.getInt(id, "gif_frame");
		// Only exactly 1 counts as true.
		bActive = table.getInt(id, "active") == 1;
		bOriginal = table.getInt(id, "original") == 1;
		// Always five entries, including type 0 ones, so m_effects[i - 1] matches column
		// effect{i}.
		for (int i = 1; i <= EFFECT_NUM; i++)
		{
			EffectParam ep = new EffectParam();
			// A negative type becomes 0, which means no effect.
			ep.type = UnityEngine.Mathf.Max(0, table.getInt(id, "effect" + i + "_type"));
			ep.obj = table.getInt(id, "effect" + i + "_obj");
			ep.parameter1 = table.getFloat(id, "effect" + i + "_parameter1");
			ep.parameter2 = table.getFloat(id, "effect" + i + "_parameter2");
			// A negative reaction counts as 0.
			ep.RT_effect = UnityEngine.Mathf.Max(0, table.getInt(id, "effect" + i + "_rt"));
			ep.acceptor_effectid = table.getStr(id, "effect" + i + "_acceptor");
			// The column value "-1" is stored as "0".
			if (ep.acceptor_effectid == "-1")
			{
				ep.acceptor_effectid = "0";
			}
			m_effects.Add(ep);
		}
	}
}
