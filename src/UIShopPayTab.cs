/*
 * One pay-method tab in the shop. At Start it compares its ShopIndex with ShopManager's current
 * index and either dims itself or shows its sign and registers as UIShopManager.curPayTab. A click
 * asks UIShopManager to switch to its index, which hides the previous tab's sign, then shows its
 * own sign and takes over curPayTab.
 */
using UnityEngine;

public class UIShopPayTab : MonoBehaviour
{
    [SerializeField]
    UIShopManager uiMng = null;

    [SerializeField]
    GlobalDef.ShopIndex myPayTypeTabIndex = 0;

    [SerializeField]
    GameObject mySign = null;
    [SerializeField]
    GameObject title = null;
    [SerializeField]
    UILabel text = null;


    /// <summary>
    /// Channels are 0–255 values divided by 255, so 212f / 255 is about 0.83. Selected text uses
    /// selectFontColor with selectFontOutlineColor as its outline; unselected text uses the other
    /// pair.
    /// </summary>
    Color selectFontColor = new Color(255f / 255, 255f / 255, 255f / 255);
    Color unselectFontColor = new Color(212f / 255, 185f / 255, 182f / 255);
    Color selectFontOutlineColor = new Color(142f / 255, 81f / 255, 9f / 255);
    Color unselectFontOutlineColor = new Color(114f / 255, 21f / 255, 7f / 255);

    void Start()
    {

        if (myPayTypeTabIndex != ShopManager.instance.GetCurShopIndex())
        {
            HideSign();
        }
        else
        {
            ShowSign();
            uiMng.curPayTab = this;
        }
    }

    void Update()
    {
    }

    public void OnClick()
    {
        if (uiMng)
        {
            uiMng.SwitchShopIdx(myPayTypeTabIndex);

            ShowSign();

            uiMng.curPayTab = this;
        }
    }

    public void ShowSign()
    {
        if (mySign)
        {
            SafeGameObject.SetActiveSafe(mySign, true);
        }
        if (text)
        {
            text.color = selectFontColor;
            text.effectColor = selectFontOutlineColor;
        }
        if (title)
        {
            SafeGameObject.SetActiveSafe(title, true);
        }
    }
    public void HideSign()
    {
        if (mySign)
        {
            SafeGameObject.SetActiveSafe(mySign, false);
        }
        if (text)
        {
            text.color = unselectFontColor;
            text.effectColor = unselectFontOutlineColor;
        }
        if (title)
        {
            SafeGameObject.SetActiveSafe(title, false);
        }
    }
}
