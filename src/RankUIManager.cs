/*
 * Runs the leaderboard screen. A tab click or an enable calls getRankList, which highlights the
 * tab, retitles the board, hides the player's own row and sends a rank request through
 * HttpMsgHandler when a token exists. loadRank fills three fixed top rows plus pooled rows for
 * fourth place and below from RankDataManager.instance.rankDataList. loadOwnRank fills the
 * player's own row and records its type. changeName opens the touch keyboard, and Update handles
 * the entered name once the keyboard is done: filter, block list check, truncation, save and a new
 * request for curType.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class RankUIManager : MonoBehaviour {

	public UIScrollView scrollView;
	/// <summary>
	/// Parent UITable for the pooled rows from fourth place onward.
	/// </summary>
	public UITable offest;
	/// <summary>
	/// Fixed rows for places one to three; loadRank shows, hides and fills them directly instead of
	/// pooling them.
	/// </summary>
	public GameObject firstRankItemPrefab;
	public GameObject secondRankItemPrefab;
	public GameObject thirdRankItemPrefab;
	public GameObject rankCommonItem;

	//我的排名信息

	public GameObject ownRank;
    //排行榜选项
    [SerializeField]
    private List<ClickRankTitleItem> btnList = new List<ClickRankTitleItem>();

	public UIGrid buttonParent;

    //当前选中的排行榜选项
    private ClickRankTitleItem curSelectBtn;
    
    //当前的排行种类
	public UILabel rankType;

	public UIAtlas commonAtlas;
	public UIAtlas iconAtlas;
	public UIAtlas equipAtlas;
	public UIAtlas gameUIAtlas;

	public UIFont fightPowerFont;
	public UIFont commonFont;
	
	/// <summary>
	/// Pooled rows keyed by rank index; only indexes 3 and up are added, since the top three use
	/// the fixed rows.
	/// </summary>
	private Dictionary<int,GameObject> dic = new Dictionary<int, GameObject>();

	/// <summary>
	/// Both are set by loadOwnRank; curType is the type resent after a rename and stays -1 until
	/// loadOwnRank has run.
	/// </summary>
	private int ownIndex = -1;
	private int curType = -1;
	
	private TouchScreenKeyboard keyboard;
	
	private static RankUIManager m_instance;  
    // 标识类UIManager中的instance变量  
    public static RankUIManager Instance  
    {  
        // Found on first access with FindObjectOfType and cached; it returns null while no
        // RankUIManager exists in the scene.
        get  
        {  
            if (m_instance == null)  
            {  
                m_instance = FindObjectOfType(typeof(RankUIManager)) as RankUIManager;  
            }  
            return m_instance;  
        }  
    }  
    
	public TextAsset blockText;
	public UILabel server;
	
	// Use this for initialization
	void Start () {
        // Needs at least one entry in btnList; the first one starts highlighted with the type 0
        // title.
        curSelectBtn = btnList[0];
        curSelectBtn.SetSelected(true);
        SetRankType(GlobalData.bOverseas ? "UI_EN_RANKING" : "UI_TEXT_RANK_FIGHT");
	}

    private void SetRankType(string strKey)
    {
        string strValue = TextDataManager.GetText(strKey,null,TextDataManager.LANGUAGE.DEFAULT);
        // Newlines become spaces and double spaces are collapsed until none remain: "A\n  B" turns
        // into "A   B" and then into "A B".
        strValue = strValue.Replace("\n", " ");
        while (strValue.IndexOf("  ") >= 0)
        {
            strValue = strValue.Replace("  ", " ");
        }
        rankType.text = strValue;
    }
	// Update is called once per frame
	void Update () {
		// isDone is set only by changeName, which also opens keyboard, so keyboard is assigned
		// whenever it is read here; the block runs once per opened keyboard because isDone is
		// cleared at its end.
		if(isDone && keyboard.done){
			// Each character outside the CJK range U+4E00 to U+9FA5, ASCII letters, digits and
			// whitespace is removed; the lazy ".*?" matches nothing, so only the single offending
			// character goes. Example: "ab_c!" becomes "abc".
			Regex ex = new Regex(@"([^\u4e00-\u9fa5a-zA-Z0-9\s].*?)"); 
			keyboard.text = ex.Replace(keyboard.text, "");
			
			if(string.Empty.CompareTo (keyboard.text) == 0)
			{
				UITipManager.instance.ShowNormal("Tip_NameNotNull",null,null);
			}
			else
			{
				string blockedString = blockText.text;
				// One blocked word per line. A trailing "\r" is stripped so CRLF text still
				// matches, and blank lines are skipped so they never match. A name fails when it
				// contains any blocked word as a substring.
				string[] blockKeyWord = blockedString.Split ('\n');
				
				bool isable = false;
				
				for(int i=0; i < blockKeyWord.Length; ++i)
				{
					blockKeyWord[i] = blockKeyWord[i].Replace ("\r", "");
					if (blockKeyWord[i] != string.Empty && keyboard.text.Contains(blockKeyWord[i]))
					{
						isable = true;
						break;
					}
				}
				if (isable)
				{
					UITipManager.instance.ShowNormal("Tip_NameWithIllegal",null,null);
				}
				else
				{
					UILabel name = ownRank.transform.FindChild("Name").GetComponent<UILabel>();
					// The label and the stored userName both get the truncated name; only the
					// label also goes through GlobalFunc.checkName.
					string result_text = Text_Length(keyboard.text);

					name.text = GlobalFunc.checkName(result_text);
					
					UserData.instance.userName = (Text_Length(keyboard.text));
					LocalData.instance().saveDataByType(GlobalDef.UserPro.PRO_USERNAME);
					
					string token = UserData.instance.token;
					// Without a token no new rank list is requested.
					if (token != string.Empty)
					{
						HttpMsgHandler.sendRankList(UserData.instance.token,curType, false);
					}
					//用现在的名字更新名次列表
				}
			}	
			isDone = false;
		}
	}
    
    void OnEnable()
    {
        // canShow becomes true only after loadRank has run, so the first enable sends no request
        // here; later enables reload tab 0.
        if (canShow)
        {
            RankUIManager.Instance.getRankList(0);
        }
        UICurrencyManager.Hide();
        MainMenuManager.instance.MoveOutofCamera();
        UIManager.HideMainCamera();
    }

    void OnDisable()
    {
        if (!GlobalData.bAppQuit)
        {
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
            UICurrencyManager.Show ();
        }
    }

    //按下按钮选择排行榜项目时调用
    public void getRankList(int type)
    {
        //当前选项高亮
        for (int i = 0; i < btnList.Count; ++i)
        {
            ClickRankTitleItem item = btnList[i];
            // Every button is updated, so only the ones whose type matches stay highlighted; an
            // unmatched type leaves none highlighted and the title unchanged.
            item.SetSelected(type == item.type);
            if (type == item.type)
            {
                curSelectBtn = item;

                // Overseas builds use one shared title for all four types; a type outside 0 to 3
                // leaves the title as it was.
                switch (type)
                {
                    case 0:
						SetRankType(GlobalData.bOverseas ? "UI_EN_RANKING" : "UI_TEXT_RANK_FIGHT");
                        break;
                    case 1:
						SetRankType(GlobalData.bOverseas ? "UI_EN_RANKING" : "UI_TEXT_RANK_DUNGEON");
                        break;
                    case 2:
						SetRankType(GlobalData.bOverseas ? "UI_EN_RANKING" : "UI_TEXT_RANK_ENDLESS");
                        break;
                    case 3:
						SetRankType(GlobalData.bOverseas ? "UI_EN_RANKING" : "UI_TEXT_RANK_WEAPON");
                        break;
                }
            }
        }
        // The own row stays hidden until loadOwnRank shows it again.
        SafeGameObject.SetActiveSafe(ownRank.gameObject, false);
        string token = UserData.instance.token;
        if(token != string.Empty)
        {
            HttpMsgHandler.sendRankList(UserData.instance.token,type, false);
        }
   }

    //设置各排行列表的值
    private void setUIValue(GameObject go,int type,Rank rank)
	{
		// The row must have the children IconBackground/Icon, Name, ValueTypeIcon, ValueTypeName,
		// FightValue and Value; only frame is optional.
		Transform back = go.transform.FindChild("IconBackground");
		UISprite icon = back.FindChild("Icon").GetComponent<UISprite>();
		//设置头像
		icon.spriteName = HeadSetting.GetSpriteName (rank.head);

		Transform frameTrans = back.FindChild ("frame");
	    if(frameTrans != null)
	    {
		    UISprite frame = frameTrans.GetComponent<UISprite>();
		    //设置头像框
		    frame.spriteName = HeadSetting.GetSpriteName (rank.frame);
	    }
		UILabel name = go.transform.FindChild("Name").GetComponent<UILabel>();
		Debug.Log ("username: " + rank.username);
		// A player with an empty username is shown as the localized default prefix followed by the
		// uid.
		if (rank.username == string.Empty)
		{
			name.text = TextDataManager.GetText ("UI_TEXT_DEFAULT_PLAYER_NAME_PREFIX",null,TextDataManager.LANGUAGE.DEFAULT) + rank.uid;
		}
		else
		{
			name.text = GlobalFunc.checkName (rank.username);
		}
        UISprite type_icon = go.transform.FindChild("ValueTypeIcon").GetComponent<UISprite>();
        UILabel type_name = go.transform.FindChild("ValueTypeName").GetComponent<UILabel>();
		// Type 0 shows fight in FightValue with fightPowerFont. Type 1, type 2 and any other type
		// show star, stage or weaponFight in Value, and type 2 swaps the icon for a text label.
		if (type == 0)
		{
			SafeGameObject.SetActiveSafe(type_icon.gameObject, true);
			SafeGameObject.SetActiveSafe(type_name.gameObject, false);

			type_icon.atlas = commonAtlas;
			type_icon.spriteName = "common_48";
			type_icon.width = 82;
			type_icon.height = 48;
			type_icon.transform.localScale = new Vector3(1f,1f,1f);

			UILabel fight = go.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = go.transform.FindChild("Value").GetComponent<UILabel>();

			SafeGameObject.SetActiveSafe(fight.gameObject, true);
			SafeGameObject.SetActiveSafe(value.gameObject, false);

            fight.bitmapFont = fightPowerFont;
			fight.text = rank.fight.ToString();
            fight.fontSize = 32;
		}
        else if (type == 1)
		{
			SafeGameObject.SetActiveSafe(type_icon.gameObject, true);
			SafeGameObject.SetActiveSafe(type_name.gameObject, false);

            type_icon.atlas = gameUIAtlas;
            type_icon.spriteName = "fight_pve_26";
            type_icon.width = 108;
            type_icon.height = 105;
            // At 0.6 scale the 108 by 105 sprite draws at about 65 by 63.
            type_icon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

			UILabel fight = go.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = go.transform.FindChild("Value").GetComponent<UILabel>();
			SafeGameObject.SetActiveSafe(fight.gameObject, false);
			SafeGameObject.SetActiveSafe(value.gameObject, true);
			
			value.text = rank.star.ToString();
            value.bitmapFont = commonFont;
            value.fontSize = 31;
		}
        else if (type == 2)
		{
			SafeGameObject.SetActiveSafe(type_icon.gameObject, false);
			SafeGameObject.SetActiveSafe(type_name.gameObject, true);

            type_name.text = TextDataManager.GetText("RANK_ENDLESS", null, TextDataManager.LANGUAGE.DEFAULT);
            type_name.fontSize = 31;
			
			UILabel fight = go.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = go.transform.FindChild("Value").GetComponent<UILabel>();
			SafeGameObject.SetActiveSafe(fight.gameObject, false);
			SafeGameObject.SetActiveSafe(value.gameObject, true);
			
			value.text = rank.stage.ToString();
            value.bitmapFont = commonFont;
            value.fontSize = 31;
		}
        else
        {
			SafeGameObject.SetActiveSafe(type_icon.gameObject, true);
			SafeGameObject.SetActiveSafe(type_name.gameObject, false);

			type_icon.atlas = equipAtlas;
            type_icon.spriteName = "equip_weapon_14";
			type_icon.width = 46;
			type_icon.height = 46;
			type_icon.transform.localScale = new Vector3(1f,1f,1f);

			UILabel fight = go.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = go.transform.FindChild("Value").GetComponent<UILabel>();
			SafeGameObject.SetActiveSafe(fight.gameObject, false);
			SafeGameObject.SetActiveSafe(value.gameObject, true);
			
			value.text = rank.weaponFight.ToString();
            value.bitmapFont = commonFont;
            value.fontSize = 31;
        }
	}
	
	public void loadRank(int type)
	{//加载排行榜信息

		server.text = UserData.instance.server;

		// This local dic hides the pooled-row field. It is read by index from 0 to Count-1, so
		// rankDataList must be keyed from 0 with no gaps.
		Dictionary<int, Rank> dic = RankDataManager.instance.rankDataList;
		foreach (KeyValuePair<int, GameObject> row in this.dic)
		{
			// Pooled rows past the new count are hidden rather than destroyed, so a longer list
			// can reuse them.
			SafeGameObject.SetActiveSafe(row.Value, row.Key < dic.Count);
		}
		if (dic.Count == 0)
		{
			SafeGameObject.SetActiveSafe(firstRankItemPrefab, false);
			SafeGameObject.SetActiveSafe(secondRankItemPrefab, false);
			SafeGameObject.SetActiveSafe(thirdRankItemPrefab, false);
		}
		// Count decides which fixed rows show. With 5 entries, rows one to three are filled, then
		// indexes 3 and 4 take pooled rows labelled "4" and "5".
		for (int i = 0; i < dic.Count ; ++ i)
		{
			if (dic.Count == 1)
			{
				SafeGameObject.SetActiveSafe(firstRankItemPrefab, true);
				SafeGameObject.SetActiveSafe(secondRankItemPrefab, false);
				SafeGameObject.SetActiveSafe(thirdRankItemPrefab, false);
				setUIValue(firstRankItemPrefab, type, dic[i]);
			}
			else if (dic.Count == 2)
			{
				SafeGameObject.SetActiveSafe(firstRankItemPrefab, true);
				SafeGameObject.SetActiveSafe(secondRankItemPrefab, true);
				SafeGameObject.SetActiveSafe(thirdRankItemPrefab, false);
				if (i == 0)
				{
					setUIValue(firstRankItemPrefab, type, dic[i]);
				}
				else
				{
					setUIValue(secondRankItemPrefab, type, dic[i]);
				}
			}
			else if (dic.Count >= 3)
			{
				SafeGameObject.SetActiveSafe(firstRankItemPrefab, true);
				SafeGameObject.SetActiveSafe(secondRankItemPrefab, true);
				SafeGameObject.SetActiveSafe(thirdRankItemPrefab, true);
				if (i == 0)
				{
					setUIValue(firstRankItemPrefab, type, dic[i]);
				}
				else if (i == 1)
				{
					setUIValue(secondRankItemPrefab, type, dic[i]);
				}
				else if (i == 2)
				{
					setUIValue(thirdRankItemPrefab, type, dic[i]);
				}
				else
				{
					GameObject rankItem;
					// A row is created under offest only the first time its index is reached, and
					// reused afterwards.
					if (!this.dic.ContainsKey(i))
					{
						rankItem = KMTools.AddGameObj(offest.gameObject, rankCommonItem, true);
						SafeGameObject.SetActiveSafe(rankItem, true);
						this.dic.Add(i,rankItem);
					}
					else
					{
						rankItem = this.dic[i];
					}
					setUIValue(rankItem, type, dic[i]);
					UILabel number = rankItem.transform.FindChild("Number").GetComponent<UILabel>();
					number.text = ""+(i+1);
				}

			}
		}
        // Reset now, and again 0.1 s later through InvokeReSet.
        scrollView.ResetPosition();

        Invoke("InvokeReSet", 0.1f);
        // Turns on the reload in OnEnable for later openings.
        canShow = true;
	}

    private void InvokeReSet()
    {
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Mirrors the type branches of setUIValue on ownRank, adds the place badge, and records number
    /// and type for the rename path.
    /// </summary>
    public void loadOwnRank(int type, int number, ElvoFen.Rank rank)
	{//加载我的排名信息

		SafeGameObject.SetActiveSafe(ownRank.gameObject, true);
		
		UISprite icon = ownRank.transform.FindChild("ValueTypeIcon").GetComponent<UISprite>();
		UILabel name = ownRank.transform.FindChild("ValueTypeName").GetComponent<UILabel>();

		if (type == 0)
		{
			SafeGameObject.SetActiveSafe(icon.gameObject, true);
			SafeGameObject.SetActiveSafe(name.gameObject, false);

            icon.atlas = commonAtlas;
			icon.spriteName = "common_48";
			icon.width = 82;
			icon.height = 48;
			icon.transform.localScale = new Vector3(1f,1f,1f);
			
			UILabel fight = ownRank.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = ownRank.transform.FindChild("Value").GetComponent<UILabel>();

			SafeGameObject.SetActiveSafe(fight.gameObject, true);
			SafeGameObject.SetActiveSafe(value.gameObject, false);
			
			fight.text = rank.fight.ToString();
            fight.bitmapFont = fightPowerFont;
            fight.fontSize = 32;
		}
		else if (type == 1)
		{
			SafeGameObject.SetActiveSafe(icon.gameObject, true);
			SafeGameObject.SetActiveSafe(name.gameObject, false);

            icon.atlas = gameUIAtlas;
            icon.spriteName = "fight_pve_26";
            icon.width = 108;
            icon.height = 105;
            icon.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            
			UILabel fight = ownRank.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = ownRank.transform.FindChild("Value").GetComponent<UILabel>();

			SafeGameObject.SetActiveSafe(fight.gameObject, false);
			SafeGameObject.SetActiveSafe(value.gameObject, true);

			value.text = rank.star.ToString();
            value.bitmapFont = commonFont;
            value.fontSize = 31;
		}
		else if (type == 2)
		{
			SafeGameObject.SetActiveSafe(icon.gameObject, false);
			SafeGameObject.SetActiveSafe(name.gameObject, true);

            name.text = TextDataManager.GetText("RANK_ENDLESS", null, TextDataManager.LANGUAGE.DEFAULT);
            name.fontSize = 31;
            // Only this branch sets the colour; the other types hide this label.
            name.color = new Color32(119, 175, 191, 0xff);
			
			UILabel fight = ownRank.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = ownRank.transform.FindChild("Value").GetComponent<UILabel>();
			SafeGameObject.SetActiveSafe(fight.gameObject, false);
			SafeGameObject.SetActiveSafe(value.gameObject, true);
			
			value.text = rank.stage.ToString();
            value.bitmapFont = commonFont;
            value.fontSize = 31;
		}
        else
        {
			SafeGameObject.SetActiveSafe(icon.gameObject, true);
			SafeGameObject.SetActiveSafe(name.gameObject, false);

			icon.spriteName = "equip_weapon_14";
			icon.atlas = equipAtlas;
			icon.width = 46;
			icon.height = 46;
			icon.transform.localScale = new Vector3(1f,1f,1f);
			
			UILabel fight = ownRank.transform.FindChild("FightValue").GetComponent<UILabel>();
			UILabel value = ownRank.transform.FindChild("Value").GetComponent<UILabel>();
			SafeGameObject.SetActiveSafe(fight.gameObject, false);
			SafeGameObject.SetActiveSafe(value.gameObject, true);
			
			value.text = rank.weaponFight.ToString();
            value.bitmapFont = commonFont;
            value.fontSize = 31;
        }

        UISprite bg = ownRank.transform.FindChild("NumBackground").GetComponent<UISprite>();
        UILabel num = ownRank.transform.FindChild("Number").GetComponent<UILabel>();
        // Places 1 to 3 show a badge sprite in place of the number. Places 4 and up, and also 0 or
        // negative values, show the number text.
        if (number == 1)
        {
            bg.spriteName = "rank_07";
            SafeGameObject.SetActiveSafe(bg.gameObject, true);
            SafeGameObject.SetActiveSafe(num.gameObject, false);
        }
        else if (number == 2)
        {
            bg.spriteName = "rank_08";
            SafeGameObject.SetActiveSafe(bg.gameObject, true);
            SafeGameObject.SetActiveSafe(num.gameObject, false);
        }
        else if (number == 3)
        {
            bg.spriteName = "rank_09";
            SafeGameObject.SetActiveSafe(bg.gameObject, true);
            SafeGameObject.SetActiveSafe(num.gameObject, false);
        }
        else
        {
            SafeGameObject.SetActiveSafe(bg.gameObject, false);
            num.text = "" + number;
            SafeGameObject.SetActiveSafe(num.gameObject, true);
        }
		
		UILabel name_label = ownRank.transform.FindChild("Name").GetComponent<UILabel>();
		if (rank.username == string.Empty)
		{
			name_label.text = TextDataManager.GetText ("UI_TEXT_DEFAULT_PLAYER_NAME_PREFIX",null,TextDataManager.LANGUAGE.DEFAULT) + rank.uid;
		}
		else
		{
			name_label.text = GlobalFunc.checkName (rank.username);
		}

		ownIndex = number;
		curType = type;
	}
	
	private void clearRank()
	{
		for (int i = 0; i < dic.Count;++i)
		{
			Destroy(dic[i]);
		}
		dic.Clear();
	}
	
	public void changeName()
	{
        // Opens with empty starting text; Update picks up the result through isDone.
        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false, false, false, true);
        isDone = true;
	}
	
	/// <summary>
	/// Truncates to a budget of 10 units, counting 2 for any character that encodes to more than
	/// one byte under Encoding.Default and 1 otherwise. The character that pushes the total past 10
	/// is dropped along with everything after it. Example: "abcdefghijk" reaches 11 at index 10 and
	/// returns the first 10 characters; six two-unit characters reach 12 at index 5 and return
	/// five.
	/// </summary>
	private string Text_Length(string Text) 
	{
		string result = string.Empty;
		int intLeng = 0;
		bool flag = false;
		int _i = -1;
		
		for (int i = 0; i < Text.Length; i++) 
		{ 
			byte[] bLeng = System.Text.Encoding.Default.GetBytes(Text.Substring(i, 1));
			if (bLeng.Length > 1) //汉字​是​2​个​字​节
			{	
				intLeng = intLeng + 2;
			} else
			{
				intLeng = intLeng + 1;
			}
	        _i = i;
			if (intLeng > 10) 
			{
				flag = true;
		        break;
		    }
		}
		if (flag) 
		{
		    result = Text.Substring(0, _i);
		} 
		else
		{
		    result = Text;
		} 
	    return result;
	}
    private bool isDone;
    private bool canShow;
}
