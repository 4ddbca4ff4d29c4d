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
		return skillTrans;
	}
}
