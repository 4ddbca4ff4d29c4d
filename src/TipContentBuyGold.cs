/*
 * Fills a buy-gold tip with the diamond price and the gold gained, skipping any unassigned label,
 * then asks the table to re-lay out its rows.
 */
using UnityEngine;

public class TipContentBuyGold : MonoBehaviour {
    public UILabel labDiamond;
    public UILabel labGold;
    public UITable tblContents;

    public void Refresh(int diamond, int gold) {
        if (labDiamond) { labDiamond.text = diamond.ToString(); }
        if (labGold) { labGold.text = gold.ToString(); }
        tblContents.repositionNow = true;
    }
}
