using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Base of the static tables: rows keyed by id, each row a set of named columns held as text.
/// A missing row or column reads as -1 / "-1".
/// </summary>
public class csvDataParent
{
    public bool bUseStringKey = false;
    public Dictionary<string, Dictionary<string, string>> dict = new Dictionary<string, Dictionary<string, string>>();
    private List<string> keys = new List<string>();
    private List<string> columns = new List<string>();
    private int[] ids = null;

    public csvDataParent() { }

    // Resources/Json/Static<Name>.json, named after the class
    public void readData()
    {
        TextAsset asset = Resources.Load("Json/" + GetType().Name, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("static data not found: " + GetType().Name);
            return;
        }
        ParseData(asset.text);
    }

    public void ParseData(string json)
    {
        dict.Clear();
        keys.Clear();
        columns.Clear();
        columns.Add("id");
        ids = null;
        JSONClass root = JSON.Parse(json).AsObject;
        for (int i = 0; i < root.Count; i++)
        {
            string key = root.key(i);
            JSONClass node = root[key].AsObject;
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int j = 0; node != null && j < node.Count; j++)
            {
                string col = node.key(j);
                JSONNode cell = node[col];
                // nested arrays and objects stay JSON text for the callers to parse again
                row[col] = (cell is JSONArray || cell is JSONClass) ? cell.ToString() : cell.Value;
                if (!columns.Contains(col))
                    columns.Add(col);
            }
            dict[key] = row;
            keys.Add(key);
        }
    }

    public string getStr(string id, string col)
    {
        Dictionary<string, string> row;
        string value;
        if (id != null && dict.TryGetValue(id, out row) && row.TryGetValue(col, out value))
            return value;
        return "-1";
    }

    public string getStr(int id, string col)
    {
        return getStr(id.ToString(), col);
    }

    public float getFloat(int id, string col)
    {
        float value;
        if (float.TryParse(getStr(id, col), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            return value;
        return 0f;
    }

    public int getInt(int id, string col)
    {
        string str = getStr(id, col);
        int value;
        if (int.TryParse(str, out value))
            return value;
        return (int)getFloat(id, col);
    }

    public bool HasData(int id)
    {
        return dict.ContainsKey(id.ToString());
    }

    public bool hasKey(string col)
    {
        return columns.IndexOf(col) > 0;
    }

    public int num()
    {
        return keys.Count;
    }

    // row ids in table order
    public int[] allID
    {
        get
        {
            if (ids == null)
            {
                List<int> list = new List<int>();
                int id;
                foreach (string key in keys)
                    if (!bUseStringKey && int.TryParse(key, out id))
                        list.Add(id);
                ids = list.ToArray();
            }
            return ids;
        }
    }

    // rows x columns in table order, column 0 the id
    public string[,] getDataArray()
    {
        string[,] data = new string[keys.Count, columns.Count];
        for (int i = 0; i < keys.Count; i++)
        {
            data[i, 0] = keys[i];
            for (int j = 1; j < columns.Count; j++)
                data[i, j] = getStr(keys[i], columns[j]);
        }
        return data;
    }

    public int getIdxByTemplateID(int id)
    {
        return keys.IndexOf(id.ToString());
    }

    public int getTypeNum(string col)
    {
        return columns.IndexOf(col);
    }
}
