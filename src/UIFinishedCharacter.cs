using UnityEngine;

/// <summary>
/// A hero on the finish panel: gives him the level's experience and shows level and experience.
/// </summary>
public class UIFinishedCharacter : MonoBehaviour
{
	public UILabel labLevel;
	public UILabel labExp;
	public UISprite sprHead;
	private HeroData data;
	private int addExp;

	public void Init(Player player, HeroData heroData, int exp)
	{
		data = heroData;
		addExp = exp;
		if (data == null)
			return;
		data.AddExp(exp);
		if (sprHead && player)
			sprHead.spriteName = player.iconNameByBattle;
		EffectUpdateEXP();
	}

	public void EffectUpdateEXP()
	{
		if (data == null)
			return;
		if (labLevel)
			labLevel.text = data.level.ToString();
		if (labExp)
			labExp.text = "+" + addExp;
	}
}
