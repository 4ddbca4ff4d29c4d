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
		if (player && skill != null && !player.IsDead())
			player.OnSkill(skill.templateID);
	}
}
