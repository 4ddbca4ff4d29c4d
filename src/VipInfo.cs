/*
 * Fills one VIP level's reward page from static data. For each of three slots it reads the type,
 * id and text columns, picks the atlas and frame sprites by type, and shows that item's star count
 * by shifting the star grid. It then collects privilege strings until a "0" or "-1" entry and
 * shows one line per string.
 */
using UnityEngine;

public class VipInfo : MonoBehaviour {
	public UISprite levelName;
	public VipItem[] items;
	public UILabel[] pros;
	public UIAtlas heroAtlas;
	public UIAtlas iconAtlas;
	public UIAtlas equipAtlas;
	private int curLevel;
	private System.Collections.Generic.Dictionary<Transform, Vector3> starGridBasePos = new System.Collections.Generic.Dictionary<Transform, Vector3>();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
	}

	void OnDisable()
	{
	}

	public void refresh(int level)
	{
		curLevel = level;
		levelName.spriteName = GlobalFunc.GetVipNumSpriteName(curLevel);
		levelName.MakePixelPerfect();
		int id1 = VipDataManager.staticData.getInt(curLevel,"reward1");
		int id2 = VipDataManager.staticData.getInt(curLevel,"reward2");
		int id3 = VipDataManager.staticData.getInt(curLevel,"reward3");

		// items needs at least three entries; columns are suffixed 1 to 3, as in type1, reward1
		// and num1.
		for(int i = 0;i < 3; ++i)
		{
			int itemType = VipDataManager.staticData.getInt(curLevel,"type"+(i+1));
			int itemId = VipDataManager.staticData.getInt(curLevel,"reward"+(i+1));
			int itemNumber = VipDataManager.staticData.getInt(curLevel,"num"+(i+1));
			string itemName = VipDataManager.staticData.getStr(curLevel,"reward"+(i+1)+"_txt1");
			string itemNumTxt = VipDataManager.staticData.getStr(curLevel,"reward"+(i+1)+"_txt2");
			string itemPriceTxt = VipDataManager.staticData.getStr(curLevel,"reward"+(i+1)+"_txt3");

			UISprite itembg = items[i].Icon.gameObject.transform.FindChild("IconBG").GetComponent<UISprite>();
			UISprite headbg = items[i].Icon.gameObject.transform.FindChild("Sprite").GetComponent<UISprite>();

			// Types 5 and 16 use the hero atlas with their own frames. Type 1 uses the equipment
			// atlas, and any other type uses the icon atlas, both with the common frame.
			if(itemType == 5 || itemType == 16)
			{
				items[i].Icon.atlas = heroAtlas;
				itembg.spriteName = "common_46";
				headbg.spriteName = "common_20_3";
			}
			else
			{
				if(itemType == 1)
				{
					items[i].Icon.atlas = equipAtlas;
				}
				else
				{
					items[i].Icon.atlas = iconAtlas;
				}
				itembg.spriteName = "common_07";
				headbg.spriteName = "common_10";
			}
			items[i].Icon.spriteName = GlobalFunc.GetIconByType(itemType, itemId);
			items[i].Name_1.text = itemNumTxt;
			
			SafeGameObject.SetActiveSafe(items[i].Price.gameObject,!GlobalData.bOverseas);
			items[i].Price.text = itemPriceTxt;
			int len = itemName.Length;
			UIGrid  starGrid = items[i].gameObject.transform.FindChild("Grid").GetComponent<UIGrid>();
			int starNum = getItemStars(itemType,itemId);
			UISprite[] spArr = starGrid.transform.GetComponentsInChildren<UISprite>(true);
			//关闭多余的星级标记
			if(spArr.Length > 0)
			{
				for(int j = 0; j < spArr.Length; ++j)
				{
					// Stars are enabled from the end of the child list: with 5 star sprites and 3
					// stars, children 2, 3 and 4 are active.
					SafeGameObject.SetActiveSafe(spArr[j].gameObject,j >= spArr.Length - starNum);
				}
				
					// Each grid's first-seen position is cached, so repeated refreshes offset from
					// the same base instead of piling up: 3 stars shift it 11 units left, and 0
					// stars shift it 5.5 right.
					if(!starGridBasePos.ContainsKey(starGrid.transform))
					{
						starGridBasePos[starGrid.transform] = starGrid.transform.localPosition;
					}
					float x = starGridBasePos[starGrid.transform].x;
					float y = starGridBasePos[starGrid.transform].y;
					starGrid.transform.localPosition = new Vector3(x-(starNum-1) * 5.5f,y,0);
			}
			
		}

		int id = 1;
		System.Collections.Generic.List<string> strArr = new System.Collections.Generic.List<string>();
		string str = VipDataManager.staticData.getStr(curLevel,"privilege"+id);
		// Reads privilege1, privilege2 and onward, in order, until a value is "0" or "-1".
		while(str != "0" && str != "-1")
		{
			strArr.Add(str);
			++id;
			str = VipDataManager.staticData.getStr(curLevel,"privilege"+id);
		}

		for(int i = 0; i < pros.Length; ++i)
		{
			// A label's parent is shown only if a non-empty, non-"0" string exists at its index;
			// labels beyond the list are hidden.
			if(i < strArr.Count && !string.IsNullOrEmpty(strArr[i]) && string.Compare("0",strArr[i]) != 0)
			{
				SafeGameObject.SetActiveSafe(pros[i].transform.parent.gameObject,true);
				pros[i].text = strArr[i];
			}
			else
			{
				SafeGameObject.SetActiveSafe(pros[i].transform.parent.gameObject,false);
			}
		}
	}

	/// <summary>
	/// Only type 1 and type 5 rows have stars, parsed from their "star" column; every other type
	/// gets 0.
	/// </summary>
	private int getItemStars(int type, int itemId)
	{
		switch(type)
		{
		case 1:
			return int.Parse(StaticEquipment.Instance().getStr(itemId,"star"));
		case 5:
			return int.Parse(StaticHero.Instance().getStr(itemId,"star"));
		case 16:
			return 0;
		default:
			return 0;
		}
	}



}
