/*
 * Fills one success-panel widget with an icon, name and count. The data comes either from a shop
 * item id looked up through ShopManager or from explicit values with an optional atlas. Both paths
 * hide the count label when the count is not positive and hide the name when GlobalData.bOverseas
 * is set. Both also flag the optional name grid to reposition.
 */
using UnityEngine;

public class UIBuySuccessItem : MonoBehaviour
{
    public UISprite ItemPhoto;
    public UILabel ItemName;
    public UILabel ItemCount;
    public GameObject ItemLight;

    /// <summary>
    /// Optional; both UpdateUI overloads test it before use.
    /// </summary>
    [SerializeField]
    private UIGrid itemNameGrid;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// An id unknown to ShopManager is logged and leaves the widget's previous content in place.
    /// Diamond and Gold items use fixed sprites, and every other type uses the item's own icon.
    /// </summary>
    public void UpdateUI(int shopItemId)
    {
        ShopItem shopitem = ShopManager.instance.GetItem(shopItemId);
        if (shopitem == null)
        {
            Debug.Log("item is null");
            return;
        }

        switch (shopitem.itemType)
        {
            case ShopItemType.Diamond:
                ItemPhoto.spriteName = "shop_08";
                break;
            case ShopItemType.Gold:
                ItemPhoto.spriteName = "shop_02";
                break;
            default:
                ItemPhoto.spriteName = shopitem.icon;
                break;
        }

        ItemName.text = shopitem.GetName();
        // The text is always written, but the label is hidden below when the count is zero or
        // negative.
        ItemCount.text = "X" + shopitem.itemCount;

        bool show = shopitem.itemCount > 0;
        SafeGameObject.SetActiveSafe(ItemCount.gameObject, show);

        SafeGameObject.SetActiveSafe(ItemName.gameObject, !GlobalData.bOverseas);

        //ItemName和ItemCount可能重叠，需要重新排列。
        if (itemNameGrid)
        {
            itemNameGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// A null atlas keeps the sprite's current atlas. Overseas, the name is blanked as well as
    /// hidden.
    /// </summary>
    public void UpdateUI(string icon, string name, int count, UIAtlas atlas = null)
    {
        if (atlas != null)
        {
            ItemPhoto.atlas = atlas;
        }

        ItemPhoto.spriteName = icon;
        ItemName.text = GlobalData.bOverseas ? string.Empty : name;
        ItemCount.text = "x" + count;

        bool show = count > 0;
        SafeGameObject.SetActiveSafe(ItemCount.gameObject, show);

        SafeGameObject.SetActiveSafe(ItemName.gameObject, !GlobalData.bOverseas);

        //ItemName和ItemCount可能重叠，需要重新排列。
        if (itemNameGrid)
        {
            itemNameGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// Turns ItemLight on; nothing in this class turns it off again.
    /// </summary>
    public void OnActionFinish()
    {
        SafeGameObject.SetActiveSafe(ItemLight, true);
    }
}
