using UnityEngine;

/// <summary>
/// The PVE battle panel; the guides point at its skill button.
/// </summary>
public class UIBattlePVEPanel : UIBattlePanel
{
	[SerializeField]
	private Transform skillTrans;

	public Transform GetSkillTrans()
	{
		// 主角的技能按钮按技能运行时生成，引导指向第一个
		UIGrid grid = uiHero ? uiHero.GetComponentInChildren<UIGrid>() : null;
		if (grid && grid.transform.childCount > 0)
			return grid.transform.GetChild(0);
		return skillTrans;
	}
}
