using UnityEngine;

/// <summary>
/// The endless mode window (pnl_EndLess): attempts left and the start button.
/// </summary>
public class UIEndLessCtrl : MonoBehaviour
{
	public const int ENDLESS_DUNGEON_ID = 399001;
	public static bool isOpenFinishedPnl;
	public UILabel labCount;
	public UILabel labHighStep;

	/// <summary>
	/// The labels are refreshed every time the window opens.
	/// </summary>
	void OnEnable()
	{
		EndLessManager mng = EndLessManager.instance;
		if (labCount)
			labCount.text = mng.count + "/" + mng.maxCount;
		if (labHighStep)
			labHighStep.text = ((int)mng.highStep).ToString();
	}

	public void BtnStart()
	{
		// When no attempt is available the level data is not set and the scene does not change.
		if (!EndLessManager.instance.EnterEndLess())
		{
			UITipManager.instance.ShowNormal("Tip_EndLessNoCount");
			return;
		}
		LevelData.SetData(ENDLESS_DUNGEON_ID, 1);
		SceneCtrl.ToGame();
	}
}
