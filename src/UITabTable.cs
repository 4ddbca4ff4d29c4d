using System;
using UnityEngine;

/// <summary>
/// Row of tab buttons: the clicked tab is marked and its index passed to onTabClick.
/// A tap on a tab button calls OnTab with its index.
/// </summary>
public class UITabTable : MonoBehaviour
{
    public UIToggle[] tabs;
    public UILabel[] tabTexts;
    public UITable table;

    public Action<int> onTabClick;
    private int curTab = -1;

    void Awake()
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            int idx = i;
            UIEventListener.Get(tabs[i].gameObject).onClick = go => OnTab(idx);
        }
    }

    public void OnTab(int idx)
    {
        if (idx < 0 || idx >= tabs.Length || idx == curTab)
        {
            return;
        }
        curTab = idx;
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].value = (i == idx);
        }
        if (onTabClick != null)
        {
            onTabClick(idx);
        }
    }

    public void SetTabText(int idx, string text)
    {
        if (idx >= 0 && idx < tabTexts.Length)
        {
            tabTexts[idx].text = text;
        }
    }

    // 隐藏一个页签，其余的重新排列
    public void HideSubTab(int idx)
    {
        if (idx >= 0 && idx < tabs.Length)
        {
            SafeGameObject.SetActiveSafe(tabs[idx], false);
            if (table != null)
            {
                table.repositionNow = true;
            }
        }
    }
}
