/*
 * Caches one DropItem per drop template id. GetItem parses a template on its first request and
 * returns the same object after that. Clear empties the cache, so templates are parsed again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropStruct
{
    private Dictionary<int, DropItem> m_dict = new Dictionary<int, DropItem>();


    public DropStruct()
    {
    }

    public void Clear()
    {
        m_dict.Clear();
    }

    public DropItem GetItem(int _id)
    {
        if (m_dict.ContainsKey(_id))
        {
            return m_dict[_id];
        }

        DropItem _item = new DropItem();
        _item.parseData(_id);
        m_dict.Add(_id, _item);

        return _item;
    }
}
