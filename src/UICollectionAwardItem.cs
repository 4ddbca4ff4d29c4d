/*
 * Fills one reward slot of the daily collection panel with an icon, a count and a taken marker,
 * skipping any widget that is not assigned.
 */
using UnityEngine;

// 这个item 里面的物件是具体的每天通关奖励
public class UICollectionAwardItem : MonoBehaviour
{
    [SerializeField] UISprite icon;
    [SerializeField] UILabel num;
    [SerializeField] GameObject objTaken;

    public void UpdateUI(int _type, int _templateID, int _num, bool bTaken)
    {
        if (icon)
        {
            icon.spriteName = GlobalFunc.GetIconByType(_type, _templateID);
        }

        if (num)
        {
            // Shown as X followed by the count, e.g. 5 becomes X5.
            num.text = "X" + _num;
        }

        if (objTaken)
        {
            SafeGameObject.SetActiveSafe(objTaken, bTaken);
        }
    }
}
