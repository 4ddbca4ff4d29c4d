using UnityEngine;

/// <summary>
/// A skill button of the battle panel: shows the skill's icon and casts it for its player.
/// </summary>
public class UIBattleSkill : MonoBehaviour
{
	public UISprite sprIcon;
	private Player player;
	private SkillItem skill;

	public void Init(Player p, SkillItem item)
	{
		player = p;
		skill = item;
		if (sprIcon)
			sprIcon.spriteName = StaticSkill.Instance().getStr(item.templateID, "icon");
	}

	void OnClick()
	{
		// 主角技能的冷却从按钮释放成功开始
		if (player && skill != null && !player.IsDead() && skill.IsReady() && player.OnSkill(skill.templateID))
			skill.OnSkill();
	}
}
