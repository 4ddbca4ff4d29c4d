using UnityEngine;

/// <summary>
/// Arcade rank page (m_rank): a row per entry of ArcadeRankManager.rankList, in the server's
/// order, and the player's own row.
/// </summary>
public class UIJiejiRank : MonoBehaviour {
    public UIGrid grid;
    // Row template (inactive); each rank entry gets a copy.
    public UILabel rowItem;
    public UILabel labSelf;

    void OnEnable()
    {
        KMTools.DestroyChildren(grid.transform);
        foreach (ArcadeRankItem rank in ArcadeRankManager.Instance().rankList)
        {
            UILabel row = KMTools.AddChild(grid.gameObject, rowItem);
            row.text = Row(rank);
            row.gameObject.SetActive(true);
        }
        grid.repositionNow = true;
        labSelf.text = Row(ArcadeRankManager.Instance().self);
    }

    static string Row(ArcadeRankItem rank)
    {
        return rank.rank + " " + rank.name + " " + rank.score;
    }

    public void OnClean()
    {
        gameObject.SetActive(false);
        UIJiejiSelectScene.instance().ShowMain(true);
    }
}
