/*
 * Turns one drop template into a weighted pool and draws item ids from it. parseData reads the
 * template's item type and its "set" JSON object, whose keys are item ids and whose values are
 * weights, and stores a running total of the weights for each entry. RockItem then picks an entry
 * by comparing one random draw with those totals. DropStruct creates and caches these objects.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class DropItem
{
    struct DropItemStruct
    {
        public int m_id;
        public int m_probability;
        public int m_total;
    }

    private int m_templateID = 0;
    private int m_dropItemType = 0;

    private List<DropItemStruct> m_dropItemPool = new List<DropItemStruct>();

    public DropItem()
    {

    }

    public int itemType
    {
        get { return m_dropItemType; }
    }

    public int RockItem()
    {
        int _id = 0;

        // Example: weights 30 and 50 give totals 30 and 80. A draw of 45 returns the second id,
        // and a draw of 80 or more returns 0 because no total exceeds it. An empty pool always
        // returns 0.
        int _tempValue = Random.Range(0, GlobalData.PROBABILITY_MAX);
        int _count = m_dropItemPool.Count;
        for (int i = 0; i < _count; i++)
        {
            DropItemStruct _ds = m_dropItemPool[i];
            if (_tempValue < _ds.m_total)
            {
                _id = _ds.m_id;
                break;
            }
        }

        return _id;
    }

    public void parseData(int templateID)
    {
        m_templateID = templateID;

        // 掉落物品类型
        m_dropItemType = StaticDrop.Instance().getInt(templateID, "itm_type");

        int _allProbability = 0;

        //每次解析，必须清空,m_dropItemPool不是只解析一次的
        m_dropItemPool.Clear();

        //掉落包id
        string _packageIds = StaticDrop.Instance().getStr(templateID, "set");
        JSONNode _node = JSON.Parse(_packageIds);
        JSONClass _idSet = _node.AsObject;

        int _setSize = _idSet.Count;
        for (int i = 0; i < _setSize; i++)
        {
            string _itemTempID = _idSet.key(i);
            int _itemProbability = _idSet[i].AsInt;
            _allProbability += _itemProbability;

            DropItemStruct _dropItemStruct = new DropItemStruct();
            _dropItemStruct.m_id = int.Parse(_itemTempID);
            _dropItemStruct.m_probability = _itemProbability;
            _dropItemStruct.m_total = _allProbability;

            m_dropItemPool.Add(_dropItemStruct);
        }

    }

}
