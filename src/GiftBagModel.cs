/*
 * Models a purchasable shop gift bag as a list of reward entries. GiftBagDataManager fills a
 * GiftBagModel from gift data through GetGifts. After payment, Run marks the bag bought under a
 * key made from the gift prefix and the bag ID, removes it from the manager's lists and grants
 * each A_Gift. CanBuy reads that key back, so each bag can be bought once.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
/// <summary>
/// One reward entry with an item type, item ID and count; the item type decides its icon, display
/// name and how it is granted.
/// </summary>
public class A_Gift
{
    public int itemType;
    public int itemId;
    public int itemCount;
    public int addition;

    public A_Gift(int type, int id, int count, int addition = 0)
    {
        this.itemType = type;
        this.itemId = id;
        this.itemCount = count;
        this.addition = addition;
    }

    public string GetIcon()
    {
        return GlobalFunc.GetIconByType(itemType, itemId);
    }

    /// <summary>
    /// Casts itemType to the item type enum; the name hides object.GetType for callers that hold an
    /// A_Gift.
    /// </summary>
    public GlobalDef.ItemType GetType()
    {
        return (GlobalDef.ItemType)itemType;
    }

    /// <summary>
    /// Handbook items and any type without a case get an empty name.
    /// </summary>
    public string GetName()
    {
        switch (itemType)
        {
            case (int)GlobalDef.ItemType.HANDBOOK:
                return string.Empty;
            case (int)GlobalDef.ItemType.EQUIPMENT:
                return TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), itemId, "name");
            case (int)GlobalDef.ItemType.EQUIP_MATERIAL:
                return EquipMatItem.GetName(itemId);
            case (int)GlobalDef.ItemType.DIAMOND:
                return TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
            case (int)GlobalDef.ItemType.HERO:
                return TextDataManager.GetStrFromStaticData(StaticHero.Instance(), itemId, "name");
            case (int)GlobalDef.ItemType.GOLD:
                return TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
            case (int)GlobalDef.ItemType.POTION:
                return TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), itemId, "name");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Heroes and equipment use their own icon atlas; every other type uses the default one.
    /// </summary>
    public SuccessItem GetSuccessItem()
    {
        if (itemType == (int)GlobalDef.ItemType.HERO)
        {
            return new SuccessItem(GetIcon(), GetName(), itemCount, SuccessItem.AtlasType.Hero);
        }
        else if (itemType == (int)GlobalDef.ItemType.EQUIPMENT)
        {
            return new SuccessItem(GetIcon(), GetName(), itemCount, SuccessItem.AtlasType.Equipment);
        }
        else
        {
            return new SuccessItem(GetIcon(), GetName(), itemCount, SuccessItem.AtlasType.Default);
        }
    }
    public void Run()
    {
        GlobalFunc.GetAward(itemType, itemId, itemCount,true,null,GlobalDef.RewordType.SHOP_GIFT);
    }
}

public class GiftBagModel : ShopItem
{
    public bool bShowInMap; //2.0新增，控制商城礼包是否在主地图礼包列表中展示
    public bool bShowLight; //2.0新增，控制界面是否红底闪烁

    public GiftBagType bagType = GiftBagType.ItemBonus;


    public List<A_Gift> Gifts = new List<A_Gift>();

    public GiftBagModel()
    {

    }

    /// <summary>
    /// Appends to Gifts without clearing it, so each call adds the items again.
    /// </summary>
    public void GetGifts(List<ElvoFen.Item> datas)
    {
        int count = datas.Count;
        for (int i = 0; i < count; i++)
        {
            A_Gift gift = new A_Gift(datas[i].type, datas[i].item, datas[i].number);
            Gifts.Add(gift);
        }
    }

    public override SuccessItem[] GetShowItems()
    {
        List<SuccessItem> ItemList = new List<SuccessItem>();
        foreach (A_Gift gift in Gifts)
        {
            ItemList.Add(gift.GetSuccessItem());
        }
        Debug.Log("ItemList count " + ItemList.Count);
        return ItemList.ToArray();
    }

    public override void Run()
    {
        //添加vip经验
        bGetFirstChargeGift = false;
        // VIP experience and the first-charge award apply only when the bag was paid for with
        // money.
        if (IsPayUseMoney())
        {
            UserData.instance.addVipExp((int)(float)vipExp);
            RunFirstChargeAward();
        }

        // A stored 0 under the prefix plus the bag ID makes CanBuy return false from then on.
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre];

        //将礼包标记为已购买
        PlayerPrefsX.SetInt(keyPre + id, 0);

        // The bag is removed from the manager before any grant, so it leaves the buyable lists
        // even for level gifts, which return right after.
        GiftBagDataManager.instance.Remove((int)id);
        //如果是等级礼包类型不用发道具分配领取
        if (bagType == GiftBagType.LevelGift)
        {
            // Level gift bags skip item grants, the icon refresh and the shop notification; their
            // rewards are claimed per level through GiftBagDataManager.
            return;
        }

        foreach (A_Gift gift in Gifts)
        {
            gift.Run();
        }

        MainMenuManager.instance.refreshGiftIcon();
        ShopManager.instance.isDirty = true;

        ShopManager.instance.BuyAutoGiftSuccess(cocospay);
    }

    /// <summary>
    /// A missing key counts as one purchase left; any stored value of zero or less blocks buying.
    /// </summary>
    public override bool CanBuy()
    {
        int buy_num = 1;
        string keyPre = UserDataDef.UserProName[UserDataDef._giftKeyPre];

        if (PlayerPrefsX.hasKey(keyPre + id))
        {
            buy_num = PlayerPrefsX.GetInt(keyPre + id);
        }
        return buy_num > 0;
    }
}
