/*
 * Builds 2D dungeon markers once, on the first Update. Each child of m_dataRoot is a placeholder:
 * its name is parsed as the dungeon ID, and its local position becomes the marker's position.
 */
using UnityEngine;


public class UIDungeonMap : MonoBehaviour
{
    public UIDungeon m_prfbItem;
    public Transform m_dataRoot;
    public GameObject m_uiRoot;
    public UIDungeonInfo m_uiDungeonInfo;
    

    private bool bCreate = false;

	// Use this for initialization
	void Start () {
        bCreate = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!bCreate)
        {
            bCreate = true;
            CreateDungeons();
        }

	}

    private void CreateDungeons()
    {
        foreach (Transform child in m_dataRoot)
        {
            int id = int.Parse(child.name);
            Vector3 pos = child.localPosition;
            UIDungeon icon = KMTools.AddChild<UIDungeon>(m_uiRoot, m_prfbItem);
            icon.uiInfo = m_uiDungeonInfo;
            icon.SetData(id, pos);
            icon.Show();
        }

        // The placeholders are hidden once their markers exist.
        SafeGameObject.SetActiveSafe(m_dataRoot.gameObject, false);
    }
}
