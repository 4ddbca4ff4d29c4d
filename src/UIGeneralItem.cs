/*
 * A single entry in the shop's hero list. UpdateUI fills it from a shop item id, and a click marks
 * it chosen and hands the id and highlight object to the linked UIGeneralDesc. A negative id shows
 * a fixed placeholder texture and a marker for a hero not yet open. UpdateUI returns false when
 * the hero has no model, icon texture or name to display.
 */
using UnityEngine;

public class UIGeneralItem : UIBaseItem
{
    [SerializeField]
    private UITexture heroIcon;
    [SerializeField]
    private GameObject toBeContinue;
    [SerializeField]
    private GameObject chosen;
    [SerializeField]
    private UILabel heroName;
    [SerializeField]
    private UIGeneralDesc Desc;

    // 玩家已拥有武将的颜色
    Color ICON_HAS_STATE_ICON_COLOR = new Color(0.443137255f, 0.443137255f, 0.443137255f);
    Color ICON_HAS_STATE_NAME_COLOR = new Color(0.443137255f, 0.443137255f, 0.443137255f);
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override bool UpdateUI(int id ,int index)
    {
        itemId = id;
        currentIndex = index;
        // Negative ids are placeholder slots: no shop lookup is made and the name label is hidden.
        if (id < 0)
        {
            // 尚未开放
            if (heroIcon)
            {
                Texture tex = PrefabManager.Instance().GetTexture("Png/UIBigImg", "shop_shenjiang_00");
                heroIcon.mainTexture = tex;
            }
            if (heroName)
            {
                SafeGameObject.SetActiveSafe(heroName.gameObject, false);
            }
            if (toBeContinue)
            {
                SafeGameObject.SetActiveSafe(toBeContinue, true);
            }
        }
        else
        {
            ShopItem shopItem = ShopManager.instance.GetItem(id);

            int heroID = (int)shopItem.itemId;
            // Returns before any visual is touched, so the entry keeps whatever it showed before.
            if (!HasGeneralModel(heroID))
            {
                return false;
            }

            //icon
            if (heroIcon)
            {
                Texture tex = PrefabManager.Instance().GetTexture("Png/UIBigImg", shopItem.icon);
                // A false return here comes after the id fields are set, but before the name and
                // selection are updated.
                if (tex == null)
                    return false;
                heroIcon.mainTexture = tex;
            }

            // 名称
            if (heroName)
            {
                SafeGameObject.SetActiveSafe(heroName.gameObject, true);
                string name = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), heroID, "name");
				// The static data lookup gives "-1" when there is no name, and the entry is then
				// rejected.
				if (name == "-1") {
					return false;
				}
                heroName.text = name;
            }

            //其他
            if (toBeContinue)
            {
                SafeGameObject.SetActiveSafe(toBeContinue, false);
            }

            
            // 未拥有的情况
            bool bHas = HeroManager.instance.hasHero(heroID);
            SetHasState(bHas);
            
        }

        // Every fill that succeeds starts the entry unselected, even one reused from an earlier
        // selection.
        SetSelect(false);
        return true;
    }

    // 设置选中状态
    public void SetSelect(bool bSel)
    {
        if (chosen)
        {
            SafeGameObject.SetActiveSafe(chosen, bSel);
        }
    }

    // 设置拥有状态
    void SetHasState(bool bHas)
    {
    }

    // 点中
    public void OnClick()
    {
        // Ids of 0 or below, including placeholder slots, ignore clicks.
        if (itemId > 0)
        {
            SetSelect(true);
            if (Desc)
            {
                Desc.UpdateUI(itemId);
                // SetSelect(true) has already shown this entry's highlight; SetCurrentGeneral then
                // hides the previous entry's highlight.
                Desc.SetCurrentGeneral(chosen, currentIndex);
            }
        }
    }

    public override void OnSelectSelf()
    {
        // Selecting the entry from code behaves exactly like a click on it.
        OnClick();
    }

    bool HasGeneralModel(int _heroID)
    {
        return GeneralShowUI.instance.HasGeneral(_heroID);
    }
}
