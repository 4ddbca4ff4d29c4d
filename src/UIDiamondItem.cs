/*
 * Fills one shop tile from the ShopItem found by id. It sets the buy button, the daily purchase
 * limit and sold-out state, an icon from one of two atlases, and a price shown either as a money
 * amount or as a number with a currency icon. UpdateUI stores itemId, cocospay, the cost type
 * flags and costNum in inherited fields that the later click handlers rely on. SetRMBPrice and
 * GetRMBPriceString both use the bUseDiscounts2Price flag to choose between a struck-through
 * original price plus the current price, and a single price.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class UIDiamondItem : UIBaseItem
{
	[SerializeField]
	UIAtlas shopAtlas;
	[SerializeField]
	UIAtlas iconAtlas;
	public UISprite ItemIcon;
	public UISprite CostTypeIcon;
	public UILabel LabelCost;
	public UILabel LabelCount;

	public UILabel TypeRMB;

	public GameObject discountsObj;
	public UILabel LabelOriginalPrice;
	public UILabel LabelCurPrice;

	public GameObject ButtonBuy;
	public GameObject ButtonPayType;
	public GameObject ButtonNormalBuy;
	public GameObject ChoosePayTypeWindow;
	public GameObject ButtonBuy2;
	public UILabel LabelCost2;
	public UILabel TypeRMB2;
	public UISprite CostTypeIcon2;
	public GameObject starEffectObj;
	[SerializeField]
	UILabel buyCount;
	[SerializeField]
	GameObject soldOut;
	
	Vector2 shopItemSize = new Vector2(300,160);
	Vector2 iconItemSize = new Vector2(150,150);

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Awake()
	{
	}
	
	private bool bUseDiscounts2Price;
	public override bool UpdateUI(int id, int index)
	{
		// Assigning with = replaces any earlier handler, so calling UpdateUI again on a reused
		// tile does not stack click callbacks.
		UIEventListener.Get(ButtonBuy).onClick = OnClick;

		//item data
		itemId = id;
		ShopItem item = ShopManager.instance.GetItem(id);
		if (null == item)
		{
			return false;
		}
		cocospay = item.cocospay;
		
		int buyCountToday = ShopManager.instance.GetDailyBoughtCount(id);
		SafeGameObject.SetActiveSafe(buyCount.gameObject, !GlobalData.bOverseas && item.itemMax > 0);
		// Only limited items can sell out. With itemMax 3 and 3 bought today, the sold-out marker
		// shows and the buy button is disabled. An itemMax of 0 or less never sells out.
		bool bNeedShowSoldOut = item.itemMax > 0 && buyCountToday >= item.itemMax;
		if(soldOut)
		{
			SafeGameObject.SetActiveSafe(soldOut, bNeedShowSoldOut);
		}
		ButtonBuy.GetComponent<UIButton>().isEnabled = !bNeedShowSoldOut;
		if(item.itemMax > 0)
		{
			// Shows the remaining count, then the total: itemMax 5 with 2 bought today formats as
			// 3 and 5.
			buyCount.text = string.Format(TextDataManager.GetText("UI_TEXT_DAILY_BUY_LIMIT"), item.itemMax - buyCountToday, item.itemMax);
		}
		
		// Items known to StaticPotion use the local icon atlas, the icon name from StaticPotion
		// and a 150x150 size. All other items use the shop atlas, the item's own icon and a
		// 300x160 size.
		bool bUseLocalIconAtlas = StaticPotion.Instance().HasData((int)item.itemId);
		if (bUseLocalIconAtlas)
		{
			ItemIcon.atlas = iconAtlas;
			ItemIcon.spriteName = StaticPotion.Instance().getStr((int)item.itemId, "icon");
			ItemIcon.width = (int)iconItemSize.x;
			ItemIcon.height = (int)iconItemSize.y;
		}
		else 
		{
			ItemIcon.atlas = shopAtlas;
			ItemIcon.spriteName = item.icon;
			ItemIcon.width = (int)shopItemSize.x;
			ItemIcon.height = (int)shopItemSize.y;
		}
		

		if (item.IsPayUseMoney())
		{
			SafeGameObject.SetActiveSafe(LabelCost.gameObject, false);
			SafeGameObject.SetActiveSafe(TypeRMB.gameObject, true);
            // The channel check only changes the text key passed to SetRMBPrice.
            if (ChannelMgr.GetInstance().IsCT())
            {
                SetRMBPrice(item.cost, item.originalPrice, "UI_TEXT_RMB_BUY", item.markType, item.cocospay);
            }
            else
            {
                SetRMBPrice(item.cost, item.originalPrice, "UI_TEXT_RMB", item.markType, item.cocospay);
            }
		}
		else
		{
			SafeGameObject.SetActiveSafe(TypeRMB.gameObject, false);
			SafeGameObject.SetActiveSafe(discountsObj.gameObject, false);
			SafeGameObject.SetActiveSafe(LabelCost.gameObject, true);

			// 药水价钱看购买次数
			int cost = (int)item.cost;
			// Only the id at FUNCTION_EXP_MEDICINE_ID[0] gets a rising price: a base of 10 with 2
			// already bought today shows 10 * 3 = 30.
			if( (int)item.itemId == GlobalData.FUNCTION_EXP_MEDICINE_ID[0])
			{
				cost *= (1 + buyCountToday);
			}
			LabelCost.text = "" + cost;
			CostTypeIcon.spriteName = ShopManager.instance.GetCostIcon(item.costType);		
		}
		
		LabelCount.text = item.GetDesc();
		UpdateMark(item.markType, item.markTxt);
		bPayByDiamond = (item.costType == CostType.Diamond);
        bPayByGold = (item.costType == CostType.Gold);
		// costNum keeps the base item.cost, even when the label shows the potion's scaled price.
		costNum = (int)item.cost;
		return true;
	}

	string GetRMBPriceString(float curPrice, float originalPrice, string formatKey, int markType)
	{
		// With the flag set and a mark type above 0, returns the original price wrapped in [s]
		// strikethrough tags, followed by the current price, both formatted with the same text
		// key. Otherwise returns only the current price.
		if(bUseDiscounts2Price && markType > 0)
		{
			string singleText = "[s] " + string.Format(TextDataManager.GetText(formatKey), originalPrice) + " [/s]";
			return singleText + string.Format(TextDataManager.GetText(formatKey), curPrice);
		}
		else 
		{
			return string.Format(TextDataManager.GetText(formatKey), curPrice);
		}
	}

    void SetRMBPrice(float curPrice, float originalPrice, string formatKey, int markType, string cocospay)
	{
		// Uses the same discount rule as GetRMBPriceString, but writes into the two labels under
		// discountsObj instead of TypeRMB.
		if(bUseDiscounts2Price && markType > 0)
		{
			SafeGameObject.SetActiveSafe(discountsObj.gameObject, true);
			SafeGameObject.SetActiveSafe(TypeRMB.gameObject, false);

			LabelOriginalPrice.text = "[s] " + string.Format(TextDataManager.GetText(formatKey), originalPrice) + " [/s]";
			LabelCurPrice.text = string.Format(TextDataManager.GetText(formatKey), curPrice);

		}
		else 
		{
			SafeGameObject.SetActiveSafe(discountsObj.gameObject, false);
			SafeGameObject.SetActiveSafe(TypeRMB.gameObject, true);
            TypeRMB.text = TextDataManager.GetPriceText(cocospay, curPrice, formatKey);

            // Overseas builds replace the formatted text with the store price string that
            // AndroidScript returns for the cocospay key.
            if (GlobalData.bOverseas)
            {
                string priceNumString = AndroidScript.instance.GetProductShowPriceAndroid(cocospay);
                TypeRMB.text = priceNumString;
            }
		}
	}

	void showChooseButton()
	{
		SafeGameObject.SetActiveSafe(ButtonPayType, true);
	}

    public void OnClick(GameObject go)
	{
		base.ClickBuy();
	}

	public void ChoosePayType()
	{
		// Passes this tile's itemId to the pay-type window's UIChoosePayType component. The
		// window's visibility is not changed here.
		UIChoosePayType chooseWindow = ChoosePayTypeWindow.GetComponent<UIChoosePayType>();
		chooseWindow.itemId = itemId;
	}

	public void ShowStarEffect()
	{
		// starEffectObj is optional; both effect methods do nothing when it is unassigned.
		if (starEffectObj)
		{
			SafeGameObject.SetActiveSafe(starEffectObj, true);
		}
	}
	public void HideStarEffect()
	{
		if (starEffectObj)
		{
			SafeGameObject.SetActiveSafe(starEffectObj, false);
		}
	}
}
