using UnityEngine;

/// <summary>
/// Item cell of the reward lists: icon, name and count. Money rewards use the money icon and name.
/// </summary>
public class CommonSlot : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel labName;
    public UILabel labNum;

    public void SetIcon(string icon)
    {
        sprIcon.spriteName = icon;
    }

    public void SetName(string itemName)
    {
        labName.text = itemName;
    }

    public void SetNum(string num)
    {
        labNum.text = num;
    }

    public void SetToMoney(GlobalDef.MoneyType type, int count)
    {
        SetIcon(GlobalFunc.moneyIcon((int)type));
        SetName(GlobalFunc.moneyName((int)type));
        SetNum(count.ToString());
    }
}
