/*
 * Holds the player's guide progress as one flag per module in module_finished, stored as an int
 * array through PlayerPrefsX and saved after every change. readData loads the flags, sets
 * closeGuide when every module is done, and decides startSecondGuide from module 11 and three
 * dungeon star ratings. The class also keeps the equipment items set during a guide so that
 * resetEquip can switch them off again.
 */
using UnityEngine;

public class GuideLocalData : MonoBehaviour{

    public bool closeGuide = false;

    /// <summary>
    /// One entry per module index from 0 to 19. Any value above 0 means finished.
    /// </summary>
    public int[] module_finished = new int[20];
    public int curGuideModule = -1;
    public int curGuideModuleStep = -1;
    public bool startSecondGuide = false;

    //装备
    public EquipmentItem item_WEAPON = null;
    public EquipmentItem item_BODY = null;
    public EquipmentItem item_LEG = null;
    public EquipmentItem item_HAND = null;
    public EquipmentItem item_BOOT = null;
    public EquipmentItem item_JEWELRY = null;

    public bool canNotUseDodge = false;
    public bool canNotClickBack = false;
	public GuideLocalData(){
        for( int i = 0; i < module_finished.Length; i++ )
        {
            module_finished[i] = 0;
        }
	}

    /// <summary>
    /// An index outside 0 to 19 returns false instead of throwing.
    /// </summary>
    public bool isFinished( int type )
    {
        if( type < 0 || type >= module_finished.Length )
        {
            return false;
        }
        if( module_finished[type] > 0 )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// curGuideModule must already be a valid index. Unlike setFinish, this method does no range
    /// check, so the default of -1 would throw.
    /// </summary>
    public void setCurFinish()
    {
        if(curGuideModule == 13 )
        {
            module_finished[14] = 1;
        }
        module_finished[curGuideModule] = 1;
        saveData();
    }

    public void setFinish( int type )
    {
        if( type < 0 || type >= module_finished.Length )
        {
            return;
        }
        // Finishing module 13 also marks module 14 finished. setNotFinish does not reverse this
        // pairing.
        if (type == 13)
        {
            module_finished[14] = 1;
        }
        module_finished[type] = 1;
        saveData();
    }

    public void setNotFinish(int type)
    {
        if (type < 0 || type >= module_finished.Length)
        {
            return;
        }
        module_finished[type] = 0;
        saveData();
    }

    public void saveData()
    {
        PlayerPrefsX.SetIntArray(UserDataDef.UserProName[67], module_finished);
        GlobalFunc.SaveData();
    }

    public void readData()
    {
        if( PlayerPrefsX.hasKey(UserDataDef.UserProName[67]) )
        {
            int[] tmpList = PlayerPrefsX.GetIntArray(UserDataDef.UserProName[67]);
            // Copies only as many entries as both arrays hold. For example, a stored array of 15
            // entries leaves indices 15 to 19 at 0, and a longer stored array is cut off at 20.
            for (int i = 0; i < tmpList.Length && i < module_finished.Length; i++)
            {
                module_finished[i] = tmpList[i];
            }
            if (allFinished())
            {
                closeGuide = true;
            }
        }
        DungeonData dungeon1 = DungeonDataManager.GetStaticData( 360004 );
        DungeonData dungeon2 = DungeonDataManager.GetStaticData(360005);
        DungeonData dungeon3 = DungeonDataManager.GetStaticData(360006);
        // The second guide starts only if module 11 is finished and all three dungeons have at
        // least one star.
        if (isFinished(11) && ((int)dungeon1.star > 0) && ((int)dungeon2.star > 0) && ((int)dungeon3.star > 0))
        {
            startSecondGuide = true;
        }
        else
        {
            startSecondGuide = false;
        }
            // When the guide is closed, every flag is forced to 1 in memory only, with no save.
            if (closeGuide)
            {
                closeAllGuide();
            }
    }

    public void closeAllGuide()
    {
        for (int i = 0; i < module_finished.Length; i++)
        {
            module_finished[i] = 1;
        }
    }

    /// <summary>
    /// Works like allFinished but records the result in closeGuide. It can set closeGuide to true
    /// but never clears it.
    /// </summary>
    public void checkGuide()
    {
        bool close = true;
        for (int i = 0; i < module_finished.Length; i++)
        {
            if (module_finished[i] <= 0)
            {
                close = false;
                break;
            }
        }
        if (close)
        {
            closeGuide = true;
        }
    }

    public bool allFinished()
    {
        bool finish = true;
        for( int i = 0; i < module_finished.Length; i++ )
        {
            if( module_finished[i] <= 0 )
            {
                finish = false;
                break;
            }
        }
        return finish;
    }

    public bool isInGuideGame()
    {
        if( curGuideModule == 0 
            || curGuideModule == 1
            || curGuideModule == 5
            || curGuideModule == 8
            || curGuideModule == 11
            || curGuideModule == 15
            || curGuideModule == 19
            )
        {
            return true;
        }
        return false;
    }

    public bool isGuideCard()
    {
        if ( curGuideModule == 3
            || curGuideModule == 17
            || curGuideModule == 12
            )
        {
            return true;
        }
        return false;
    }

    public void resetEquip()
    {
        // Switches off each stored item that is not null, then clears all six fields and saves the
        // hero and the item bag. It also reports event step 1.
        HeroData data = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        if (item_WEAPON != null)
        {
            data.equipmentList.SwitchItem(item_WEAPON, false);
        }
        if (item_BODY != null)
        {
            data.equipmentList.SwitchItem(item_BODY, false);
        }
        if (item_LEG != null)
        {
            data.equipmentList.SwitchItem(item_LEG, false);
        }
        if (item_HAND != null)
        {
            data.equipmentList.SwitchItem(item_HAND, false);
        }
        if (item_BOOT != null)
        {
            data.equipmentList.SwitchItem(item_BOOT, false);
        }
        if (item_JEWELRY != null)
        {
            data.equipmentList.SwitchItem(item_JEWELRY, false);
        }
        item_WEAPON = null;
        item_BODY = null;
        item_LEG = null;
        item_HAND = null;
        item_BOOT = null;
        item_JEWELRY = null;
        MonoInstancePool.getInstance<HeroManager>().saveMainHero();
        MonoInstancePool.getInstance<BagManager>().saveByType((int)GlobalDef.BAG_ITEM_TAG.ITEM);
        MonoInstancePool.getInstance<GuideLocalData>().writeGodEquipBI(1);
    }

    /// <summary>
    /// Marks modules 0 to cur-1 finished on the pooled instance, with one save per module. For
    /// example, cur = 3 marks 0, 1 and 2 and saves three times. A cur of 0 or less does nothing.
    /// </summary>
    public void setBeforeModuleFinish(int cur)
    {
        for (int i = 0; i < cur; i++)
        {
            MonoInstancePool.getInstance<GuideLocalData>().setFinish(i);
        }
    }

    /// <summary>
    /// Sends a "tryGodEquip" analytics event whose payload is a JSON object holding the step
    /// number.
    /// </summary>
    public void writeGodEquipBI(int step)
    {
        string eventName = "tryGodEquip";
        SimpleJson.JsonObject obj = new SimpleJson.JsonObject();
        obj.Add("step", step);

        AndroidScript.instance.LogEvent(eventName, obj.ToString());
    }
}
