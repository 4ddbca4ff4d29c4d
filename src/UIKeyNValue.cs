using UnityEngine;

/// <summary>
/// One "name: value" line of a property list.
/// </summary>
public class UIKeyNValue : MonoBehaviour
{
    public UILabel labKey;
    public UILabel labValue;

    public void SetProp(string key, string value)
    {
        labKey.text = key;
        labValue.text = value;
    }
}
