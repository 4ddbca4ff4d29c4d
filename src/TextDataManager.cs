/*
 * Holds the current language and payment region and serves localized strings. Text tables are
 * built lazily per language from StaticText rows and cached in m_textDict. GetText resolves the
 * current language, defaulting to English on first use, before it looks up a key. Loading tips,
 * static-data columns and per-language assets are chosen from the same Language value, while
 * GetPriceText picks its language from PayCountry instead.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TextDataManager
{
	// information about the current language setting
	public static LANGUAGE Language = LANGUAGE.NON;
	/// <summary>
	/// One string table per language, filled by LoadText on first need and never cleared, so an
	/// already loaded language keeps its table.
	/// </summary>
	private static Dictionary<LANGUAGE, Dictionary<string, string>> m_textDict = new Dictionary<LANGUAGE, Dictionary<string, string>>();

	/// <summary>
	/// Indexed by (int)LANGUAGE: CN 0, TW 1 and EN 2 name the StaticText and StaticTips columns; HK
	/// (3) and later values have no entry.
	/// </summary>
	public static string[] LanguageKey = 
	{
		"cn",	// CN
		"tw",	// TW
		"en"	// EN
	};

	//支付渠道
	public static int PayCountry { get; set; }

	public enum LANGUAGE
	{
		NON = -1,
		CN	= 0,
        TW  = 1,
		EN	= 2,
        HK  = 3,

		DEFAULT,
		COUNT ,
	};


	#region State
	public static bool IsCurrentLanguageCN()
	{
		return (Language == LANGUAGE.CN);
	}

	public static bool IsCurrentLanguageTW()
	{
		return (Language == LANGUAGE.TW);
	}

	public static bool IsCurrentLanguageEN()
	{
        return (Language == LANGUAGE.EN);
	}

	public static int GetLanguage()
	{
		// An unset language is reported as 0, the CN value.
		return (Language == LANGUAGE.NON) ? 0 : (int)Language;
	}

	#endregion


	public static void InitLanguage()
	{
		// Only the first call does anything: English and PayCountry 2 become the defaults, and a
		// language set earlier by SetLanguage is kept.
		if (Language == LANGUAGE.NON)
		{
            SetLanguage(LANGUAGE.EN);

			PayCountry = 2;
		}
	}

	/// <summary>
	/// Only CN, TW and EN are accepted; any other value, HK included, leaves Language unchanged.
	/// Each accepted language has its table loaded once.
	/// </summary>
	public static void SetLanguage(LANGUAGE lang)
	{
		if (lang == LANGUAGE.CN)
		{
			Language = lang;
			// load text data for this language
			if (!m_textDict.ContainsKey(lang))
			{
				LoadText(lang);
			}
		}
		else if(lang == LANGUAGE.TW)
		{
			Language = lang;
			// load text data for this language
			if (!m_textDict.ContainsKey(lang))
			{
				LoadText(lang);
			}
		}
        else if (lang == LANGUAGE.EN)
        {
            Language = lang;
            // load text data for this language
            if (!m_textDict.ContainsKey(lang))
            {
                LoadText(lang);
            }
        }

	}

	/// <summary>
	/// 设置支付渠道
	/// </summary>
	public static void SetPayCountry(string priceLocale)
	{
		// Substring checks run in order CNY, HKD, TWD, so a locale such as "HKD 38.00" gives 3,
		// and anything unmatched, including an empty string, gives 2.
		if (priceLocale.IndexOf("CNY") >= 0)
		{
			PayCountry = 0;
		}
		else if (priceLocale.IndexOf("HKD") >= 0)
		{
			PayCountry = 3;
		}
		else if (priceLocale.IndexOf("TWD") >= 0)
		{
			PayCountry = 1;
		}
		else
		{
			PayCountry = 2;
		}
	}

	
	private static void LoadText(LANGUAGE lang)
	{
		// Guard keeps the Add below from throwing when the table already exists.
		if (!m_textDict.ContainsKey(lang))
		{
			Dictionary<string, string> languageDict = new Dictionary<string, string> ();
			
			int nTextCount = StaticText.Instance().num();
			string[,] textArray = StaticText.Instance().getDataArray ();
			string key = LanguageKey[(int)lang];

			for(int i = 0; i < nTextCount ; i ++)
			{
				// Column 0 of each row holds the numeric id used for the getStr lookups; a
				// non-numeric value there makes int.Parse throw.
				int textId = int.Parse(textArray[i, 0]);
				string key_key = StaticText.Instance().getStr(textId, "str_key");
				string key_val = StaticText.Instance().getStr(textId, key);

                // The first row with a given str_key wins; later duplicates are logged and
                // skipped.
                if (languageDict.ContainsKey(key_key))
                {
                    Debug.Log("static text duplicate key: " + key_key);
                    continue;
                }

                // Turns the two-character sequence backslash-n stored in the data into a real line
                // break.
                string out_key_val = key_val.Replace("\\n", "\n");
				languageDict.Add(key_key, out_key_val);
			}

            m_textDict.Add(lang, languageDict);
		}
	}
	
	public static string GetText(string _key, string defaultValue = null, LANGUAGE _lang = LANGUAGE.DEFAULT)
	{
        // With no default, the key itself is returned on a miss, e.g. GetText("ABC") gives "ABC"
        // when no entry exists.
        if (defaultValue == null)
		{
            defaultValue = _key;
		}

		// DEFAULT means the current language, which is initialized to English first if still
		// unset.
		if (_lang == LANGUAGE.DEFAULT)
		{
			if(Language == LANGUAGE.NON)
			{
				InitLanguage();
			}

			_lang = Language;
		}

		// load text data for this language
		if (!m_textDict.ContainsKey(_lang))
		{
			LoadText(_lang);
		}

		Dictionary<string, string> languageDict = m_textDict[_lang];
		// Null or empty keys fall through to defaultValue.
		if (languageDict != null && 
		    !string.IsNullOrEmpty(_key) && 
		    languageDict.ContainsKey(_key))
		{
			return languageDict[_key];
		}
		
		return defaultValue;
	}


	/// <summary>
	/// Ids of tips usable under the network setting; the list is only rebuilt while empty, so it
	/// reflects the setting at the time it was built.
	/// </summary>
	static List<int> m_loadingTipIds = new List<int>();
	static void InitLoadingTip()
	{
		m_loadingTipIds.Clear();

		foreach (int key in StaticTips.Instance().allID)
		{
			int net = StaticTips.Instance().getInt(key, "net");
			// Tips with net 0 are always listed; the others only when GlobalData.bEnableNetwork is
			// set.
			if (net == 0 || GlobalData.bEnableNetwork)
			{
				m_loadingTipIds.Add(key);
			}
		}
	}

	public static string GetRadomLoadingTip()
	{
		if (m_loadingTipIds.Count == 0)
		{
			InitLoadingTip();
		}

		// Random.Range with int bounds excludes the upper bound, so the chosen index falls in
		// 0..count-1.
		int count = m_loadingTipIds.Count;

		//每次随机生成一个数，tip的总数也要重新获取
		int idx = UnityEngine.Random.Range(0, count);
		return GetLoadingTip(idx);
	}

	private static string GetLoadingTip(int _tipIdx)
	{
		string strTip = string.Empty;

		// Makes sure Language is no longer NON before it is used as an index.
		InitLanguage();

		int lang = (int)Language;
		int tipId = m_loadingTipIds[_tipIdx];

		if (lang >= 0 && lang < LanguageKey.Length)
		{
			string key = LanguageKey [(int)Language];
			strTip = StaticTips.Instance ().getStr (tipId, key);
			
			// "-1" in a tip column marks no text for this tip; tip id 2 in the same column is
			// shown instead.
			if (strTip == "-1")
			{
				// 没有能力顶替，采用2号提示
				strTip = StaticTips.Instance ().getStr (2, key);
			}
		}
		else
		{
			// 没有相应语言的提示，采用中文的提示
			strTip = StaticTips.Instance().getStr(tipId, "content");

			if(string.Compare("-1", strTip) == 0)
			{
				strTip = StaticTips.Instance().getStr(2, "content");
			}
		}

		return strTip;
	}

	public static string GetStrFromStaticData(csvDataParent staticData, int _id, string _key)
	{
        string str = string.Empty;
        string key_TW = _key + "_TW";
        string key_EN = _key + "_EN";

        // Localized columns carry a suffix, e.g. _key "name" reads "name_TW" under TW or "name_EN"
        // under EN; if that column is missing, or the language is CN, the base column is used.
        if (IsCurrentLanguageTW() && staticData.hasKey(key_TW))
        {
            str = staticData.getStr(_id, key_TW);
        }
        else if (IsCurrentLanguageEN() && staticData.hasKey(key_EN))
        {
            str = staticData.getStr(_id, key_EN);
        }
        else
        {
            str = staticData.getStr(_id, _key);
        }

        str = str.Replace("\\n", "\n");

		return str;
	}

	public static string GetSpriteName(string _cn, string _tw, string _en)
	{
		string ret = string.Empty;
		// Any language other than TW or EN falls back to the CN argument; GetSpriteAtlas and
		// GetTexture use the same rule.
		InitLanguage();
		switch(Language)
		{
		case TextDataManager.LANGUAGE.CN:
			ret = _cn;
			break;
		case TextDataManager.LANGUAGE.TW:
			ret = _tw;			
			break;
		case TextDataManager.LANGUAGE.EN:
			ret = _en;			
			break;
		default:
			ret = _cn;		
			break;

		}

		return ret;
	}

	public static UIAtlas GetSpriteAtlas(UIAtlas _cn, UIAtlas _tw, UIAtlas _en)
	{
		UIAtlas ret = null;
		InitLanguage();
		switch(Language)
		{
		case TextDataManager.LANGUAGE.CN:
			ret = _cn;
			break;
		case TextDataManager.LANGUAGE.TW:
			ret = _tw;			
			break;
		case TextDataManager.LANGUAGE.EN:
			ret = _en;			
			break;
		default:
			ret = _cn;		
			break;
			
		}
		
		return ret;
	}

	public static Texture GetTexture(Texture _cn, Texture _tw, Texture _en)
	{
		Texture ret = null;
		InitLanguage();
		switch(Language)
		{
		case TextDataManager.LANGUAGE.CN:
			ret = _cn;
			break;
		case TextDataManager.LANGUAGE.TW:
			ret = _tw;			
			break;
		case TextDataManager.LANGUAGE.EN:
			ret = _en;			
			break;
		default:
			ret = _cn;		
			break;
			
		}
		
		return ret;
	}

	
	public static void ChangeTTF()
	{
	}

	public static string GetPriceText(string channelBilling, float price, string txtKey, string itemName = null)
	{
		float p = price;
		
		TextDataManager.LANGUAGE language = TextDataManager.LANGUAGE.CN;

		// Price text follows the payment region, not the UI language: PayCountry 1 and 3 use TW, 2
		// uses EN, 0 and unknown values use CN.
		if (PayCountry == 1 || PayCountry == 3)
		{
			language = TextDataManager.LANGUAGE.TW;
		}
		else if (PayCountry == 0)
		{
			language = TextDataManager.LANGUAGE.CN;
		}
		else if (PayCountry == 2)
		{
			language = TextDataManager.LANGUAGE.EN;
		}
		else
		{
			language = TextDataManager.LANGUAGE.CN;
		}
		string txt = GetText(txtKey, null, language);

		// Region 3 reuses the TW text, so its currency label is rewritten, e.g. "NT$ {0}" becomes
		// "HK$ {0}".
		if (PayCountry == 3)
		{
			txt = txt.Replace("NT$", "HK$");	
		}
		// With an item name, {0} is the name and {1} the price; otherwise {0} is the price.
		if (itemName != null)
		{
			return string.Format(txt, itemName, p);
		}
		

		return string.Format(txt, p);
	}


}
