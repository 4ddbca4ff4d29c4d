using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grid whose rows are as high as their highest cell (cards of different heights); the cell
/// height is the least a row takes.
/// </summary>
public class UIHighGrid : UIGrid
{
    public override void Reposition()
    {
        List<Transform> list = GetChildList();
        int perLine = maxPerLine > 0 ? maxPerLine : list.Count;
        float y = 0f;
        for (int start = 0; start < list.Count; start += perLine)
        {
            float rowHeight = cellHeight;
            for (int i = start; i < list.Count && i < start + perLine; i++)
            {
                UIWidget w = list[i].GetComponent<UIWidget>();
                if (w != null && w.height > rowHeight)
                {
                    rowHeight = w.height;
                }
                Vector3 pos = list[i].localPosition;
                list[i].localPosition = new Vector3(cellWidth * (i - start), -y, pos.z);
            }
            y += rowHeight;
        }
    }
}
