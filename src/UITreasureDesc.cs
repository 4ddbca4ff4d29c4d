/*
 * Detail panel for the selected treasure shop entry. It shows the treasure's animation, fight
 * power, name and description. Below that it shows either an owned label, the unlock condition, or
 * a buy button with a price. Buying goes through ShopManager. It also remembers the last highlight
 * object so only one list entry stays highlighted.
 */
using UnityEngine;

public class UITreasureDesc : MonoBehaviour
{
	[SerializeField]
	TextureFrameAnimation frameAnim;

	[SerializeField]
	UILabel fightPower;

	[SerializeField]
	UILabel treasureName;

	[SerializeField]
	UILabel treasureDesc;

	[SerializeField]
	UILabel curState;

	[SerializeField]
	GameObject btnBuyObj;

	[SerializeField]
	UILabel priceNum;

    GameObject LastChosen;

	TreasureItem m_data;
	ShopItem m_shopData;

	/// <summary>
	/// Hides the previous highlight when a different one is passed; the new object is remembered
	/// but not activated here.
	/// </summary>
	public void SetCurrent( GameObject obj )
	{
		if ( LastChosen == obj )
			return;

		if ( LastChosen != null )
		{
			SafeGameObject.SetActiveSafe( LastChosen, false );
		}

		LastChosen = obj;
	}

	/// <summary>
	/// Must run before RefreshUI or OnBuyClick, which both read m_data and m_shopData.
	/// </summary>
	public void UpdateUI( TreasureItem _data, ShopItem _shopData )
	{
		m_data = _data;
		m_shopData = _shopData;
		RefreshUI();
	}

	public void RefreshUI()
	{
		frameAnim.Play( m_data.GetFrameName(), 4, 0.1f, 1, 1 );
		fightPower.text = "" + m_data.CalculateProFight();
		treasureName.text = m_data.GetName();
		treasureDesc.text = m_data.GetDescribe();
		// Owned treasures show an active label instead of a price.
		bool hasData = TreasureManager.instance.HasData( m_data.myID );
		if ( hasData )
		{
			SafeGameObject.SetActiveSafe( btnBuyObj, false );
			SafeGameObject.SetActiveSafe( curState.gameObject, true );
			curState.text = TextDataManager.GetText( "UI_ISACTIVE" );
		}
		else
		{
			// An itemMax of -1 hides the buy button and shows the unlock condition instead.
			bool isFoever = (m_shopData.itemMax == -1);
			if ( isFoever )
			{
				SafeGameObject.SetActiveSafe( btnBuyObj, false );
				SafeGameObject.SetActiveSafe( curState.gameObject, true );
				curState.text = m_data.GetUnlockCondition();
			}
			else
			{
				SafeGameObject.SetActiveSafe( btnBuyObj, true );
				SafeGameObject.SetActiveSafe( curState.gameObject, false );
				priceNum.text = TextDataManager.GetPriceText( m_shopData.cocospay, (float)m_shopData.cost, "UI_TEXT_RMB_BUY" );
				// In overseas builds, a store price string from AndroidScript replaces the
				// formatted price when one is returned.
				if ( GlobalData.bOverseas )
				{
					string showPrice = AndroidScript.instance.GetProductShowPriceAndroid( m_shopData.cocospay );
					if ( showPrice != null )
					{
						priceNum.text = showPrice;
					}
				}
			}

		}
	}

	public void OnBuyClick()
	{
		CallShopMngPay();
	}

	void CallShopMngPay()
	{
		// Buys by the shop entry id, not the treasure id.
		ShopManager.instance.Buy( (int)m_shopData.id, CostType.None );
	}
}
