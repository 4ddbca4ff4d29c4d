/*
 * Shows the level title and a progress line during PVE fights. Once LevelFlowCtrl reports the
 * level initialised, SetUI picks a progress event by level type and binds one of three formatters.
 * Each formatter writes the stage label and activates the parent if it is inactive.
 */
using UnityEngine;

public class UIPVEModeText : MonoBehaviour
{
	public UILabel labTitle;

	public UILabel labStage;

	[SerializeField]
	private GameObject parent;

	private string strStage = "关卡进程：";

	private void Awake()
	{
	}

	private void Start()
	{
		LevelFlowCtrl.instance.delInit += new LevelFlowCtrl.LevelInitFinished(this.SetUI);
	}

	protected void SetUI()
	{
		// Arena and Plunder show no progress. Chase and Escort also draw an initial 0 of 10 before
		// their first stage event.
		switch (LevelData.levelType)
		{
		case GlobalDef.LevelType.Arena:
		case GlobalDef.LevelType.Plunder:
			return;
		case GlobalDef.LevelType.Barrack:
		case GlobalDef.LevelType.Rescue:
			LevelFlowCtrl.instance.LoginEventKillBarrack(new LevelFlowCtrl.DelStep(this.EventStage));
			return;
		case GlobalDef.LevelType.Endless:
			LevelFlowCtrl.instance.LoginEventStep(new LevelFlowCtrl.DelStep(this.EventEndLessStage));
			return;
		case GlobalDef.LevelType.Chase:
		case GlobalDef.LevelType.Escort:
			LevelFlowCtrl.instance.LoginEventStage(new LevelFlowCtrl.DelStep(this.EventStepPercent));
			this.EventStepPercent(0, 10);
			return;
		default:
			LevelFlowCtrl.instance.LoginEventStep(new LevelFlowCtrl.DelStep(this.EventStage));
			return;
		}
	}

	private void EventStage(int kill, int sum)
	{
		if (this.labStage)
		{
			string text = TextDataManager.GetText("BATTLE_UI_LEVEL_PROGRESS", null, TextDataManager.LANGUAGE.DEFAULT);
			this.labStage.text = string.Format(text, kill, sum);
		}
		this.Show();
	}

	private void EventEndLessStage(int kill, int sum)
	{
		// A zero count is treated as 1 before the offset is added. With stepByLevel 5, counts 0
		// and 1 both show 6 and a count of 3 shows 8.
		if (kill == 0)
		{
			kill = 1;
		}
		kill += EndLessManager.stepByLevel;
		string text = TextDataManager.GetText("BATTLE_UI_ENDLESS_STAGE_INDEX", null, TextDataManager.LANGUAGE.DEFAULT);
		if (this.labStage)
		{
			this.labStage.text = string.Format(text, kill);
		}
		this.Show();
	}

	private void EventStepPercent(int cur, int max)
	{
		if (this.labStage)
		{
			string text = TextDataManager.GetText("BATTLE_UI_LEVEL_PROGRESS", null, TextDataManager.LANGUAGE.DEFAULT);
			this.labStage.text = string.Format(text, cur, max);
		}
		this.Show();
	}

	private void Show()
	{
		if (this.parent && !this.parent.activeSelf)
		{
			SafeGameObject.SetActiveSafe(this.parent, true);
		}
	}

	public void SetTitle(string text)
	{
		if (this.labTitle)
		{
			this.labTitle.text = text;
		}
	}
}
