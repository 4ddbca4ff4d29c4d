/*
 * Shows the PVP win panel with full experience, gold and credit. It counts the win by the main
 * hero's weapon type, shows the HP comparison after a timeout, and reports the mission completed.
 */
using UnityEngine;

public class UIPVPFinishWin : UIBattleFinishPanel
{
	[SerializeField]
	private UILabel labHPTip;

	public override void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		this.ShowGift(LevelData.GetCurLevelExp(), DungeonItem.GetData(LevelData.curDungeonId).giftMoney);
		int creditPoint = (int)StaticGlobal_parameter.Instance().GetParam(850077);
		this.ShowCreditPoint(creditPoint);
		// Reads the weapon slot of the main hero's equipment; a weapon type other than the three
		// checked below records nothing.
		GlobalDef.EquipNeedRoleType weaponType = HeroManager.instance.getMainHero().equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON).weaponType;
		if (weaponType == GlobalDef.EquipNeedRoleType.E_TWOKNIFE)
		{
			DataStatistics.instance.AddRecord("WinPVP_shuangdao", 1, true);
		}
		else if (weaponType == GlobalDef.EquipNeedRoleType.E_KNIFE)
		{
			DataStatistics.instance.AddRecord("WinPVP_dajian", 1, true);
		}
		else if (weaponType == GlobalDef.EquipNeedRoleType.E_LONGKNIFE)
		{
			DataStatistics.instance.AddRecord("WinPVP_changbing", 1, true);
		}
		if (this.labHPTip)
		{
			// Follows the same timeout rule as the loss panel, but with the COMPARE_MORE text key
			// in place of COMPARE_LESS.
			if (LevelFlowCtrl.instance.isTimeOver)
			{
				int myHeroHPPert = LevelFlowCtrl.instance.myHeroHPPert;
				int enemyHeroHPPert = LevelFlowCtrl.instance.enemyHeroHPPert;
				string text = TextDataManager.GetText("BATTLE_UI_PVP_HP_COMPARE_MORE", null, TextDataManager.LANGUAGE.DEFAULT);
				this.labHPTip.text = string.Format(text, myHeroHPPert, enemyHeroHPPert);
				this.labHPTip.enabled = true;
			}
			else
			{
				this.labHPTip.enabled = false;
			}
		}
		AndroidScript.instance.onMissionCompleted(LevelData.curDungeonId.ToString());
	}

	protected override void AddTweenToItem()
	{
		this.startDelay = 0.64f;
		this.twnTime = 0.24f;
		base.AddTweenToItem();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
