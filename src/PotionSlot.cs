/*
 * Shows a potion's icon and held count; null leaves the slot unchanged.
 */
using UnityEngine;
public class PotionSlot : CommonSlot
{

    public void Refresh(PotionItem item)
    {
        if (item != null)
        {
            SetIcon(item.icon);
            SetNum(item.haveNum.ToString());
        }
    }
}
