using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

//角色技能列表
public class SkillManager
{
	public List<SkillItem> skills = new List<SkillItem>();

	//主角装备中的技能
	public List<SkillItem> normalSkills
	{
		// The same list, not a copy.
		get { return skills; }
	}

	public void Add(SkillItem item)
	{
		skills.Add(item);
	}

	public void Clear()
	{
		skills.Clear();
	}

	public int count()
	{
		return skills.Count;
	}

	public SkillItem getSkillByIdx(int idx)
	{
		if (idx < 0 || idx >= skills.Count)
		{
			return null;
		}
		return skills[idx];
	}

	public SkillItem getSkillByTemplateID(int templateID)
	{
		return skills.Find(s => s.templateID == templateID);
	}

	//主角: 按装备顺序建立技能, 等级取自全部技能存档
	public void InitHeroSkillList()
	{
		HeroSkillDataSource source = HeroSkillDataSource.instance;
		skills.Clear();
		for (int i = 0; i < source.EquipSkill.Count; i++)
		{
			int id = source.EquipSkill[i];
			// Empty slots and ids missing from the skill table are skipped, so an index in skills
			// can differ from the equipped slot index.
			if (id <= 0 || SkillData.GetData(id) == null)
			{
				continue;
			}
			SkillItem item = new SkillItem(id);
			ObscuredInt lv;
			if (source.AllHeroSkill.TryGetValue(id, out lv))
			{
				// Skills with no saved level stay at 1; saved levels below 1 are raised to 1.
				item.level = UnityEngine.Mathf.Max(1, (int)lv);
			}
			skills.Add(item);
		}
	}
}
