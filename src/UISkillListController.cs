/*
 * Fills one pooled, scrolling grid with the skills of one category and passes the first item shown
 * to the parent controller as the selection. GetItem reuses pooled items by index and creates new
 * children only past the pool's end. HideList hides the whole pool before each refill, so items
 * beyond the new count stay hidden. Other members refresh the items in place, find items for the
 * guide, scroll an item into view, and check whether any skill in a category can upgrade.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISkillListController : MonoBehaviour {
    /// <summary>
    /// This is None until RefreshSkillByType picks a category.
    /// </summary>
    public SkillUpgradeDataSource.SkillDataType curSkillType { get; set; }
    [SerializeField]
    private SkillUpgradeController2 m_skillUpgradeController;  //父对象
    [SerializeField]
    private UISkillSysItem m_itemPrefab;                    //单个技能预设
    [SerializeField]
    private UIGrid m_grid;
    private GameObject gridObj;
    [SerializeField]
    private UIScrollView m_scrollView;
    [SerializeField]
    private UILabel m_title;
    private UISkillSysItem firstItem = null;
    private List<UISkillSysItem> m_skillItemList = new List<UISkillSysItem>();

    void Awake()
    {
        curSkillType = SkillUpgradeDataSource.SkillDataType.None;
        // The grid's game object is cached because GetItem attaches new items to it.
        gridObj = m_grid.gameObject;
    }


    void Start()
    {
       // The panel opens on the hero-skill category, and that call selects its first item.
       RefreshSkillByType(SkillUpgradeDataSource.SkillDataType.HeroSkill);
    }

    void OnEnable()
    {
        // Unity calls OnEnable before Start on the first activation, so at that point the pool is
        // still empty and nothing is refreshed.
        Refresh();
    }

    #region private methods
    /// <summary>
    /// 按类型刷新技能列表
    /// </summary>
    public void RefreshSkillByType(SkillUpgradeDataSource.SkillDataType _type)
    {
        curSkillType = _type;
        // Clearing this lets the refill record the new first item. A type that no case handles,
        // such as None, leaves the list untouched and selects nothing.
        firstItem = null;
        switch (_type)
        {
            case SkillUpgradeDataSource.SkillDataType.HeroSkill:
                m_title.text = TextDataManager.GetText("NORMAL_SKILL_TITLE");
                RefreshNoramlSkill();
                break;
            case SkillUpgradeDataSource.SkillDataType.SpecialSkill:
                //手势技能
                m_title.text = TextDataManager.GetText("GESTURE_SKILL_TITLE");
                RefreshGestureSkill();
                break;
            case SkillUpgradeDataSource.SkillDataType.TrainningSkill:
                m_title.text = TextDataManager.GetText("TRAINNING_SKILL_TITLE");
                RefreshTrainningSkill();
                break;
        }
        if (firstItem != null)
        {
            m_skillUpgradeController.OnSkillSelected(firstItem, curSkillType);
        }
    }

    /// <summary>
    /// 将Item隐藏
    /// </summary>
    private void HideList()
    {
        for (int i = 0; i < m_skillItemList.Count; ++i)
        {
            m_skillItemList[i].Hide();
        }
    }

    /// <summary>
    /// 得到或创建Item，返回Item对象
    /// </summary>
    private UISkillSysItem GetItem(int idx)
    {
        UISkillSysItem item = null;
        // Callers pass consecutive indexes from 0, so a new item is added exactly at position idx;
        // for example, with 3 pooled items, idx 3 creates the fourth.
        if (m_skillItemList.Count > idx)
        {
            item = m_skillItemList[idx];
        }
        else
        {
            //新增节点
            item = KMTools.AddChild<UISkillSysItem>(gridObj, m_itemPrefab);
            m_skillItemList.Add(item);
            // The drag-scroll target and the manager are wired only once, when an item is created.
            item.GetComponent<UIDragScrollView>().scrollView = m_scrollView;
            item.SetManager(m_skillUpgradeController);
        }
        // Every returned item is deselected and shown, whether it is new or reused.
        item.SetSelect(false);
        item.Show();
        return item;
    }

    /// <summary>
    /// 刷新常规技能列表
    /// </summary>
    private void RefreshNoramlSkill()
    {
        HideList();
        // Only entries whose bOriginal and bActive flags are both set are listed. Learned skills
        // (level > 0) come first and unlearned ones follow, each group sorted by realm. j runs
        // across both passes, so the second group continues right after the first.
        List<SkillItem> skilllist = m_skillUpgradeController.DataSource.HeroSkillList;
        int i = 0;
        int j = 0;
        List<SkillItem> active = new List<SkillItem>();
        active.Clear();
        //已开放的主动技能
        for (i = 0; i < skilllist.Count; ++i)
        {
            SkillItem data = skilllist[i];
            if (data.data.bOriginal && data.data.bActive && data.level > 0)
            {
                active.Add(data);
            }
        }
        SortByUnlockLevel(active);
        for (i = 0; i < active.Count; ++i)
        {
            SkillItem item = active[i];
            UISkillSysItem Skillitem = GetItem(j++);
            Skillitem.SetData(item);
            if (firstItem == null)
            {
                firstItem = Skillitem;
            }
        }
        active.Clear();
        //未开放的主动技能
        for (i = 0; i < skilllist.Count; ++i)
        {
            SkillItem data = skilllist[i];
            if (data.data.bOriginal && data.data.bActive && data.level <= 0)
            {
                // When GlobalData.bNoFemale is set, template 400105 is left out of the unlearned
                // group only; when it is clear, every matching entry is kept.
                if (!GlobalData.bNoFemale || data.templateID != 400105)//如果开放女性功能
                {
                    active.Add(data);
                }
            }
        }
        SortByUnlockLevel(active);
        for (i = 0; i < active.Count; ++i)
        {
            SkillItem item = active[i];
            UISkillSysItem Skillitem = GetItem(j++);
            Skillitem.SetData(item);
            if (firstItem == null)
            {
                firstItem = Skillitem;
            }
        }
        // Asks UIGrid to lay out its children again and scrolls back to the start, which matters
        // because the item count may have changed.
        m_grid.repositionNow = true;
        m_scrollView.ResetPosition();
        if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide)
        {
            // Invoke calls the method by name after 0.2 seconds, so renaming continueGuide would
            // silently stop this call.
            Invoke("continueGuide", 0.2f);
        }
    }

    void continueGuide()
    {
        // The guide state is checked again here because it can change during the delay; only guide
        // module 7 is advanced.
        if (!MonoInstancePool.getInstance<GuideLocalData>().closeGuide && MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 7)
        {
            GuideManager._instance.getCurEvent().next();
        }
    }

    /// <summary>
    /// Sorts by ascending realm by swapping in place, and equal realms may change order. For
    /// example, realms [A5, B5, C3] become [C3, B5, A5].
    /// </summary>
    private void SortByUnlockLevel(List<SkillItem> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            for (int j = i + 1; j < list.Count; ++j)
            {
                if (list[j].data.realm < list[i].data.realm)
                {
                    SkillItem a = list[i];
                    list[i] = list[j];
                    list[j] = a;
                }
            }
        }
    }

    /// <summary>
    /// 刷新手势技能列表
    /// </summary>
    private void RefreshGestureSkill()
    {
        // Uses the same learned-then-unlearned order as hero skills, but keeps the source order
        // within each group and does no filtering.
        HideList();
        List<SkillItem> skillList = m_skillUpgradeController.DataSource.SpecialSkillList;
        int i = 0;
        int j = 0;
        //已经激活的技能
        for (i = 0; i < skillList.Count; ++i)
        {
            SkillItem item = skillList[i];
            if (item.level > 0)
            {
                UISkillSysItem Skillitem = GetItem(j++);
                Skillitem.SetGestureData(item);
                if (firstItem == null)
                {
                    firstItem = Skillitem;
                }
            }
        }
        for (i = 0; i < skillList.Count; ++i)
        {
            SkillItem item = skillList[i];
            if (item.level <= 0)
            {
                UISkillSysItem Skillitem = GetItem(j++);
                Skillitem.SetGestureData(item);
                if (firstItem == null)
                {
                    firstItem = Skillitem;
                }
            }
        }
        m_grid.repositionNow = true;
        m_scrollView.ResetPosition();
    }

    private void RefreshTrainningSkill()
    {
        HideList();
        // One item is created per training entry, and the entry's index i is the data passed to
        // it.
        int num = StaticTrain.Instance().num();
        for (int i = 0; i < num; ++i)
        {
            UISkillSysItem Skillitem = GetItem(i);
            Skillitem.SetTrainningData(i);
            if (firstItem == null)
            {
                firstItem = Skillitem;
            }
        }
        m_grid.repositionNow = true;
    }

    #endregion

    #region public 
    /// <summary>
    /// 刷新Item列表用于实时更新狂暴/冷却退出等的Item状态
    /// </summary>
    public void Refresh()
    {
        // Hidden pooled items are refreshed too, not only the visible ones.
        for (int i = 0; i < m_skillItemList.Count; ++i)
        {
            m_skillItemList[i].Refresh();
        }
    }
    public Transform GetSkillItemWorldPos(int idx)
    {
        if (idx >= 0 && idx < m_skillItemList.Count)
        {
            return m_skillItemList[idx].transform;
        }
        return null;
    }
    public Transform GetSkillItemWorldPosByID(int _id)
    {
        for (int i = 0; i < m_skillItemList.Count; ++i)
        {
            UISkillSysItem item = m_skillItemList[i];
            // Only active items can match, so hidden pooled items holding old data are never
            // returned.
            if (item.gameObject.activeSelf && item.GetDataID() == _id)
            {
                return item.transform;
            }
        }
        return null;
    }
    public void MakeSureItemInView(UISkillSysItem item)
    {
        // Works on the y axis. If the item is above the clip offset, it moves by offset minus item
        // y; for example, offset -100 and item -50 give -50. If the item's y plus clip height
        // minus one cell falls below the offset, it moves the other way; for example, item -400,
        // height 300, cell 100 give 100. The result is truncated to an int.
        int clampedTargetX = 0;
        float panelHeight = m_scrollView.panel.clipOffset.y;
        float totalHeight = m_scrollView.panel.finalClipRegion.w;
        Vector3 itemPos = item.transform.localPosition;
        if (itemPos.y > panelHeight)
        {
            clampedTargetX = (int)(panelHeight - itemPos.y);
        }
        else if (itemPos.y + totalHeight - m_grid.cellHeight < panelHeight)
        {
            clampedTargetX = (int)(panelHeight - (itemPos.y + totalHeight - m_grid.cellHeight));
        }
        if (clampedTargetX != 0)
        {
            Vector3 movePos = new Vector3(0f, clampedTargetX, 0f);
            // Stopping the spring keeps a running scroll animation from undoing the move, and the
            // instant bounds check pulls the view back inside the content if the move overshoots.
            m_scrollView.DisableSpring();
            m_scrollView.MoveRelative(movePos);
            m_scrollView.RestrictWithinBounds(true, m_scrollView.canMoveHorizontally, m_scrollView.canMoveVertically);
        }

    }
    #endregion
    /// <summary>
    /// 外部检查技能小红点，优化技能升级监听
    /// </summary>
    public bool CheckSkillNewMsg(SkillUpgradeDataSource.SkillDataType _type)
    {
        // For HeroSkill only equipped skills are checked, and for SpecialSkill the whole list is.
        // Any other type returns false. The loop stops at the first skill that can upgrade.
        bool _check = false;
        List<SkillItem> skillList = null;

        switch (_type)
        {
            case SkillUpgradeDataSource.SkillDataType.HeroSkill:
                skillList = new List<SkillItem>();
                List<SkillItem> _tmp = m_skillUpgradeController.DataSource.HeroSkillList;
                for (int i = 0; i < _tmp.Count; ++i)
                {
                    SkillItem item = _tmp[i];
                    if (m_skillUpgradeController.DataSource.IsSkillEquiped(item.templateID))
                        skillList.Add(item);
                }
                break;
            case SkillUpgradeDataSource.SkillDataType.SpecialSkill:
                skillList = m_skillUpgradeController.DataSource.SpecialSkillList;
                break;
        }
        if (skillList != null)
        {
            for (int i = 0; i < skillList.Count; ++i)
            {
                SkillItem item = skillList[i];
                bool msg = HeroSkillDataSource.instance.CheckSkillCanUpgrade(item.templateID, item.level);
                if (msg)
                {
                    _check = true;
                    break;
                }
            }
        }
        skillList = null;
        return _check;
    }
}
