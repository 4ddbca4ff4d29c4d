/*
 * Grid cell for one fashion shop item. UpdateUI loads its picture and name, and clicking the cell
 * pushes the item to the shared UIFashionDesc panel. A negative id produces a placeholder cell
 * with a fixed image and a to-be-continued marker. UpdateUI returns false when the item's data,
 * model or texture cannot be found.
 */
using UnityEngine;

public class UIFashionItem : UIBaseItem
{
    [SerializeField]
    UITexture itemIcon;
    [SerializeField]
    GameObject toBeContinue;
    [SerializeField]
    GameObject chosen;
    [SerializeField]
    UILabel itemName;
    [SerializeField]
    UIFashionDesc Desc;

    Color ICON_HAS_STATE_ICON_COLOR = new Color(0.443137258f, 0.443137258f, 0.443137258f);//IconColor
    Color ICON_HAS_STATE_NAME_COLOR = new Color(0.443137258f, 0.443137258f, 0.443137258f);//IconColor
    void Start()
    {
    }

    void Update()
    {
    }

    public override bool UpdateUI(int id, int index)
    {
        itemId = id;
        currentIndex = index;

        // Negative ids skip the shop lookup entirely: itemName is hidden and the fixed
        // shop_shenjiang_00 texture is used.
        if (id < 0) // continue
        {
            if (itemIcon)
            {              
                Texture t = PrefabManager.Instance().GetTexture("Png/UIBigImg", "shop_shenjiang_00");
                itemIcon.mainTexture = t;
            }
            if (itemName)
            {
                SafeGameObject.SetActiveSafe(itemName.gameObject, false);
            }
            if (toBeContinue)
            {
                SafeGameObject.SetActiveSafe(toBeContinue, true);
            }
        }
        else
        {
            ShopItem item = ShopManager.instance.GetItem(id);
            int tempID = (int)item.itemId;
            FashionData data = FashionManager.GetStaticData(tempID);
            // Missing static data, a name of "-1", no preview model in PlayerUI, or a missing
            // texture each make UpdateUI return false before the name label is changed.
            if (data == null
                || data.name == "-1")// ignore -1
            {
                return false;
            }

            if(!HasFashionModel(data))
            {
                return false;
            }

            if (itemIcon)
            {
                Texture t = PrefabManager.Instance().GetTexture("Png/UIBigImg", data.icon);
                if (t == null)
                {
                    return false;
                }
                itemIcon.mainTexture = t;
            }
            if (itemName)
            {
                SafeGameObject.SetActiveSafe(itemName.gameObject, true);
                itemName.text = data.name;
            }
            if (toBeContinue)
            {
                SafeGameObject.SetActiveSafe(toBeContinue, false);
            }
            bool bHas = FashionManager.instance.HaveGot(tempID);
            SetHasState(bHas);
        }

        // Every successful refresh starts with the highlight off; OnClick is what turns it on.
        SetSelect(false);
        return true;
    }

    public void SetSelect(bool bSel)
    {
        if (chosen)
        {
            SafeGameObject.SetActiveSafe(chosen, bSel);
        }
    }
    void SetHasState(bool bHas)
    {
    }

    public void OnClick()
    {
        // Only positive ids react, so placeholder cells with negative ids and an id of 0 cannot be
        // selected.
        if ((itemId > 0))
        {
            SetSelect(true);
            if (Desc)
            {
                Desc.UpdateUI(itemId);
                // Registers this cell's highlight with the panel, so the previously selected
                // cell's highlight is hidden.
                Desc.SetCurrentSelect(chosen, currentIndex);
            }
        }
    }

    public override void OnSelectSelf()
    {
        OnClick();
    }

    bool HasFashionModel(FashionData data)
    {
        return PlayerUI.Instance.HasModel(data);
    }
}
