using UnityEngine;

/// <summary>
/// Arcade award page (m_award): a row per award bracket of Data_JiejiAwardManager, ranks
/// rank_min to rank_max.
/// </summary>
public class UIJiejiAward : MonoBehaviour {
    public UIGrid grid;
    // Row template (inactive); each bracket gets a copy.
    public UILabel rowItem;

    void OnEnable()
    {
        KMTools.DestroyChildren(grid.transform);
        foreach (stJiejiAwardItem award in Data_JiejiAwardManager.Instance().items)
        {
            UILabel row = KMTools.AddChild(grid.gameObject, rowItem);
            row.text = award.rank_min + "-" + award.rank_max;
            row.gameObject.SetActive(true);
        }
        grid.repositionNow = true;
    }

    public void OnClean()
    {
        gameObject.SetActive(false);
        UIJiejiSelectScene.instance().ShowMain(true);
    }
}
