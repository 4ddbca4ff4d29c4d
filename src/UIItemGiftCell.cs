/*
 * Fills one gift cell from an A_Gift. UpdateUI reads the gift's item type and shows either the
 * hero group (heroObj) or the item group (itemObj), hiding the other. It then sets the icon, name,
 * count and star row. Items use the public Icon, Name, Count and Stars; heroes use the serialized
 * heroIcon, heroName and heroStars. Both star paths light the first N stars, then shift the row's
 * parent sideways by the number left unlit.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIItemGiftCell : UIBaseGiftCell
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Count;
    public UIAtlas AtlasHero;
    public UIAtlas AtlasItem;
    public UIAtlas AtlasEquip;
    public UISprite[] Stars;

     [SerializeField] GameObject  itemObj;
     [SerializeField]  GameObject heroObj;
     [SerializeField] UISprite heroIcon;
     [SerializeField] UILabel heroName;
     [SerializeField] List<GameObject> heroStars = new List<GameObject>();

    void Start()
    {
    }

    void Update()
    {

    }

    public override void UpdateUI(A_Gift gift)
    {
        GlobalDef.ItemType _type = gift.GetType();
        if (_type == GlobalDef.ItemType.ITEM_HERO)
        {
            UpdateHero(gift);
        }
        else
        {
            UpdateItem(gift);
        }
    }

    void UpdateItem(A_Gift gift)
    {
        SafeGameObject.SetActiveSafe(itemObj, true);
        SafeGameObject.SetActiveSafe(heroObj, false);

        GlobalDef.ItemType _type = gift.GetType();
        // Equipment icons come from AtlasEquip; every other type reaching this method uses
        // AtlasItem.
        if (_type == GlobalDef.ItemType.ITEM_EQUIPMENT)
        {
            Icon.atlas = AtlasEquip;
        }
        else
        {
            Icon.atlas = AtlasItem;
        }
        Icon.spriteName = gift.GetIcon();
        Name.text = gift.GetName();
        // Diamond and gold counts show as a bare number (500); every other type gets an x prefix
        // (x3).
        if (_type == GlobalDef.ItemType.ITEM_DIAMOND || _type == GlobalDef.ItemType.ITEM_GOLD)
        {
            Count.text = string.Empty + gift.itemCount;
        }
        else
        {
            Count.text = "x" + gift.itemCount;
        }
        if (_type == GlobalDef.ItemType.ITEM_EQUIPMENT)
        {
            EquipmentItem _equip = EquipmentItem.GetData(gift.itemId);
            SetStar(_equip.star);
        }
        else if (_type == GlobalDef.ItemType.ITEM_HERO)
        {
            HeroItem _hero = HeroItem.GetData((int)gift.itemId);
            SetStar(_hero.star);
        }
        else
        {
            SetStar(0);
        }
    }

    void UpdateHero(A_Gift gift)
    {
        SafeGameObject.SetActiveSafe(itemObj, false);
        SafeGameObject.SetActiveSafe(heroObj, true);

        GlobalDef.ItemType _type = gift.GetType();
        heroIcon.spriteName = gift.GetIcon();
        // The count is appended to the name, so a hero gift of 2 reads as its name followed by x2.
        heroName.text = gift.GetName() + "x" + gift.itemCount;
        HeroItem _hero = HeroItem.GetData(gift.itemId);
        SetHeroStar(_hero.star);
    }

    void SetStar(int star)
    {
        if (Stars == null)
        {
            return;
        }
        if (Stars.Length < 1)
        {
            return;
        }
        // Stars before index star are enabled and the rest disabled; the loop stops at the first
        // null slot, leaving later sprites as they were.
        for (int i = 0; i < Stars.Length; i++)
        {
            if (Stars[i] == null)
            {
                break;
            }
            if (i < star)
            {
                Stars[i].enabled = true;
            }
            else
            {
                Stars[i].enabled = false;
            }
        }
        //star 大小补偿
        Vector3 pos = Stars[0].transform.parent.localPosition;
        // x is reset to 0 first so repeated calls don't pile up. The shift is a quarter star width
        // per unlit star, with integer division before the 0.5f: width 20, 5 stars, 3 lit gives
        // 20*2/2*0.5 = 10; width 15, 4 lit gives 15/2 = 7, then 3.5.
        pos.x = 0;
        pos.x += Stars[0].width * (Stars.Length - star) / 2 * 0.5f;
        Stars[0].transform.parent.localPosition = pos;
    }

    void SetHeroStar(int star)
    {
        // Hero stars are toggled as whole GameObjects; the offset below takes its width from the
        // first star's UISprite.
        for (int i = 0; i < heroStars.Count; i++)
        {
            SafeGameObject.SetActiveSafe(heroStars[i], i < star);
        }
        //star 大小补偿
        Vector3 pos = heroStars[0].transform.parent.localPosition;
        pos.x = 0;
        pos.x += heroStars[0].GetComponent<UISprite>().width * (heroStars.Count - star) / 2 * 0.5f;
        heroStars[0].transform.parent.localPosition = pos;
    }
}
