/*
 * Shop row for one piece of equipment. UpdateUI fills the name, level, cost, icon and weapon-type
 * sprite, and swaps the buy button for a sold-out marker when the item is already owned. Selecting
 * the row pushes its data into the shared UIEquipDesc panel. Buying first checks the equipment bag
 * for space.
 */
using UnityEngine;

public class UIEquipItem : UIBaseItem
{
	public GameObject ItemIcon;
	public UILabel ItemName;
	public UILabel LabelCost;
	public UILabel EquipLevel;
	public UISprite CostTypeIcon;
	public GameObject BuyBtn;
	public GameObject SoldOut;
	public UISprite CellBack;
	public GameObject ChosenItem;
	public UISprite TypeIcon;
	public UIEquipDesc Desc;
	
	private void Start()
	{
	}

	private void Update()
	{
	}
	public override bool UpdateUI(int id, int index)
	{
		itemId = id;
		currentIndex = index;
		ShopItem item = ShopManager.instance.GetItem(id);
		if (null == item)
		{
			return false;
		}
		EquipmentItem equipData = EquipmentItem.GetData((int)item.itemId);

		if (CostTypeIcon != null)
		{
			CostTypeIcon.spriteName = ShopManager.instance.GetCostIcon(item.costType);
		}

		LabelCost.text = "" + item.cost;
		
		ItemName.text = equipData.name;
		EquipLevel.text = "" + equipData.showLevel;
		ItemIcon.GetComponent<UIEquipIcon>().UpdateUI(equipData);
		if(TypeIcon)
		{
			if(equipData.weaponType == GlobalDef.EquipType.WEAPON_T_NULL)
			{
				SafeGameObject.SetActiveSafe(TypeIcon.gameObject,false);
			}
			else
			{
				SafeGameObject.SetActiveSafe(TypeIcon.gameObject,true);
				TypeIcon.spriteName = GlobalFunc.GetWeaponType(equipData.weaponType);
			}
		}
		
		// The item counts as owned when the main hero's equipment list or the equipment bag
		// already holds its id; an owned item cannot be bought again.
		bool bCanBuy = true;
		
		if(HeroManager.instance.getMainHero().equipmentList.HasId((int)item.itemId) || BagManager.instance.getEquipmentBag().HasId((int)item.itemId))
			bCanBuy = false;
		
		UpdateBtnBuy(bCanBuy);
		
		SafeGameObject.SetActiveSafe(ChosenItem, false);
		
		UpdateMark(item.markType, item.markTxt);
		
		// The first row to refresh turns a -1 selection into 0. The row at index 0 then selects
		// itself and fills the description panel.
		if(Desc.activeIndex<0)
		{
			Desc.activeIndex = 0;
		}
		if(index == Desc.activeIndex)
		{
			OnClick();
		}
		
		bPayByDiamond = (item.costType == CostType.Diamond);
        bPayByGold = (item.costType == CostType.Gold);
		costNum = (int)item.cost;
		return true;
	}
	
	public void UpdateBtnBuy(bool canBuy)
	{
		SafeGameObject.SetActiveSafe(BuyBtn, canBuy);
		SafeGameObject.SetActiveSafe(SoldOut, !canBuy);
	}
	string GetCostTypeIcon(int type)
	{
		string str = string.Empty;
		return str;
	}
	
	public void OnClick()
	{
		ShopItem item = ShopManager.instance.GetItem(itemId);
		// Looks the shop item up again by itemId, so UpdateUI must already have run with a valid
		// id.
		EquipmentItem equipData = EquipmentItem.GetData((int)item.itemId);
		SafeGameObject.SetActiveSafe(ChosenItem, true);
		Desc.UpdateUI(equipData);
		Desc.SetCurrentEquip(ChosenItem,currentIndex);
	}

	public override void ClickBuy()
	{
		// The row is selected before the bag check, so the description panel shows this item even
		// when the purchase is refused.
		OnClick();
		if(BagManager.instance.IsFullByEquipment())
		{
			UITipManager.ShowEquipBagFull();
		}
		else
		{
			base.ClickBuy();
		}
	}

	public override void OnSelectSelf()
	{
		OnClick();
	}
}
