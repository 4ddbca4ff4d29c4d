/*
 * Lays out one bag's items as a grid inside a scroll view and reuses row objects between
 * refreshes. On every enable, refrehsItems hides all rows, fetches the bag for bagType, refills
 * existing rows in insertion order and instantiates more from ItemPrefab only when the bag has
 * more items than rows. delAll destroys every row and empties the dictionary.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class ScrollViewList : MonoBehaviour {
    const int maxPerPage = 8;

    /// <summary>
    /// Keyed by row index; reuse is by insertion order through ElementAt, not by key.
    /// </summary>
    Dictionary<long, Transform> ItemDict = new Dictionary<long, Transform>();

    List<ExpItemUI> nullDict = new List<ExpItemUI>();
    public Transform ItemPrefab;

    public UIScrollView scrollView;

    public UISprite selector;

    public GlobalDef.BagType bagType;

    /// <summary>
    /// Layout values in panel units; oneLineCount is the number of columns.
    /// </summary>
    public int X_Offset = 24;
    public int Y_Offset = 10;
    public int Grid_Width = 190;
    public int Grid_Heigh = 270;
    public int Grid_IntervalX = 20;
    public int Grid_IntervalY = 10;
    public int oneLineCount = 2;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnEnable() {
        refrehsItems();
    }

    public void refrehsItems() {
        hideAll();
        BagStruct bag = MonoInstancePool.getInstance<BagManager>(true).getBagByType((int)bagType);
        // With no bag, every row stays hidden.
        if (bag == null)
        {
            AddNullItem(maxPerPage);
            return;
        }

        int count = bag.count();
        int idx = 0;
        for (int i = 0; i < count; i++)
        {
            BaseItem pItem = bag.getItemByIdx(i);

            // The idx-th inserted row is refilled; rows beyond the bag count stay hidden from
            // hideAll.
            if (idx < ItemDict.Count)
            {
                ExpItemUI item = ItemDict.ElementAt(idx).Value.GetComponent<ExpItemUI>();
                item.idx = idx;
                // Bag items must be PotionItem, since any other type throws on this cast.
                item.refresh((PotionItem)pItem);
                item.gameObject.SetActiveSafe(true);

                idx++;
            }
            else
            {
                // xN is the row and yN the column. With the defaults and idx 3, both are 1: x =
                // 190 + 95 + 24 + 20 - width/2 = 329 - width/2, and y = -(270 + 135 + 10 + 10) +
                // height/2 = -425 + height/2.
                int xN = idx / oneLineCount;
                int yN = idx % oneLineCount;
                Vector3 pos = Vector3.zero;
                pos.x = yN * Grid_Width + (Grid_Width / 2) + X_Offset - scrollView.panel.width / 2 + (idx % oneLineCount) * Grid_IntervalX;
                pos.y = -1 * (xN * Grid_Heigh + (Grid_Heigh / 2) + Y_Offset + xN * Grid_IntervalY) + scrollView.panel.height / 2;

                Transform act = Instantiate(ItemPrefab) as Transform;
                act.gameObject.SetActiveSafe(true);
                // Parented under the scroll view with unit scale so the computed local position is
                // in panel space.
                act.transform.parent = scrollView.transform;
                act.transform.localScale = Vector3.one;
                act.transform.localPosition = pos;

                // Each new row takes the next index, so keys never repeat.
                ItemDict.Add(idx, act);

                ExpItemUI item = act.GetComponentInChildren<ExpItemUI>();
                item.idx = idx;
                item.refresh((PotionItem)pItem);
                item.gameObject.SetActiveSafe(true);

                idx++;
            }
        }
        AddNullItem(maxPerPage - count);
    }

    public void hideAll() {
        for (int i = 0; i < ItemDict.Count; ++i)
        {
            Transform item = ItemDict.ElementAt(i).Value;
            if (null != item)
                item.gameObject.SetActiveSafe(false);
        }
    }

    /// <summary>
    /// Destroys rows in reverse insertion order and then clears the dictionary, so the next refresh
    /// instantiates fresh rows.
    /// </summary>
    public void delAll() {
        for (int i = ItemDict.Count - 1; i >= 0; --i)
        {
            Transform item = ItemDict.ElementAt(i).Value;
            if (null != item)
            {
                Destroy(item.gameObject);
            }
        }
        ItemDict.Clear();
    }

    /// <summary>
    /// Shows the selector and places it at the given local position.
    /// </summary>
    public void setSelectorPos(Vector3 pos) {
        selector.gameObject.SetActive(true);
        selector.transform.localPosition = pos;
    }

    void AddNullItem(int n) {
        for (int i = 0; i < n; i++)
        {
        }
    }
}
