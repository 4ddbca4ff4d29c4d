/*
 * Achievement screen with type tabs and a list built over several frames. Start wires each tab's
 * onClick to SelectType, which moves the highlight and sets AchievementDataManager.isDirty. When
 * Update sees the flag and no build is running, it refreshes the total points and tab red dots,
 * and CreateList hides all pooled rows and stores the ids. From then on each Update adds up to six
 * rows until the ids run out. m_itemPool starts from preItems and grows with new clones. Enabling
 * hides the main menu, camera and currency bar, and disabling restores them unless the app is
 * quitting.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAchievementManager : MonoBehaviour
{
    public Transform guideTakeBtn;
    /// <summary>
    /// Pool index equals row index, so row i always reuses the same item.
    /// </summary>
    private List<UIAchievementItem> m_itemPool = new List<UIAchievementItem>();

    public UIAchievementItem m_prfbItem;

    public UILabel totalPoint;

    public UIScrollView list;
    public UIGrid grid;

    public UIAchievementItem[] preItems;

    private bool showNow = false;
    private int delay = 0;

    public List<UIAchievementTypeItem> m_achieveTypeLst = new List<UIAchievementTypeItem>();
    public UIAchievementTypeItem m_curSelectAchieve;

    private AchievementDataManager m_mng;
    /// <summary>
    /// 分批创建
    /// </summary>
    private bool createStep = false;
    private List<int> _lstData = new List<int>();
    private int stepNow = 0;
    // Use this for initialization
    void Start()
    {
        m_mng = AchievementDataManager.instance;

        totalPoint.text = "" + DataStatistics.instance.GetRecord("achievementPoint"); 

        for (int i = 0; i < m_achieveTypeLst.Count; i++)
        {
            m_achieveTypeLst[i].onClick = (item) =>
            {
                SelectType(item);
            };
        }
    }
    /// <summary>
    /// 更新成就点
    /// </summary>
    public void UpdateTotalPoint()
    {
        totalPoint.text = "" + DataStatistics.instance.GetRecord("achievementPoint"); 
    }
    // Update is called once per frame
    void Update()
    {
        if (m_mng == null)
            m_mng = AchievementDataManager.instance;
        // The createStep guard makes a dirty flag raised during a build wait until that build
        // ends.
        if (m_mng.isDirty && createStep == false)
        {
            m_mng.isDirty = false;
            m_curSelectAchieve.SetSelected(true);
            UpdateTotalPoint();
            CreateList();
            //刷新红点
            for (int i = 0; i < m_achieveTypeLst.Count; i++)
            {
                m_achieveTypeLst[i].UpdateNew();
            }
            showNow = true;
        }

        if (createStep == true)
        {
            // Runs in the same Update that started a build, so the first batch appears that frame.
            CreateItemStep(stepNow);
        }
    }

    void OnEnable()
    {
        UIManager.HideMainCamera();
        MainMenuManager.instance.MoveOutofCamera();

        UICurrencyManager.Hide();

        DataStatistics.instance.FreshData();

        // Seeded only while the pool is empty, so preItems are added once.
        if (m_itemPool.Count == 0)
        {
            for (int i = 0, len = preItems.Length; i < len; i++)
            {
                m_itemPool.Add(preItems[i]);
            }
        }
    }

    void OnDisable()
    {
        // Skipped during quit, when AccountManager has set bAppQuit.
        if (GlobalData.bAppQuit == false)
        {
            MainMenuManager.instance.setNewMsg(4, AchievementDataManager.instance.UpdateNotification());

            m_mng = null;

            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();

            UICurrencyManager.Show();
        }
    }
    /// <summary>
    /// 全部填充
    /// </summary>
    private void CreateList()
    {
        int count = 0;

        //先全部隐藏
        count = 0;
        for (; count < m_itemPool.Count; ++count)
        {
            m_itemPool[count].Hide();
        }
        // The ids come from the type of the currently selected tab.
        int curClickType = (int)m_curSelectAchieve.myType;
        List<int> lstData = AchievementDataManager.instance.GetAchieveListByType(curClickType);
        createStep = true;
        stepNow = 0;
        _lstData = lstData;
    }
    /// <summary>
    /// 分批创建成就列表
    /// </summary>
    /// <param name="startIndex"></param>
    private void CreateItemStep(int startIndex)
    {
        // Example with 14 ids: calls start at 0, 6 and 12, and the third creates rows 12 and 13,
        // then hits index 14. That ends the build and resets the scroll view. With exactly 12 ids
        // a third call at 12 just ends it.
        int perStep = 6;
        for (int i = 0; i < perStep; i++)
        {
            int curIndex = startIndex + i;
            if (curIndex >= _lstData.Count)
            {
                createStep = false;
                stepNow = 0;
                Debug.Log("reset scrollview position");
                list.ResetPosition();
                return;
            }
            CreateItem(curIndex, _lstData[curIndex]);
            grid.repositionNow = true;
        }

        stepNow += perStep;
    }

    private UIAchievementItem CreateItem(int idx, int _id)
    {
        UIAchievementItem item = null;

        // Reuses the pooled row at this index; otherwise clones the prefab under the grid and
        // links its drag handler to the list.
        if (m_itemPool.Count > idx)
        {
            item = m_itemPool[idx];
        }
        else
        {
            item = KMTools.AddChild<UIAchievementItem>(grid.gameObject, m_prfbItem, true, false);

            m_itemPool.Add(item);

            UIDragScrollView dragSc = item.gameObject.GetComponent<UIDragScrollView>();
            if (dragSc != null)
            {
                dragSc.scrollView = this.list;
            }
        }
        if (item != null)
        {
            item.SetData(_id);
            item.UIParent = this.gameObject;
            // Rows sit 110 units apart downward, so index 3 lands at y -330 before the grid
            // repositions.
            item.transform.localPosition = new Vector3(0, idx * -110);
            item.Show();
        }

        return item;
    }

    public void SelectType(UIAchievementTypeItem item)
    {
        if(item != m_curSelectAchieve)
        {
            m_curSelectAchieve.SetSelected(false);
            m_curSelectAchieve = item;
            item.SetSelected(true);
            // Marking the manager dirty makes the next Update rebuild the list for the new type.
            m_mng.isDirty = true;
        }
    }

    /// <summary>
    /// Waits one call after showNow is set: the first call only raises delay to 1, and the second
    /// activates the grid and clears both fields.
    /// </summary>
    private void DelayShow()
    {
        if (delay >= 1)
        {
            showNow = false;
            delay = 0;
            SafeGameObject.SetActiveSafe(grid.gameObject, true);
        }

        if (showNow)
            delay++;
    }
}
