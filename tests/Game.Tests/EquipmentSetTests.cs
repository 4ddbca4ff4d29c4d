using System.IO;
using UnityEngine;
using Xunit;
using Pro = GlobalDef.NewHeroProperty;

// Equipment sets: the six legendary pieces form one set whose 2, 4 and 6 piece bonuses reach the main hero.
[Collection("PlayerPrefs")]
public class EquipmentSetTests
{
	public EquipmentSetTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "sets_" + System.Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		SceneTable.Scenes["EquipmentSetTests"] = () => { };
		Application.LoadLevel("EquipmentSetTests");
		PlayerLoop.Step(1);
		HeroManager.instance.initData();
	}

	[Fact]
	public void WearingTheLegendaryPiecesCountsTheSetAndAddsItsBonuses()
	{
		HeroData hero = HeroManager.instance.getMainHero();
		hero.refreshProperty();
		float attack = hero.getMaxPro((int)Pro.PRO_ATTACK_INIT), crit = hero.getMaxPro((int)Pro.PRO_CRIT);

		for (int id = 650105; id <= 650108; id++)
			hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(id, 0, 0, 0)));
		hero.refreshProperty();
		EquipmentSet set = hero.equipmentList.equipmentSets.GetEquipmentSet(1);
		Assert.Equal(4, set.hasEquipment.Count);
		Assert.Equal(attack + 20, hero.getMaxPro((int)Pro.PRO_ATTACK_INIT));    // the 2-piece bonus
		Assert.Equal(crit + 10, hero.getMaxPro((int)Pro.PRO_CRIT));    // the 4-piece bonus

		hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(650109, 0, 0, 0)));
		hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(650110, 0, 0, 0)));
		hero.refreshProperty();
		Assert.Equal(6, set.hasEquipment.Count);
		Assert.Equal(attack + 20 + 50, hero.getMaxPro((int)Pro.PRO_ATTACK_INIT));    // and the 6-piece one
	}
}
