/*
 * List entry for a treasure shop item. UpdateUI looks up shop and treasure data by shop id, fills
 * icon and name, and starts the entry unselected. Clicking or OnSelectSelf highlights it and
 * pushes its data into the shared UITreasureDesc.
 */
using UnityEngine;

public class UITreasureItem : UIBaseItem
{
	[SerializeField]
	UITreasureDesc desc;

	[SerializeField]
	GameObject chosen;

	[SerializeField]
	UISprite itemIcon;

	[SerializeField]
	UILabel itemName;

	ShopItem shopData;
	TreasureItem treasureData;

	int m_treasureId;
	int m_price;
	bool m_bNeedBuy;

	public override bool UpdateUI( int id, int index )
	{
		// Always returns true.
		bool bRet = true;

		itemId = id;
		currentIndex = index;

		shopData = ShopManager.instance.GetItem( id );
		cocospay = shopData.cocospay;
		// Cost is cast to float and truncated, e.g. 6.5 becomes 6.
		m_price = (int)(float)shopData.cost;
		// False only when itemMax is -1.
		m_bNeedBuy = !(shopData.itemMax == -1);
		m_treasureId = (int)shopData.itemId;
		treasureData = TreasureManager.GetData( m_treasureId );

		if ( itemIcon )
		{
			itemIcon.spriteName = treasureData.GetIcon();
		}

		if ( itemName )
		{
			itemName.text = treasureData.GetName();
		}

		SetSelect( false );

		return bRet;
	}
	void OnClick()
	{
		// The new highlight is shown before SetCurrent hides the previous one, which it skips when
		// the same entry is clicked again.
		SetSelect( true );
		desc.UpdateUI( treasureData, shopData );
		desc.SetCurrent( chosen );
	}

	public override void OnSelectSelf()
	{
		OnClick();
	}

	public void SetSelect( bool bSel )
	{
		if ( chosen )
		{
			SafeGameObject.SetActiveSafe( chosen, bSel );
		}
	}
}
