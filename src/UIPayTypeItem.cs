/*
 * One pay-type choice. SetData stores the ShopManager.PayTypeIndex and uses its int value to take
 * the name text key and icon from ShopManager's PayTypesName and PayTypesIcon arrays. A click
 * selects that pay type, then calls UITipManager.BtnOK.
 */
using UnityEngine;

public class UIPayTypeItem : MonoBehaviour {
    [SerializeField]
    private UILabel name = null;
    [SerializeField]
    private UISprite icon = null;

    private ShopManager.PayTypeIndex payTypeIdx;

    public void SetData(ShopManager.PayTypeIndex _idx) {
        // 设置
        payTypeIdx = _idx;
        name.text = TextDataManager.GetText(ShopManager.instance.PayTypesName[(int)_idx]);
        icon.spriteName = ShopManager.instance.PayTypesIcon[(int)_idx];
    }

    void OnClick() {
        // 选择
        ShopManager.instance.SelectPayType((int)payTypeIdx);
        UITipManager.instance.BtnOK();
    }

    public void Show() {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }
    public void Hide() {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }


}
