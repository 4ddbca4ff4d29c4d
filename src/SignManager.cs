/*
 * Drives a daily sign-in panel built from NGUI widgets. initSignInfo reads the signed flag,
 * lastIndex and rewardList from SignInDataManager, paints each slot as claimed, current or
 * upcoming with an atlas, icon and name picked by reward type, and sets the claim button to match.
 * signIn sends the sign-in request over HTTP. drawSignInReward marks today's slot claimed, credits
 * the reward to money, heroes or bags, adds the VIP-level extras and lists them in a success
 * window. Enabling and disabling the panel hide and restore the right side of the currency bar,
 * and disabling can trigger a fetch of the activity list.
 */
using static GlobalDef.ItemDefine;
using UnityEngine;
using ElvoFen;
using System.Collections.Generic;

public class SignManager : MonoBehaviour
{
	/// <summary>
	/// Claim button; setDrawButtonCan and setDrawButtonCancel switch both the UIButton component
	/// and its collider, and expect children named Background and Label.
	/// </summary>
	public UIButton drawdButton;
	
	/// <summary>
	/// Icon atlases for reward slots: initSignInfo uses heroAtlas for hero rewards, equipAtlas for
	/// equipment and iconAtlas for every other type.
	/// </summary>
	public UIAtlas heroAtlas;
	
	public UIAtlas iconAtlas;
	
	public UIAtlas equipAtlas;
	
	/// <summary>
	/// Slot roots, indexed in step with SignInDataManager.rewardList: initSignInfo reads list[i]
	/// for i up to this array's length, so the list needs at least that many entries. Slot parts
	/// are found by child name (Day, ItemBg, RewardBG2, RewardBG with DrawedBg and ItemIcon, count,
	/// RewardName, Grid), and a missing child makes the lookup throw.
	/// </summary>
	public GameObject[] signInItems = new GameObject[7];
	
	/// <summary>
	/// Set in Start; initSignInfo adjusts the star grid only while this is false, that is, on calls
	/// made before Start has run.
	/// </summary>
	private bool opened;
	
	private Dictionary<int,GameObject> dic = new Dictionary<int, GameObject>();
	
	private static SignManager m_instance; //singleton
 
    public static SignManager Instance
    {
        get
        {
 
            // FindObjectOfType searches active objects, so Instance stays null and repeats the
            // search on later calls until an active SignManager exists; once found, it is cached.
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(SignManager)) as SignManager;
            }
            return m_instance;
        }
    }
	
	// Use this for initialization
	void Start ()
	{	
		opened = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnEnable()
	{
		// Hides the right part of the currency bar while the panel is open and clears
		// signinFirstShow in SignInDataManager.
		UICurrencyManager.ShowRightVisble(false);
		SignInDataManager.getInstance().signinFirstShow = false;
	}
	
	void OnDisable()
	{
		// Restores the currency bar only if its manager still exists when the panel is disabled.
		if(UICurrencyManager.instance!=null)
		{
			UICurrencyManager.ShowRightVisble(true);
		}
		
		ActivityDataManager channelData = ActivityDataManager.getInstance();
        // With showAfterSign set, closing the panel requests the activity list with the user's
        // token.
        if (channelData.showAfterSign)
        {
            HttpMsgHandler.sendGetActivityList(UserData.instance.token, false);
        }
	}
	
	/// <summary>
	/// Slots before lastIndex show as claimed (daily_2 with DrawedBg), the lastIndex slot as
	/// today's, and later slots as plain (NONE). Example: lastIndex 3 and signed 0 give claimed
	/// slots 0 to 2, slot 3 on daily_3 with RewardBG2 visible, and an enabled button; with signed
	/// 1, slot 3 turns plain and the button is disabled.
	/// </summary>
	public void initSignInfo()
	{
		int signed = SignInDataManager.getInstance().signed;
		int lastIndex = SignInDataManager.getInstance().lastIndex;
		
		Debug.Log ("ssssssign    in    last index is "+lastIndex);
		
		List<ElvoFen.Item> list = SignInDataManager.getInstance().rewardList;
		
		for (int i=0;i<signInItems.Length;i++) {
			UILabel day = signInItems[i].transform.FindChild("Day").GetComponent<UILabel>();
			// Day labels are one-based: slot 0 shows 1.
			day.text = ""+(i+1);
			UISprite itemBg = signInItems[i].transform.FindChild("ItemBg").GetComponent<UISprite>();
			
			UISprite itemBg2 = signInItems[i].transform.FindChild("RewardBG2").GetComponent<UISprite>();
			
			UISprite reward = signInItems[i].transform.FindChild("RewardBG").GetComponent<UISprite>();

			UISprite drawedBg =  reward.gameObject.transform.FindChild("DrawedBg").GetComponent<UISprite>();
			
			UILabel countLabel = signInItems[i].transform.FindChild("count").GetComponent<UILabel>();
			// The count label starts hidden and is filled as X plus the number (5 gives X5) for
			// material rewards only; cl keeps that result so the state branches below can show it
			// again without revealing counts of other types.
			SafeGameObject.SetActiveSafe(countLabel.gameObject, false);
			
			bool cl =  false;
			if(list[i].type == REWARD_TYPE_MATERIAL)
			{
				countLabel.text = "X" + list[i].number;
				SafeGameObject.SetActiveSafe(countLabel.gameObject, true);
				cl = true;
			}
			// Claimed slots hide the count even for materials.
			if (i<lastIndex) {
				itemBg.spriteName = "daily_2";
				SafeGameObject.SetActiveSafe(itemBg2.gameObject,false);
				SafeGameObject.SetActiveSafe(drawedBg.gameObject, true);
				
				SafeGameObject.SetActiveSafe(countLabel.gameObject, false);
			}else if(i== lastIndex)
			{
				// signed 1 means today's reward was taken; drawSignInReward sets it.
				if(signed == 1){
					itemBg.spriteName = "NONE";
					SafeGameObject.SetActiveSafe(itemBg2.gameObject, false);
					SafeGameObject.SetActiveSafe(drawedBg.gameObject, false);
					
					SafeGameObject.SetActiveSafe(countLabel.gameObject, true && cl);
				}else{
					itemBg.spriteName = "daily_3";
					SafeGameObject.SetActiveSafe(itemBg2.gameObject, true);
					SafeGameObject.SetActiveSafe(drawedBg.gameObject, false);
					
					SafeGameObject.SetActiveSafe(countLabel.gameObject, true && cl);
				}
			}else {
				itemBg.spriteName = "NONE";
				SafeGameObject.SetActiveSafe(itemBg2.gameObject, false);
				SafeGameObject.SetActiveSafe(drawedBg.gameObject, false);
				
				SafeGameObject.SetActiveSafe(countLabel.gameObject, true && cl);
			}
			// The claim button follows signed: 0 enables it, any other value disables it,
			// whichever slot the loop is on.
			if(signed ==0)
			{
				setDrawButtonCan();
			}else{
				setDrawButtonCancel();
			}
			
			string spriteName = getItemSpriteName(list[i].item, list[i].type);
			
			UISprite itemIcon = reward.gameObject.transform.FindChild("ItemIcon").GetComponent<UISprite>();
			
			if(list[i].type == REWARD_TYPE_HERO)
			{
				itemIcon.atlas = heroAtlas;
			}else if(list[i].type == REWARD_TYPE_EQUIP)
			{
				itemIcon.atlas = equipAtlas;
			}else{
				itemIcon.atlas = iconAtlas;
			}
			
			itemIcon.spriteName = spriteName;
			
			string itemLabelName = getItemLabelName(list[i].item, list[i].type, list[i].number);
			
			UILabel itemName = signInItems[i].transform.FindChild("RewardName").GetComponent<UILabel>();
			itemName.text = itemLabelName;
			
			// Keeps as many star sprites as the item has stars out of five and recentres the grid.
			// Example: 3 stars hide the first 2 sprites and move the grid 15 units left
			// ((3-1)*7.5); 0 stars hide 5 and move it 7.5 right. The Grid needs at least 5 -
			// starCnt UISprites under it, and its z is reset to 0.
			if (!opened)
			{
				UIGrid grid = signInItems[i].transform.FindChild("Grid").GetComponent<UIGrid>();
				int starCnt = getItemStars(list[i].type, list[i].item);
				UISprite[] childs = grid.gameObject.transform.GetComponentsInChildren<UISprite>();
				for(int j=0; j<5 - starCnt;j++){
					SafeGameObject.SetActiveSafe(childs[j].gameObject, false);
				}
				float oldX = grid.transform.localPosition.x;
				float oldY = grid.transform.localPosition.y;
				grid.transform.localPosition = new Vector3(oldX - (starCnt - 1) * 7.5f,oldY,0);
			}
		}
	}
	
	/// <summary>
	/// Asks the server to sign the user in with the stored token; rewards are applied separately by
	/// drawSignInReward.
	/// </summary>
	public void signIn()
	{
		HttpMsgHandler.sendSignIn(UserData.instance.token, true);
	}
	
	/// <summary>
	/// curIndex must be a valid index into signInItems. Local state and UI change first (signed set
	/// to 1, new-message flag 24 cleared, DrawedBg shown, count hidden, button disabled); then, if
	/// rewardInfo is not null, the reward and VIP extras are credited and the success window opens.
	/// </summary>
	public void drawSignInReward(int curIndex, Item rewardInfo)
	{
		Debug.Log("curIndex: " + curIndex);
		SignInDataManager.getInstance().signed = 1;// 你已经领取过本日礼物了
		MainMenuManager.instance.setNewMsg(24, false);
		
		UISprite reward = signInItems[curIndex].transform.FindChild("RewardBG").GetComponent<UISprite>();
		UISprite drawedBg =  reward.gameObject.transform.FindChild("DrawedBg").GetComponent<UISprite>();
		drawedBg.gameObject.SetActive(true);

		// count is a sibling of RewardBG under the slot root; if it is missing, the step is
		// skipped instead of throwing.
		Transform trans = reward.gameObject.transform.parent.FindChild("count");
		if(trans != null)
		{
			GameObject countck = trans.gameObject;
			SafeGameObject.SetActiveSafe(countck, false);
		}
		
		setDrawButtonCancel();

		List<SuccessItem> successItemList = new List<SuccessItem>();
			
		// With null rewardInfo the slot is still marked claimed, but no reward, VIP extra or
		// success window is given.
		if (rewardInfo != null)
		{
			string itemName = getItemLabelName(rewardInfo.item, rewardInfo.type);
			string ss = getItemSpriteName(rewardInfo.item, rewardInfo.type);
			
			// The summary entry's atlas comes from the raw type: 5 uses the hero atlas, 1 the
			// equipment atlas, others the default.
			if(rewardInfo.type==5)
			{
				successItemList.Add(new SuccessItem(ss, itemName, rewardInfo.number, SuccessItem.AtlasType.Hero));
			}
			else if(rewardInfo.type == 1)
			{
				 successItemList.Add(new SuccessItem(ss, itemName, rewardInfo.number, SuccessItem.AtlasType.Equipment));
			}
			else
			{
				successItemList.Add(new SuccessItem(ss, itemName, rewardInfo.number, SuccessItem.AtlasType.Default));
			}
			
			
			int itemType = rewardInfo.type;
			// Money rewards are reported to AndroidScript as strings and then credited; item 2 is
			// recorded as a gem gain, any other item as gold.
			if (itemType == REWARD_TYPE_MONEY)
			{
				AndroidScript.instance.onReward(rewardInfo.number.ToString(), GlobalDef.RewordType.SIGN_REWORD, rewardInfo.item.ToString());
				
				Debug.Log("onReward: 签到奖励!!!!");
				UDStatistics.DataKey fromWhere = UDStatistics.DataKey.GoldByOther;
				if(rewardInfo.item == 2)
				{
					fromWhere = UDStatistics.DataKey.GemByOther;
				}
				UserData.instance.addMoney(rewardInfo.item, rewardInfo.number, fromWhere);	
				
			}
			else if(itemType == REWARD_TYPE_HERO)
			{
				// Hero rewards are drawn into the roster and saved right away.
				MonoInstancePool.getInstance<HeroManager>().DrawOneGeneral(rewardInfo.item);
				MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
			}
			else
			{
				int itemId = rewardInfo.item;
				// Other rewards become a BaseItem whose haveNum is the reward count; equipment
				// goes to the equipment bag, the rest to the bag for their type, and saveByType
				// then stores that bag.
				BaseItem item = GlobalFunc.createItemByType(itemType, itemId);
				item.haveNum = rewardInfo.number;
				if (itemType == REWARD_TYPE_EQUIP)
				{
					EquipmentBag bag = BagManager.instance.getEquipmentBag();
					bag.AddItem( item as EquipmentItem);
				}
				else
				{
					BagStruct bag = MonoInstancePool.getInstance<BagManager>().getBagByType(itemType);
					bag.addItem(item, UDStatistics.DataKey.ItemByOther);
				}
				BagManager.instance.saveByType(itemType);
			}
			
			// VIP extras stack because every tier tests >=: level 3 gets 2000 plus 4000 gold, 100
			// diamonds and two of material 510003, and level 5 adds two each of 510004 and 510005.
			// Level 0 or below gets none. Every tier appends its entries to the success list in
			// tier order.
			int vipLevel = (int)MonoInstancePool.getInstance<UserData>().vipLevel;
			
            if (vipLevel >= 1)
            {
                AndroidScript.instance.onReward("2000",
                    GlobalDef.RewordType.SIGN_REWORD, "1");

                UserData.instance.addMoney(ITEM_TYPE_MONEY, 2000, UDStatistics.DataKey.GoldByOther);
                Debug.Log("onReward: 签到奖励!!!!");
                successItemList.Add(new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"),2000,SuccessItem.AtlasType.Default));
            }

            if (vipLevel >= 2)
            {
                AndroidScript.instance.onReward("4000",
                    GlobalDef.RewordType.SIGN_REWORD, "1");

                UserData.instance.addMoney(ITEM_TYPE_MONEY, 4000, UDStatistics.DataKey.GoldByOther);
                Debug.Log("onReward: 签到奖励!!!!");
                successItemList.Add(new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), 4000, SuccessItem.AtlasType.Default));
            }

            if (vipLevel >= 3)
            {
                AndroidScript.instance.onReward("100",
                    GlobalDef.RewordType.SIGN_REWORD, "2");

                UserData.instance.addMoney(GlobalDef.MoneyType.MONEY_DIAMOND, 100, UDStatistics.DataKey.GemByOther);
                Debug.Log("onReward: 签到奖励!!!!");
                successItemList.Add(new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), 100, SuccessItem.AtlasType.Default));

                // Tier 3 also puts a material straight into its bag and saves it, reusing itemName
                // for the success entry.
                int itemId = 510003;
                int itemtype = REWARD_TYPE_MATERIAL;
                BaseItem item = GlobalFunc.createItemByType(itemtype, itemId);
                item.haveNum = 2;
                BagStruct bag = MonoInstancePool.getInstance<BagManager>().getBagByType(itemtype);
                bag.addItem(item, UDStatistics.DataKey.ItemByOther);
                BagManager.instance.saveByType(itemtype);
                itemName = TextDataManager.GetText("UI_TEXT_MATERIAL_L3");
                successItemList.Add(new SuccessItem("duanzaoshi_02", itemName, 2));
            }

            if (vipLevel >= 4)
            {
                int itemId = 510004;
                int itemtype = REWARD_TYPE_MATERIAL;
                BaseItem item = GlobalFunc.createItemByType(itemtype, itemId);
                item.haveNum = 2;
                BagStruct bag = MonoInstancePool.getInstance<BagManager>().getBagByType(itemtype);
                bag.addItem(item, UDStatistics.DataKey.ItemByOther);
                BagManager.instance.saveByType(itemtype);

                itemName = TextDataManager.GetText("UI_TEXT_MATERIAL_L4");
                successItemList.Add(new SuccessItem("duanzaoshi_04", itemName, 2));
            }
            if (vipLevel >= 5)
            {
                int itemId = 510005;
                int itemtype = REWARD_TYPE_MATERIAL;
                BaseItem item = GlobalFunc.createItemByType(itemtype, itemId);
                item.haveNum = 2;
                BagStruct bag = MonoInstancePool.getInstance<BagManager>().getBagByType(itemtype);
                bag.addItem(item, UDStatistics.DataKey.ItemByOther);
                BagManager.instance.saveByType(itemtype);

                itemName = TextDataManager.GetText("UI_TEXT_MATERIAL_L5");

                successItemList.Add(new SuccessItem("duanzaoshi_04", itemName, 2));
            }
			
			// Shows the gathered entries over this panel: base reward first, then VIP extras by
			// tier.
			UIShowSuccessWindow.instance.Show(gameObject, successItemList.ToArray());
		}
	}
	
	/// <summary>
	/// Turning off the collider as well as the component keeps the button from receiving clicks;
	/// the sprite and label switch to the taken state.
	/// </summary>
	public void setDrawButtonCancel()
	{
		drawdButton.enabled = false;
		drawdButton.collider.enabled = false;
		UISprite sprite = drawdButton.gameObject.transform.FindChild("Background").GetComponent<UISprite>();
		sprite.spriteName = "common_13_5";
		UILabel label = drawdButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		label.text = TextDataManager.GetText("UI_TEXT_HAS_TAKEN");
	}
	
	/// <summary>
	/// Reverses setDrawButtonCancel: component and collider back on, with the sign sprite and text.
	/// </summary>
	public void setDrawButtonCan()
	{
		drawdButton.enabled = true;
		drawdButton.collider.enabled = true;
		UISprite sprite = drawdButton.gameObject.transform.FindChild("Background").GetComponent<UISprite>();
		sprite.spriteName = "common_13_2";
		UILabel label = drawdButton.gameObject.transform.FindChild("Label").GetComponent<UILabel>();
		label.text = TextDataManager.GetText("UI_TEXT_SIGN_TXT");
	}
	
	/// <summary>
	/// Money yields amount*name; for example, 500 of item 1 gives 500* followed by the gold text,
	/// and any item other than 1 counts as diamond. Types without a name source leave the name
	/// empty.
	/// </summary>
	private string getItemLabelName(int item, int type, int number)
	{
		string itemName = string.Empty;
		switch(type)
		{
			case REWARD_TYPE_EQUIP:
				itemName = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), item, "name");
				break;
				
			case REWARD_TYPE_HEIXIN:
				break;
				
			case REWARD_TYPE_PIECE:
				break;
			
			case REWARD_TYPE_MONEY:
				string name = string.Empty;
				if(item == 1)
				{
					name = TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
				}
				else
				{
					name = TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
				}
				itemName = number + "*" + name;
				break;
			
			case REWARD_TYPE_HERO:
				itemName = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), item, "name");
				break;
			
			case REWARD_TYPE_HERODEBRIS:
				break;
				
			case REWARD_TYPE_MATERIAL:
				itemName = EquipMatItem.GetName(item);
				break;
				
			case REWARD_TYPE_SKILLMATERIAL:
				break;
				
			case REWARD_TYPE_POTION:
				itemName = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), item, "name");
				break;
				
			case REWARD_TYPE_RUNE:
				break;
				
			case REWARD_TYPE_ITEMCHIP:
				break;
				
			default:
				break;
		}
		return itemName;
	}
	
	/// <summary>
	/// Reads the icon column of the static table that matches the reward type; money picks one of
	/// two fixed sprites, one for item 1 and one for anything else.
	/// </summary>
	private string getItemSpriteName(int item, int type)
	{
		string spriteName = string.Empty;
		switch(type)
		{
			case REWARD_TYPE_EQUIP:
				spriteName = StaticEquipment.Instance().getStr(item, "icon");
				break;
				
			case REWARD_TYPE_HEIXIN:
				break;
			case REWARD_TYPE_PIECE:
				break;
			
			case REWARD_TYPE_MONEY:
				if(item == 1)
				{
					 spriteName = "ui_mon_yinliang1";
				}
				else
				{
					spriteName = "ui_mon_yuanbao1";
				}
				break;
			case REWARD_TYPE_HERO:
				spriteName = StaticHero.Instance().getStr(item, "icon");
				break;
			
			case REWARD_TYPE_HERODEBRIS:
				break;
			case REWARD_TYPE_MATERIAL:
				spriteName = StaticMaterial.Instance().getStr(item, "icon");
				break;
				
			case REWARD_TYPE_SKILLMATERIAL:
				break;
				
			case REWARD_TYPE_POTION:
				spriteName = StaticPotion.Instance().getStr(item, "icon");
				break;
				
			case REWARD_TYPE_RUNE:
				break;
				
			case REWARD_TYPE_ITEMCHIP:
				break;
				
			default:
				break;
		}
		
		return spriteName;
	}
	
	/// <summary>
	/// Reads the star column for equipment and heroes and gives 0 for other types; int.Parse throws
	/// if that column does not hold an integer.
	/// </summary>
	private int getItemStars(int type, int itemId)
	{
		switch(type)
		{
			case REWARD_TYPE_EQUIP:
				return int.Parse(StaticEquipment.Instance().getStr(itemId, "star"));
				
			case REWARD_TYPE_HEIXIN:
				return 0;
			
			case REWARD_TYPE_PIECE:
				return 0;
			
			case REWARD_TYPE_MONEY:
				return 0;
			
			case REWARD_TYPE_HERO:
				return int.Parse(StaticHero.Instance().getStr(itemId, "star"));
			
			case REWARD_TYPE_HERODEBRIS:
				return 0;
			
			case REWARD_TYPE_MATERIAL:
				return 0;
			
			case REWARD_TYPE_SKILLMATERIAL:
				return 0;
			
			case REWARD_TYPE_POTION:
				return 0;
			
			case REWARD_TYPE_RUNE:
				return 0;
			
			case REWARD_TYPE_ITEMCHIP:
				return 0;
			default:
				return 0;
		}
	}

    /// <summary>
    /// Same lookup without the amount, used by drawSignInReward, so money yields just the gold or
    /// diamond text.
    /// </summary>
    private string getItemLabelName(int item, int type)
    {
        string itemName = string.Empty;
        switch (type)
        {
            case REWARD_TYPE_EQUIP:
                itemName = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), item, "name");
                break;

            case REWARD_TYPE_HEIXIN:
                break;

            case REWARD_TYPE_PIECE:
                break;

            case REWARD_TYPE_MONEY:
                if (item == 1)
                {
                    itemName = TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD");
                }
                else
                {
                    itemName = TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND");
                }
                break;

            case REWARD_TYPE_HERO:
                itemName = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), item, "name");
                break;

            case REWARD_TYPE_HERODEBRIS:
                break;

            case REWARD_TYPE_MATERIAL:
                itemName = EquipMatItem.GetName(item);
                break;

            case REWARD_TYPE_SKILLMATERIAL:
                break;

            case REWARD_TYPE_POTION:
                itemName = TextDataManager.GetStrFromStaticData(StaticPotion.Instance(), item, "name");
                break;

            case REWARD_TYPE_RUNE:
                break;

            case REWARD_TYPE_ITEMCHIP:
                break;

            default:
                break;
        }
        return itemName;
    }
}
