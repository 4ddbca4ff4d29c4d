/*
 * Shows one dungeon marker on a map. SetData places the marker, picks its icon from the dungeon's
 * static type, lights a number of stars equal to the dungeon's star value, and toggles the base
 * highlight for the current dungeon. Clicking opens the dungeon info panel and passes it the
 * stored ID. Awake caches the GameObject and Transform, so SetData and Show need Awake to have run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIDungeon : MonoBehaviour
{
    public UIDungeonInfo uiInfo
    {
        get;
        set;
    }

    public UISprite icon;
    public UIGrid stars;
    public GameObject baseIcon;
    public List<GameObject> starLst = new List<GameObject>();

    private GameObject m_gameObj;
    private Transform m_transform;

    private int m_dungeonID = 0;

    private bool bEnabled = true;

    void Awake()
    {
        m_gameObj = gameObject;
        m_transform = transform;

    }

    void OnClick()
    {
        if (bEnabled)
        {
            Transform t = UIManager.instance.show("DungenInfo", true);
            UIDungeonInfo dungeonInfo = t.GetComponentInChildren<UIDungeonInfo>();
            if (dungeonInfo!=null)
            {
                dungeonInfo.SetData(m_dungeonID);
            }
        }

    }

    public void SetData(int _id, Vector3 _pos, bool bCur = false)
    {
        m_dungeonID = _id;
        m_transform.localPosition = _pos;

        DungeonData m_data = DungeonDataManager.GetStaticData(_id);
        icon.spriteName = GlobalFunc.GetDungeonIconByType(m_data.myType);

        SetStars((int)m_data.star);

        SafeGameObject.SetActiveSafe(baseIcon, bCur);
    }

    /// <summary>
    /// Activates the first n entries of starLst and hides the rest. With three entries and n = 2,
    /// entries 0 and 1 show and entry 2 hides. Then the grid re-lays them out.
    /// </summary>
    void SetStars(int n)
    {
        for (int i = 0; i < starLst.Count; ++i )
        {
            SafeGameObject.SetActiveSafe(starLst[i], i < n);
        }

        stars.repositionNow = true;
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(m_gameObj, true);
        bEnabled = true;
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(m_gameObj, false);
    }
}
