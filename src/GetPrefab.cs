/*
 * Loads assets from Resources by fixed paths each time a member is read; nothing is cached, so
 * every read calls Resources.Load again. The level getters build their names from LevelData's
 * current dungeon and config ids, and the camera getter builds on the map getter. The slot and
 * panel getters return a component found on the loaded prefab asset itself, not on a scene
 * instance. The click-effect getter differs: it takes a pooled instance from PrefabManager.
 */
using UnityEngine;

public static class GetPrefab
{
   
    private  const string PATH_ENEMIES = "Prefab/Monster";

    public static Transform GetMonster(string name)
    {
        // The result is the prefab asset's own transform, not a spawned copy. A name with no
        // prefab is logged and gives null.
        GameObject prefab = Resources.Load(PATH_ENEMIES + "/" + name) as GameObject;
        
        if (!prefab)
        {
            Debug.Log("resource not have name =" + PATH_ENEMIES + name);
            return null;
        }
        return prefab.transform;
    }

    public static GameObject curLevelRes 
    {
        get
        {
            // The map prefab name is the "resname" value stored for the current dungeon id.
            string resname = StaticDungeon.Instance().getStr(LevelData.curDungeonId, "resname");
            return Resources.Load("Prefab/Map/" + resname) as GameObject;
        }
    }

    public static GameObject curLevelConfig
    {
        get
        {
            // For example, a config id of 3 loads "Prefab/Map/Config/LevelConfig_3".
            string prefabName = "LevelConfig_" + LevelData.curConfigID;
            return Resources.Load("Prefab/Map/Config/" + prefabName) as GameObject;
        }
    }

    public static GameObject curLevelCam 
    { 
        get
        {
      
            // The camera prefab is named after the map prefab, so "Forest" gives "CP_Forest". This
            // reads curLevelRes, which loads the map again; if the map is absent, reading its name
            // throws.
            string prefabname = "CP_" + curLevelRes.name;
            return Resources.Load("Prefab/Map/Camera/" + prefabname) as GameObject;
        }
    }

    public static EqptSlot equipSlot
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Equipment/EquipItem") as GameObject;
            // GetComponent runs on the prefab asset, so changes to the returned slot change the
            // asset rather than a copy. A missing prefab leaves go null, and this line then
            // throws.
            EqptSlot slot = go.GetComponent<EqptSlot>();

            return slot;
        }
    }

    public static MTLSlot MTLSlot
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Equipment/EquipMatItem") as GameObject;
            MTLSlot slot = go.GetComponent<MTLSlot>();

            return slot;
        }
    }
    
    public static PotionSlot potionSlot
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Equipment/PotionItem") as GameObject;
            PotionSlot slot = go.GetComponent<PotionSlot>();

            return slot;
        }
    }

    public static UILieutSlot lieutSlot
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Equipment/LieutItem") as GameObject;
            UILieutSlot slot = go.GetComponent<UILieutSlot>();

            return slot;
        }
    }

    public static CommonSlot moneySlot
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Equipment/MoneyItem") as GameObject;
            CommonSlot slot = go.GetComponent<CommonSlot>();

            return slot;
        }
    }

    public static CommonSlot creditSlot
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Equipment/CreditItem") as GameObject;
            CommonSlot slot = go.GetComponent<CommonSlot>();

            return slot;
        }
    }

    public static GameObject uiEffUpgrade
    {
        get
        {
            GameObject effUpgrade = Resources.Load("Prefab/Effect/UI/ef_UI_Update001") as GameObject;
            return effUpgrade;
        }
    }

    public static UIEndLessFinish pnlEndLessFinish
    {
        get
        {
            GameObject go = Resources.Load("Prefab/UI/Endless/pnl_EndLessFinish") as GameObject;
            UIEndLessFinish panel = go.GetComponent<UIEndLessFinish>();
            return panel;
        }
    }

    public static GameObject effClickMap
    {        
        get
        {
            // Each read spawns a new pooled instance at the origin, so each read should be matched
            // by a PrefabManager Despawn.
            return PrefabManager.Instance().Spawn("ef_other_dianjiquan_01").gameObject;
        }
        
    }

}
