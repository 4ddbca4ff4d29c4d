using UnityEngine;

/// <summary>
/// Short texts popped over the battle (penalty arrival, ...).
/// </summary>
public class UIBattleTip : MonoBehaviour
{
	public static UIBattleTip instance;
	public UITipManager commonTip;
	public UILabel labDesc;

	void Awake()
	{
		instance = this;
	}

	public void PopDesc(string key)
	{
		if (labDesc)
		{
			labDesc.text = TextDataManager.GetText(key);
			SafeGameObject.SetActiveSafe(labDesc.gameObject, true);
		}
	}
}
