/*
 * Lets the player try the six-piece set. Start builds the items and puts their icons into Icons.
 * Unless dungeon 360005 is already passed, tryGodEquip equips the set on the main hero, shows a
 * tip and enters that dungeon one second later.
 */
using UnityEngine;

public class TryGodEquip : MonoBehaviour
{
    public UISprite[] Icons;

    EquipmentItem[] items;

    int E_WEAPON_ID = 650105;
    int E_BODY_ID = 650106;
    int E_LEG_ID = 650107;
    int E_HAND_ID = 650108;
    int E_BOOT_ID = 650109;
    int E_JEWELRY_ID = 650110;

    void Start()
    {
        items = new EquipmentItem[6];
        items[0] = new EquipmentItem(new LocalEquipData(E_WEAPON_ID, 0, 0, 0));
        items[1] = new EquipmentItem(new LocalEquipData(E_BODY_ID, 0, 0, 0));
        items[2] = new EquipmentItem(new LocalEquipData(E_LEG_ID, 0, 0, 0));
        items[3] = new EquipmentItem(new LocalEquipData(E_HAND_ID, 0, 0, 0));
        items[4] = new EquipmentItem(new LocalEquipData(E_BOOT_ID, 0, 0, 0));
        items[5] = new EquipmentItem(new LocalEquipData(E_JEWELRY_ID, 0, 0, 0));
        // Icons needs at least six entries, in items order; readData runs before icon is read.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].readData();
            Icons[i].spriteName = items[i].icon;
        }
    }

    void Update()
    {

    }

    public void tryGodEquip()
    {
        // Only UIBattlePanel.ShowGameEnd on the dungeon's first pass takes the pieces off again.
        if (DungeonDataManager.GetStaticData(360005).IsPassed())
        {
            return;
        }
        // Each SwitchItem result is stored in GuideLocalData by slot, as buyGodEquip does in the
        // shop panel.
        HeroData hero = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        MonoInstancePool.getInstance<GuideLocalData>().item_WEAPON = hero.equipmentList.SwitchItem(items[0]);
        MonoInstancePool.getInstance<GuideLocalData>().item_BODY = hero.equipmentList.SwitchItem(items[1]);
        MonoInstancePool.getInstance<GuideLocalData>().item_LEG = hero.equipmentList.SwitchItem(items[2]);
        MonoInstancePool.getInstance<GuideLocalData>().item_HAND = hero.equipmentList.SwitchItem(items[3]);
        MonoInstancePool.getInstance<GuideLocalData>().item_BOOT = hero.equipmentList.SwitchItem(items[4]);
        MonoInstancePool.getInstance<GuideLocalData>().item_JEWELRY = hero.equipmentList.SwitchItem(items[5]);

        UITipManager.instance.ShowTip("Tip_EquipGod", -1);

        // Invoke runs EnterGame by name after one second, leaving the tip time to show; the string
        // must match the method name.
        Invoke("EnterGame", 1f);

        MonoInstancePool.getInstance<GuideLocalData>().writeGodEquipBI(GuideController.GUIDE_BI_ID_TYPE.TRY_ON);
    }

    void EnterGame()
    {
        // Sets level data for the same dungeon id checked in tryGodEquip, then switches scene.
        LevelData.SetData(360005, 1);
        SceneCtrl.ToGame();
    }
}
