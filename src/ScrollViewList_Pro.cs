using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paged list of the VIP levels: one VipInfo page per level 1..maxLevel in a horizontal grid,
/// the scroll view centred on the shown level.
/// </summary>
public class ScrollViewList_Pro : MonoBehaviour
{
    public UIScrollView scrollView;
    public UIGrid grid;
    public VipInfo pagePrefab;
    public int maxLevel = 8;

    public int curShowLevel = 1;    // 页从 1 级起
    private List<VipInfo> pages = new List<VipInfo>();

    void Start()
    {
        InitPages();
    }

    void InitPages()
    {
        if (pages.Count > 0)
        {
            return;
        }
        for (int level = 1; level <= maxLevel; level++)
        {
            VipInfo page = KMTools.AddChild<VipInfo>(grid.gameObject, pagePrefab);
            page.name = "vip_" + level;
            page.refresh(level);
            pages.Add(page);
        }
        grid.Reposition();
    }

    public void centerAtLevel(int level)
    {
        InitPages();
        curShowLevel = Mathf.Clamp(level, 1, maxLevel);
        scrollView.ResetPosition();
        scrollView.MoveRelative(new Vector3(-grid.cellWidth * (curShowLevel - 1), 0f, 0f));
    }

    public void scrollLeft()
    {
        centerAtLevel(curShowLevel - 1);
    }

    public void scrollRight()
    {
        centerAtLevel(curShowLevel + 1);
    }
}
