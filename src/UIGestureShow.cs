/*
 * Activates the panel and only the icon at index type - 1; for example, type 1 lights icons[0],
 * while 0 or a value above the icon count lights none.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGestureShow : MonoBehaviour {

    public List<GameObject> icons = new List<GameObject>();

    public void Show(int rageskill_type)
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
        for (int i = 0; i < icons.Count; ++i)
        {
            SafeGameObject.SetActiveSafe(icons[i], (i + 1) == rageskill_type);
        }
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
}
