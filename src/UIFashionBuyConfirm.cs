/*
 * Confirmation popup for a fashion purchase. UpdateUI remembers the shop item id and fills the
 * title plus either money price labels or diamond counts. OnBuyClick buys that remembered id and
 * hides the popup. Each label and object is skipped when unassigned, and UpdateUI must run before
 * the buy click so the right item is bought.
 */
using UnityEngine;

public class UIFashionBuyConfirm : MonoBehaviour
{
    [SerializeField]
    UILabel itemName;
    [SerializeField]
    UILabel priceNum;
    [SerializeField]
    GameObject diamondObj;
    [SerializeField]
    UILabel diamondNum;

    [SerializeField]
    UILabel btnPriceNum;
    [SerializeField]
    GameObject btnDiamondObj;
    [SerializeField]
    UILabel btnDiamondNum; 
    int m_shopItemId;
    public void UpdateUI(int shopItemID)
    {
        m_shopItemId = shopItemID;
        ShopItem item = ShopManager.instance.GetItem(shopItemID);
        FashionData data = FashionManager.GetStaticData((int)item.itemId);
        if(itemName)
        {
            itemName.text = string.Format(TextDataManager.GetText("SHOP_FASHION_CONFIRM_TITLE"), data.name);
        }

        // Items not paid in diamonds show a formatted price. Overseas builds replace it with the
        // store price string from AndroidScript for the cocospay key.
        bool bByDiamond = (item.costType == CostType.Diamond);
        if(priceNum)
        {
            SafeGameObject.SetActiveSafe(priceNum.gameObject, !bByDiamond);
            if(!bByDiamond)
            {
                priceNum.text = TextDataManager.GetPriceText(item.cocospay, item.cost, "UI_TEXT_RMB");

                if (GlobalData.bOverseas)
                {
                    string priceNumString = AndroidScript.instance.GetProductShowPriceAndroid(item.cocospay);
                    priceNum.text = priceNumString;
                }
            }
        }
        if(btnPriceNum)
        {
            SafeGameObject.SetActiveSafe(btnPriceNum.gameObject, !bByDiamond);
            if(!bByDiamond)
            {
                btnPriceNum.text = TextDataManager.GetPriceText(item.cocospay, item.cost, "UI_TEXT_RMB");

                if (GlobalData.bOverseas)
                {
                    string priceNumString = AndroidScript.instance.GetProductShowPriceAndroid(item.cocospay);
                    btnPriceNum.text = priceNumString;
                }
            }
        }
        if(diamondObj)
        {
            SafeGameObject.SetActiveSafe(diamondObj, bByDiamond);
        }
        if(btnDiamondObj)
        {
            SafeGameObject.SetActiveSafe(btnDiamondObj, bByDiamond);
        }
        // The diamond counts are written whatever the cost type; they are visible only when the
        // diamond objects above are active.
        if(diamondNum)
        {
            diamondNum.text = item.cost.ToString();
        }


        if (btnDiamondNum)
        {
            btnDiamondNum.text = item.cost.ToString();
        }
    }


    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    public void OnBuyClick()
    {
        // Buys with CostType.None and then hides the popup right away, without waiting for the
        // purchase result.
        ShopManager.instance.Buy(m_shopItemId, CostType.None);
        Hide();
    }
}
