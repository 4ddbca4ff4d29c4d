using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily task window ("UIDailyTaskSysWnd"): one row per task of today with its reward and
/// progress. DailyTaskDataManager gives the reward itself when a task is done.
/// </summary>
public class UIDailyTaskSysWnd : MonoBehaviour
{
    public CommonSlot prfbItem;
    public UIGrid grid;

    private List<CommonSlot> m_itemPool = new List<CommonSlot>();

    void OnEnable()
    {
        UIManager.HideMainCamera();
        MainMenuManager.instance.MoveOutofCamera();
        UICurrencyManager.Hide();

        // 第一次打开后不再提示（functionUse 第 8 位）
        int functionUse = UserData.instance.functionUse;
        // Mask 8 is set and saved only once. Later opens skip the save and the menu tip check.
        if ((functionUse & 8) == 0)
        {
            functionUse = functionUse | 8;
            UserData.instance.functionUse = functionUse;
            // The flag is stored and saved right away, so it persists even if the window is never
            // closed normally.
            PlayerPrefsX.SetInt(UserDataDef.UserProName[82], functionUse);
            GlobalFunc.SaveData();
            MainMenuManager.instance.CheckFuncTip();
        }

        Refresh();
    }

    void OnDisable()
    {
        if (!GlobalData.bAppQuit)
        {
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
            UICurrencyManager.Show();
        }
    }

    public void Refresh()
    {
        StaticDaily_quest staticData = StaticDaily_quest.Instance();
        List<DailyTaskItem> tasks = DailyTaskDataManager.instance.tasks;
        // Every pooled row is hidden, then only the first tasks.Count rows are shown again. The
        // pool never shrinks.
        for (int i = 0; i < m_itemPool.Count; i++)
        {
            SafeGameObject.SetActiveSafe(m_itemPool[i], false);
        }

        for (int i = 0; i < tasks.Count; i++)
        {
            if (i >= m_itemPool.Count)
            {
                m_itemPool.Add(KMTools.AddChild<CommonSlot>(grid.gameObject, prfbItem));
            }
            CommonSlot item = m_itemPool[i];
            DailyTaskItem task = tasks[i];
            int id = task.templateID;
            item.SetIcon(GlobalFunc.GetIconByType(staticData.getInt(id, "award_type"), staticData.getInt(id, "award_id")));
            item.SetName(TextDataManager.GetStrFromStaticData(staticData, id, "describe"));
            // Progress is cut to whole numbers, e.g. "3 / 5".
            item.SetNum(string.Format("{0} / {1}", (int)task.cur, (int)task.total));
            SafeGameObject.SetActiveSafe(item, true);
        }
        grid.repositionNow = true;
    }

    public void BtnClose()
    {
        UIManager.instance.hide("UIDailyTaskSysWnd");
    }
}
