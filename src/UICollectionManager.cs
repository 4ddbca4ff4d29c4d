/*
 * Drives the daily dungeon collection panel. UpdateUI reads the taken flag and the totals from
 * DungeonDataManager to fill three fixed slots (gold, diamond and material) plus the take button.
 * TakeDailyCollection either sends a server request or updates local data; both paths end in the
 * same callback, which refreshes the panel and opens a success window listing what was received.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICollectionManager : MonoBehaviour
{
    [SerializeField] UIGrid awardGrid;
    [SerializeField] UICollectionAwardItem award1;
    [SerializeField] UICollectionAwardItem award2;
    [SerializeField] UICollectionAwardItem award3;
    [SerializeField] UIButton btnTake;
    [SerializeField] UILabel btnTakeTxt;

    [SerializeField] UILabel curDungeonNum; // 当前完成的关卡数量

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public virtual void UpdateUI()
    {
        // Once taken, the button is disabled and its label switches to the second text key, while
        // every slot shows its taken marker.
        bool bToken = DungeonDataManager.instance.bDailyCollectionTaken;

        if (btnTake)
        {
            btnTake.isEnabled = !bToken;
        }

        if (btnTakeTxt)
        {
            string strTxt = bToken ? "UI_TEXT_DUNGEON_DAILY_COLLECTION_2" : "UI_TEXT_DUNGEON_DAILY_COLLECTION_1";
            btnTakeTxt.text = TextDataManager.GetText(strTxt);
        }

        if (curDungeonNum)
        {
            // Shows the number of passed special dungeons from DungeonDataManager.
            curDungeonNum.text = string.Empty + DungeonDataManager.instance.GetPassedSpecialDungeonNum();
        }

        List<DungeonCollectionData> lst = DungeonDataManager.instance.GetTotalCollectionData();

        // 金币
        DungeonCollectionData dataGold = DungeonDataManager.instance.GetCollectionDataByType(lst, (int)AwardItem.TYPE.GOLD);
        // The three slots are used without null checks, so they must be assigned; a slot with a
        // count of 0 or less is hidden.
        if (dataGold.m_num > 0)
        {
            SafeGameObject.SetActiveSafe(award1.gameObject, true);
            // The gold slot is looked up by GOLD but drawn with the MANY_GAME_MONEYS type, which
            // picks its icon.
            award1.UpdateUI((int)AwardItem.TYPE.MANY_GAME_MONEYS, 0, dataGold.m_num, bToken);
        }
        else
        {
            SafeGameObject.SetActiveSafe(award1.gameObject, false);
        }

        // 钻石
        DungeonCollectionData dataDiamond = DungeonDataManager.instance.GetCollectionDataByType(lst, (int)AwardItem.TYPE.DIAMOND);
        if (dataDiamond.m_num > 0)
        {
            SafeGameObject.SetActiveSafe(award2.gameObject, true);
            award2.UpdateUI((int)AwardItem.TYPE.DIAMOND, 0, dataDiamond.m_num, bToken);
        }
        else
        {
            SafeGameObject.SetActiveSafe(award2.gameObject, false);
        }

        // 材料
        DungeonCollectionData dataMaterial = DungeonDataManager.instance.GetCollectionDataByType(lst, (int)AwardItem.TYPE.MATERIAL);
        if (dataMaterial.m_num > 0)
        {
            SafeGameObject.SetActiveSafe(award3.gameObject, true);
            award3.UpdateUI((int)AwardItem.TYPE.MATERIAL, dataMaterial.m_templateID, dataMaterial.m_num, bToken);
        }
        else
        {
            SafeGameObject.SetActiveSafe(award3.gameObject, false);
        }

        // Hiding or showing slots changes the layout, so the grid is asked to re-arrange its
        // children.
        awardGrid.repositionNow = true;
    }

    // 领取每日通关奖励
    public void TakeDailyCollection()
    {
        // Offline mode changes local data first, so the shared callback already sees the taken
        // state when it refreshes.
        if (GlobalData.bEnableNetwork)
        {
            TakeDailyCollectionServer();
        }
        else
        {
            DungeonDataManager.instance.TakeLocalDungeonDailyCollection();
            TakeDailyCollectionLocal();
        }
    }

    void TakeDailyCollectionLocal()
    {
        TakeDailyCollectionServer_callBack();
    }

    void TakeDailyCollectionServer()
    {
        HttpMsgHandler.SendDungeonCollection(GlobalDef.DungeonCollectionInfoType.GET_AWARD, new EventDelegate.Callback(TakeDailyCollectionServer_callBack));
    }

    void TakeDailyCollectionServer_callBack()
    {
        // Refreshes first so the button is disabled before the success window opens.
        UpdateUI();

        // 弹框
        List<DungeonCollectionData> lst = DungeonDataManager.instance.GetTotalCollectionData();
        List<SuccessItem> arrayItem = new List<SuccessItem>();
        // Every entry of the total list goes through AddSuccessItem; entries with no count or an
        // unhandled type add nothing.
        for (int i = 0; i < lst.Count; ++i)
        {
            AddSuccessItem(arrayItem, lst[i]);
        }

        UIShowSuccessWindow.instance.Show(gameObject, arrayItem.ToArray(), null);
    }

    /// <summary>
    /// Maps one collection entry to a success item. Gold and diamond use fixed icons and text keys,
    /// while material entries look up their icon and name by template id.
    /// </summary>
    void AddSuccessItem(List<SuccessItem> _list, DungeonCollectionData _data)
    {
        if (_data.m_num > 0)
        {
            switch (_data.m_type)
            {
                case (int)AwardItem.TYPE.GOLD:
                    SuccessItem itemGold = new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), _data.m_num);
                    _list.Add(itemGold);
                    break;
                case (int)AwardItem.TYPE.DIAMOND:
                    SuccessItem itemDia = new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), _data.m_num);
                    _list.Add(itemDia);
                    break;
                case (int)AwardItem.TYPE.MATERIAL:
                    string iconName = StaticMaterial.Instance().getStr(_data.m_templateID, "icon");
                    string name = EquipMatItem.GetName(_data.m_templateID);
                    SuccessItem itemMat = new SuccessItem(iconName, name, _data.m_num);
                    _list.Add(itemMat);
                    break;
            }
        }
    }
}
