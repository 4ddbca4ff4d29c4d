/*
 * On Awake, sets up the current language and points the shared reference font at the Traditional
 * Chinese font or the common font; later language changes do not swap it.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {

	[SerializeField] UIFont r_commonFont;
	[SerializeField] UIFont commonFont;
	[SerializeField] UIFont commonFont_TW;
	
	void Awake()
	{
		TextDataManager.InitLanguage();

		if (TextDataManager.IsCurrentLanguageTW())
		{
			r_commonFont.replacement = commonFont_TW;
		}
		else 
		{
			r_commonFont.replacement = commonFont;
		}		
	}


}
