using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Avatar window ("UIHeadSetting"): the portraits, then the frames, in HeadSetting's display order;
/// each entry shows whether it is locked or in use, and a tap on an unlocked one wears it.
/// </summary>
public class UIHeadSetting : MonoBehaviour
{
    public UIGrid grdIcon;
    public GameObject prbIcon;  //头像／头像框条目，子物体 Lock、InUse 标出状态

    List<GameObject> items = new List<GameObject>();

    void Start()
    {
        for (int t = 0; t < (int)HeadSetting.IconType.COUNT; t++)
        {
            foreach (int id in HeadSetting.instance.GetShowList((HeadSetting.IconType)t))
            {
                GameObject go = KMTools.AddGameObj(grdIcon.gameObject, prbIcon);
                go.name = "icon_" + id;
                go.GetComponent<UISprite>().spriteName = HeadSetting.GetSpriteName(id);
                SafeGameObject.SetActiveSafe(go, true);
                UIEventListener listener = UIEventListener.Get(go);
                listener.parameter = id;
                listener.onClick = OnClickIcon;
                items.Add(go);
            }
        }
        grdIcon.Reposition();
        Refresh();
    }

    void OnEnable()
    {
        Refresh();
    }

    void OnClickIcon(GameObject go)
    {
        int id = (int)UIEventListener.Get(go).parameter;
        // 未解锁的不能用
        if (!HeadSetting.instance.IsLocked(id))
        {
            HeadSetting.instance.Use(id);
            Refresh();
        }
    }

    void Refresh()
    {
        foreach (GameObject go in items)
        {
            int id = (int)UIEventListener.Get(go).parameter;
            SafeGameObject.SetActiveSafe(go.transform.FindChild("Lock").gameObject, HeadSetting.instance.IsLocked(id));
            SafeGameObject.SetActiveSafe(go.transform.FindChild("InUse").gameObject, HeadSetting.instance.IsInuse(id));
        }
    }
}
