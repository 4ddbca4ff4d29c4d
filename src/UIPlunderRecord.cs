/*
 * Shows the plunder record list using a pool of row items. Update polls PlunderDataManager's dirty
 * flag and rebuilds once per change. UpdateUI binds each record to a pooled row by index, hides
 * leftover rows and asks the grid to reposition.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlunderRecord : MonoBehaviour {

    [SerializeField] private UIGrid m_grid;
    [SerializeField] private UIPlunderRecordListItem m_prfbItem;
    private List<UIPlunderRecordListItem> m_itemPool = new List<UIPlunderRecordListItem>();

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, false);
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, true);
    }

    private void Update()
    {
        var dataInst = PlunderDataManager.instance;
        if (dataInst.bDirtyRecord)
        {
            // The flag is cleared before rebuilding, so one change triggers one rebuild.
            dataInst.bDirtyRecord = false;
            UpdateUI();
        }
    }

    public void UpdateUI()
    {
        var _showList = PlunderDataManager.instance.curRecordList;
        for (int i = 0; i < _showList.Count; ++i)
        {
            var _listItem = GetItem(i);
            _listItem.SetData(_showList[i]);
        }
        // The pool never shrinks; rows past the current record count are hidden rather than
        // destroyed, and are reused later.
        for (int i = _showList.Count; i < m_itemPool.Count; ++i)
        {
            m_itemPool[i].Hide();
        }

        m_grid.repositionNow = true;
    }

    private UIPlunderRecordListItem GetItem(int _index)
    {
        UIPlunderRecordListItem _item = null;

        // UpdateUI asks for indexes in ascending order from zero, so a miss happens at an index
        // equal to the pool count and the new row is appended at exactly that index.
        if (_index < m_itemPool.Count && _index >= 0)
        {
            _item = m_itemPool[_index];
        }
        else
        {
            _item = KMTools.AddChild<UIPlunderRecordListItem>(m_grid.gameObject, m_prfbItem, true);
            m_itemPool.Add(_item);
        }

        _item.Show();
        return _item;
    }
}
