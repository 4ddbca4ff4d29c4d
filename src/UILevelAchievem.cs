using UnityEngine;

/// <summary>
/// One of the three star conditions on the battle UI.
/// </summary>
public class UILevelAchievem : MonoBehaviour
{
	public UILabel labDesc;
	public UISprite sprStar;

	public void Init(int index, int state)
	{
		if (labDesc)
			labDesc.text = TextDataManager.GetText("BATTLE_UI_STAR_" + (index + 1));
		if (sprStar)
			sprStar.enabled = state > 0;
	}

	public void SetToUIDesc(bool isDesc)
	{
		if (labDesc)
			SafeGameObject.SetActiveSafe(labDesc.gameObject, isDesc);
	}
}
