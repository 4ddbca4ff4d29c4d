using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using MoneyType = GlobalDef.MoneyType;

public class ShopItem{

	public ObscuredInt id = (ObscuredInt)0;		//道具ID
	public ObscuredInt itemId = (ObscuredInt)0;	//装备或材料ID
	public ObscuredString name = (ObscuredString)string.Empty;
	public ObscuredString name_TW = (ObscuredString)string.Empty;
	public ShopItemType itemType = ShopItemType.None;
	public ObscuredInt itemCount = (ObscuredInt)0;		//能获得的数量
	public ObscuredString itemDesc = (ObscuredString)string.Empty;
	public ObscuredString itemDesc_TW = (ObscuredString)string.Empty;

	public ObscuredFloat cost = (ObscuredFloat)0;		//现售价
	public ObscuredFloat cost2 = (ObscuredFloat)0;	    //基础价格，仅生成官方文档有用

	public ObscuredFloat costThirdparty = (ObscuredFloat)0;	//第三方现售价
	public ObscuredFloat vipExp = (ObscuredFloat)0;	    //购买时赠送的vip经验

	public ObscuredLong timeEnd = (ObscuredLong)0;  //结束时间
	public int itemShowCount;
	public int itemMax;
    
    public bool bTimeLimit;

	public CostType costType = CostType.Money;	//支付方式
	public string icon = string.Empty;
	public int markType;
	public string markTxt = string.Empty;
	public ObscuredFloat originalPrice = (ObscuredFloat)0;//原价
	
	public int cmId;//出售方关联ID

	public string ctId = string.Empty;
	public string cocospay = string.Empty;
	
	public int mmId;//出售方关联ID

	public int cuId;

	public string iap;

	private EquipmentItem equip;

    public ShopItem(){
    }

	public string GetName(){
		if(TextDataManager.IsCurrentLanguageTW()){
			return name_TW;
		}
		return name;
	}
	public string GetDesc(){
		if(TextDataManager.IsCurrentLanguageTW()){
			return itemDesc_TW;
		}
		return itemDesc;
	}

	public string GetMarkName(){
		switch(markType){
			case 1:
				return "shop_15";	//热卖
			case 2:
				return "shop_16";
			case 3:
				return "shop_17";
			case 4:
				return "shop_18";
			case 5:
				return "shop_14";	//抢购
		}

		return string.Empty;
	}

	public bool IsPayUseMoney(){
		return costType == CostType.Money || costType == CostType.Thirdparty || costType == CostType.Alipay || costType == CostType.Wechatpay;
	}
	
	public virtual void Run(){
		bGetFirstChargeGift = false;
		
#if !UNITY_IPHONE && !UNITY_IOS
		if(!GlobalData.bOverseas){
			ShopManager.instance.AddDailyBoughtCount((int)id, 1);
			ShopManager.instance.SaveDailyBoughtCount();
		}
#endif
		ShopManager.instance.isDirty = true;
		
		if(IsPayUseMoney()){//是否充值使用钱

			//增加VIP经验
			UserData.instance.addVipExp((int)vipExp);

			RunFirstChargeAward();
		}
		
		if(itemType == ShopItemType.Diamond){//增加钻石
			itemShowCount = (int)itemCount;
			if(ActivityDataManager.getInstance().checkFirstChargeActivity() && ShopManager.instance.IsFirstChargeForDiamondDoubleAward)
            {
				itemShowCount += (int)itemCount;
				ActivityDataManager.getInstance().updateFirstChargeActivity();
				ShopManager.instance.IsFirstChargeForDiamondDoubleAward = false;
                LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_FOR_DIAMOND_DOUBLE_AWARD);
			}
			UserData.instance.addMoney((int)MoneyType.DIAMOND, itemShowCount, UDStatistics.DataKey.GemByShop);
			
		}else if(itemType == ShopItemType.Gold){//增加金币
			UserData.instance.addMoney((int)MoneyType.GOLD, (int)itemCount, UDStatistics.DataKey.GoldByShop);
		}else if(itemType == ShopItemType.GiftBag){//礼包
			
		}else if(itemType == ShopItemType.Weapon){//武器
			equip = new EquipmentItem(new LocalEquipData((int)itemId, 0, 0, 0));
			
			AddEquipToBag(equip);
		
			ShopManager.instance.isDirty = true;
		}else if(itemType == ShopItemType.Material) {
			bool bPotion = StaticPotion.Instance().HasData((int)itemId);
			if (bPotion) {
				if((int)itemId == GlobalData.FUNCTION_MEDICINE_ID[0] || (int)itemId == GlobalData.FUNCTION_MEDICINE_ID[1] || (int)itemId == GlobalData.FUNCTION_MEDICINE_ID[2]) {//增加药水
					UserData.instance.AddMedicineByID((int)itemId, (int)itemCount);
					UserData.instance.SaveMedicineData();
				}else {//增加经验药水
					UserData.instance.AddExpMedicine((int)itemId, (int)itemCount);
					UserData.instance.SaveExpMedicineData();
				}
			}else {//增加材料
				BaseItem mat = GlobalFunc.createItemByType((int)ItemCommonType.Material, (int)itemId);
				mat.haveNum = itemCount;
                
				BagStruct bagMat = BagManager.instance.getBagByType((int)BagManager.BagType.MAT);
				bagMat.addItem(mat, UDStatistics.DataKey.ItemByShop);
				BagManager.instance.saveByType((int)BagManager.BagType.MAT);
			}
		}else if(itemType == ShopItemType.GodGeneral){
			//增加神将
			HeroManager.instance.DrawOneGeneral((int)itemId);
			HeroManager.instance.saveGeneralHero();
			if(UIGeneralDesc.Instance != null){
				UIGeneralDesc.Instance.RefreshUI();
			}
		}else if(itemType == ShopItemType.Fashion){
			FashionManager.instance.DoGet((int)itemId);
			FashionManager.instance.DoDress((int)itemId);
			if(UIFashionDesc.Instance != null){
				UIFashionDesc.Instance.RefreshUI();
			}
		}else if(itemType == ShopItemType.Treasure){
			TreasureManager.instance.AddTreasure((int)itemId);
			TreasureManager.instance.SaveData();

			GlobalFunc.SaveData();
			HeroManager.RefreshMainHeroSkillList();
		}
	}

	public void EquipCurrentWeapon() {
		if(itemType != ShopItemType.Weapon){
			return;
		}
		//提示是否立即装备
		UITipManager.instance.ShowAreYouSure(null, "Tip_EquipNow", AddEquipToBody, null);

	}

	static private void AddEquipToBag(EquipmentItem myEquip){
		BagManager.instance.getEquipmentBag().AddItem(myEquip);
		
		BagManager.instance.saveByType((int)BagManager.BagType.EQU);
	}
	
	private void AddEquipToBody(){
		HeroData hd = HeroManager.instance.getMainHero();
		hd.equipmentList.SwitchItem(equip, true);
		
		HeroManager.instance.getMainHero().refreshProperty();
		HeroManager.instance.getMainHero().calcFight();
		HeroManager.instance.saveMainHero();
		
		BagManager.instance.saveByType((int)BagManager.BagType.EQU);
	}

	//可以购买
	public virtual bool CanBuy(){
		return true;
	}
	

	public virtual SuccessItem[] GetShowItems(){
		
		List<SuccessItem> returnList = new List<SuccessItem>();
		switch(itemType){
			case ShopItemType.GiftBag:
				break;//礼包单独处理

			case ShopItemType.Diamond:
				SuccessItem diamond = new SuccessItem("ui_mon_yuanbao1", this.GetName(), itemShowCount, SuccessItem.AtlasType.Default);
				returnList.Add(diamond);
				break;

			case ShopItemType.Gold:
				SuccessItem gold = new SuccessItem("ui_mon_yinliang1", this.GetName(), (int)itemCount, SuccessItem.AtlasType.Default);
				returnList.Add(gold);
				break;

			case ShopItemType.Material:{

				string icon = "duanzaoshi_04";
                bool bPotion = StaticPotion.Instance().HasData((int)itemId);
				if(bPotion){
					icon = StaticPotion.Instance().getStr((int)itemId, "icon");
				}
				SuccessItem itemMat = new SuccessItem(icon, this.GetName(), (int)itemCount, SuccessItem.AtlasType.Default);
				returnList.Add(itemMat);
				break;
			}

			case ShopItemType.GodGeneral:{
				string icon = StaticHero.Instance().getStr((int)itemId, "icon");
				SuccessItem godHero = new SuccessItem(icon, this.GetName(), (int)itemCount, SuccessItem.AtlasType.Hero);
				returnList.Add(godHero);
				break;
			}

			case ShopItemType.Fashion:
				break;//礼包单独处理

			case ShopItemType.Weapon:
				SuccessItem weapon = new SuccessItem(icon, this.GetName(), (int)itemCount, SuccessItem.AtlasType.Equipment);
				returnList.Add(weapon);
				break;

			case ShopItemType.Treasure:
				TreasureItem treasure = TreasureManager.GetData((int)itemId);
				SuccessItem treasureItem = new SuccessItem(treasure.GetIcon(), treasure.GetName(), (int)itemCount, SuccessItem.AtlasType.Default);
				returnList.Add(treasureItem);
				break;

			default:
				SuccessItem itemGeneral = new SuccessItem(icon, this.GetName(), (int)itemCount, SuccessItem.AtlasType.Default);
				returnList.Add(itemGeneral);
				break;
		}

		return returnList.ToArray();
	}


	protected void RunFirstChargeAward(){
		if(FirstChargeGiftManager.instance.bFirstCharge){
			bGetFirstChargeGift = true;
		}
		GiveFirstChargeAward();
	}

	static public void GiveFirstChargeAward(){
		//是否领过首充大礼
		if(FirstChargeGiftManager.instance.bFirstCharge){
			FirstChargeGiftManager.instance.bFirstCharge = false;
			FirstChargeGiftManager.instance.SaveData();
			
			FirstChargeGiftAwardItem firstChargeGiftAwards = FirstChargeGiftManager.instance.GetCurItem();
			//加武将
			HeroManager.instance.DrawOneGeneral((int)firstChargeGiftAwards.heroID);
			HeroManager.instance.saveGeneralHero();
			//加紫装
			EquipmentItem purpleEquip = new EquipmentItem(new LocalEquipData((int)firstChargeGiftAwards.weaponID, 0, 0, 0));
			AddEquipToBag(purpleEquip);
			
			BaseItem mat = GlobalFunc.createItemByType((int)ItemCommonType.Material, (int)firstChargeGiftAwards.materialID);
			mat.haveNum = firstChargeGiftAwards.materialNum;
			
			BagStruct bagMat = BagManager.instance.getBagByType((int)BagManager.BagType.MAT);
			bagMat.addItem(mat, UDStatistics.DataKey.ItemByShop);
			
			BagManager.instance.saveByType((int)BagManager.BagType.MAT);
			
			//加钱
            UserData.instance.addMoney((int)MoneyType.DIAMOND, (int)firstChargeGiftAwards.diamond, UDStatistics.DataKey.GemByOther);
            UserData.instance.addMoney((int)MoneyType.GOLD, (int)firstChargeGiftAwards.gold, UDStatistics.DataKey.GoldByOther);
			
			MainMenuManager.instance.refreshGiftIcon();  //刷新首充大礼icon
		}
	}
	
	static public SuccessItem[] GetFirstChargeGiftItems(){
		FirstChargeGiftAwardItem firstChargeGiftAwards = FirstChargeGiftManager.instance.GetCurItem();
		List<SuccessItem> returnList = new List<SuccessItem>();
		string iconHero = StaticHero.Instance().getStr((int)firstChargeGiftAwards.heroID, "icon");
		string nameHero = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), (int)firstChargeGiftAwards.heroID, "name");
		SuccessItem heroItem = new SuccessItem(iconHero, nameHero, 1, SuccessItem.AtlasType.Hero);
		returnList.Add(heroItem);
		string iconEquip = StaticEquipment.Instance().getStr((int)firstChargeGiftAwards.weaponID, "icon");
		string nameEquip = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), (int)firstChargeGiftAwards.weaponID, "name");
		SuccessItem weaponItem = new SuccessItem(iconEquip, nameEquip, 1, SuccessItem.AtlasType.Equipment);
		returnList.Add(weaponItem);
		
		string iconMat = StaticMaterial.Instance().getStr((int)firstChargeGiftAwards.materialID, "icon");
		string nameMat = EquipMatItem.GetName((int)firstChargeGiftAwards.materialID);
		SuccessItem materialItem = new SuccessItem(iconMat, nameMat, (int)firstChargeGiftAwards.materialNum, SuccessItem.AtlasType.Default);
		returnList.Add(materialItem);
		
		SuccessItem diamond = new SuccessItem("ui_mon_yuanbao1", 
		                                          TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), 
		                                          (int)firstChargeGiftAwards.diamond, 
		                                          SuccessItem.AtlasType.Default);
		returnList.Add(diamond);
		
		SuccessItem gold = new SuccessItem("ui_mon_yinliang1", 
		                                       TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), 
		                                       (int)firstChargeGiftAwards.gold, 
		                                       SuccessItem.AtlasType.Default);
		returnList.Add(gold);
		
		return returnList.ToArray();
	}

	public void RunLevelUpGift( int level )
	{
		int showLevel = PlayerPrefsX.GetInt(UserDataDef.UserProName[74]);
		
		if(level >= showLevel)
		{
			showLevel += 5;
			PlayerPrefsX.SetInt(UserDataDef.UserProName[74], showLevel);
			
			UserData.instance.addMoney((int)MoneyType.DIAMOND, 850, UDStatistics.DataKey.GemByShop);
		}
	}
	
	public void LoginLevelUpGift()
	{
		HeroData mainHero = HeroManager.instance.getMainHero();
		mainHero.LoginEventOnLevel(RunLevelUpGift);
	}


	//是否为首充赠送VIP经验
	public bool bGetFirstChargeGift = false;

}
