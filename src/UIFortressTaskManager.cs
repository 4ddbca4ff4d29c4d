/*
 * Builds and refreshes the rows of the fortress task screen. Update rebuilds whenever
 * FortressTaskManager is dirty: UpdateUI walks the tasks, redraws each dirty task's existing row
 * or spawns a new row from the TaskCell prefab, then asks the table to reposition. On the first
 * build after the screen is enabled, the first active row opens its detail panel two frames later.
 * Enabling and disabling the screen hide and restore the shared cameras and currency bar, and
 * disabling also saves task and hero data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFortressTaskManager : MonoBehaviour
{
    public Transform GuideQuickSelectBtn;
    public GameObject ActivityOnObj;
    public UITable TaskTable;
    public GameObject TaskCell;

    List<GameObject> Cells = new List<GameObject>();


    /// <summary>
    /// firstEnter is set on each enable and consumed by InitDetail; delayStart and detailDelay then
    /// count frames until the detail opens.
    /// </summary>
    bool firstEnter = false;
    int detailDelay = 0;
    bool delayStart = false;
    // Use this for initialization
    void Start()
    {
        UpdateUI();
    }

    void OnEnable()
    {
        UIManager.HideRenderTextureCamera();
        UIManager.HideMainCamera();
        UICurrencyManager.ShowRightVisble(false);
        firstEnter = true;

        FortressTaskManager.instance.UpdateVip();

        // The activity marker shows only while the experience activity multiplier is above 1, the
        // same test that adds extra reward items on collect.
        if(ActivityDataManager.getInstance() != null && ActivityDataManager.getInstance().checkExprienceActivity() > 1)
        {
            SafeGameObject.SetActiveSafe(ActivityOnObj, true);
        }
        else
        {
            SafeGameObject.SetActiveSafe(ActivityOnObj, false);
        }
    }

    void OnDisable()
    {
        // When the app is quitting, the menu is not restored, but data is still saved below.
        if (!GlobalData.bAppQuit)
        {
            UICurrencyManager.ShowRightVisble(true);
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
        }

        FortressTaskManager.instance.SaveData();

        if (HeroManager.instance != null)
        {
            HeroManager.instance.saveGeneralHero();
        }

        if (FortressTaskManager.instance != null)
        {
            FortressTaskManager.instance.UpdateMainMenuMessage();
        }
    }

    void Update()
    {
        if (FortressTaskManager.instance.isDirty)
        {
            UpdateUI();
        }

        if(delayStart)
        {
            detailDelay++;
        }
        // The counter reaches 2 on the second Update that sees delayStart set. Only the first
        // active row in Cells then opens its detail, with closeSelf false so it cannot toggle
        // closed.
        if(detailDelay >= 2)
        {      
            foreach (GameObject item in Cells)
            {
                if (item.activeSelf)
                {
                    item.GetComponent<UIFortressTask>().InitShowDetail(false);
                    break;
                }
            }

            delayStart = false;
            detailDelay = 0;
        }


    }

    /// <summary>
    /// Needs at least one row in Cells; turns the first row off and on again.
    /// </summary>
    void ResetActiveCurCell()
    {
        SafeGameObject.SetActiveSafe(Cells[0],false);
        SafeGameObject.SetActiveSafe(Cells[0], true);
    }

    /// <summary>
    /// Linear search by taskId; returns null when no row holds that task.
    /// </summary>
    public UIFortressTask GetTaskCell(int taskId)
    {
        foreach (var item in Cells)
        {
            if(item.GetComponent<UIFortressTask>().taskId == taskId)
            {
                return item.GetComponent<UIFortressTask>();
            }
        }
        return null;
    }

    void UpdateUI()
    {
        FortressTaskManager manager = FortressTaskManager.instance;

        // Cleared before the walk, so only changes made after this call trigger the next rebuild.
        manager.isDirty = false;
        
        // task
        List<FortressTask> tasks = manager.Tasks;
        for (int i = 0; i < tasks.Count; ++i)
        {
            FortressTask task = tasks[i];
            if (!task.isDirty)
            {
                continue;
            }

            task.isDirty = false;

            // Rows are matched by task id. An END task with no row gets none, and rows are never
            // removed here; an ended row only hides itself.
            bool bCreateCell = true;
            bool notNew = task.currentStatus == FortressTaskStatus.END;

            foreach (GameObject go in Cells)
            {
                UIFortressTask cell = go.GetComponent<UIFortressTask>();
                if (cell.taskId == (int)task.id)
                {
                    cell.UpdateUI((int)task.id);

                    bCreateCell = false;
                    break;
                }
            }

            if (bCreateCell && !notNew)
            {
                GameObject go = (GameObject)Instantiate(TaskCell, Vector3.zero, Quaternion.identity);

                Transform t = go.transform;
                t.parent = TaskTable.transform;
                t.localPosition = Vector3.zero;
                t.localScale = Vector3.one;

                SafeGameObject.SetActiveSafe(go, true);

                go.GetComponentInChildren<UIFortressTask>().UpdateUI((int)task.id);

                Cells.Add(go);
            }
        }

        InitDetail();

        TaskTable.repositionNow = true;

        // While the guide is running and its current event is at step 0, the guide is advanced 0.2
        // seconds later through continueGuide, which checks the guide state again.
        if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide) {
            GuiModuleBase guiModule = GuideManager._instance.getCurEvent();
            if (guiModule != null && guiModule.curStep == 0) {

                Invoke ("continueGuide", 0.2f);
            }
        }
    }

    void continueGuide(){

        if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide && MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == (int)GlobalDef.GuideModuleIdx.ENTER_YUAN_ZHENG) {

            GuideManager._instance.getCurEvent().next ();
        }
    }

    /// <summary>
    /// Destroys every row and empties Cells.
    /// </summary>
    void ClearCell()
    {
        foreach (GameObject item in Cells)
        {
            Destroy(item);
        }

        Cells.Clear();
    }

    void InitDetail()
    {
        Debug.Log("Init Detail");
        if(!firstEnter)
        {
            return;
        }

        delayStart = true;
        firstEnter = false;
    }
}
