/*
 * Fills the settings panel's button and contact labels from localized text in Start. It uses the
 * email title and address when GlobalData.bOverseas is set and the GetContactTitle and
 * GetContactNum values otherwise, and shows the customer service object only if the channel
 * reports official service info. Each time the panel opens, OnEnable sets the exit button's
 * visibility from guide state and the current dungeon id. In the DemoMainScene scene it hides the
 * help, about and service entries and shows a version label instead.
 */
using UnityEngine;
using System;

public class UIBattleSetting : MonoBehaviour 
{
    public Transform exitBtn;
    public Transform Help;
    public Transform About;
	public Transform Service;
	public UILabel settingVersion;
    [SerializeField]
    private UILabel btnHelpText;

  
    [SerializeField]
    private UILabel btnAboutText;
	
    [SerializeField]
    private UILabel btnServiceText;
    [SerializeField]
    private UILabel ContactTitle;

    [SerializeField]
    private UILabel ContactNum;

    [SerializeField]
    private GameObject customerObj;


	void Awake () 
	{
	}
	
	void Start ()
	{
        if (btnHelpText)
            btnHelpText.text = TextDataManager.GetText("BTN_HELP_TEXT");
        if (btnAboutText)
            btnAboutText.text = TextDataManager.GetText("BTN_ABOUT_TEXT");
        if (btnServiceText)
            btnServiceText.text = TextDataManager.GetText("BTN_SERVICE_TEXT");
        if (ContactTitle)
        {
            if (GlobalData.bOverseas)
            {
                ContactTitle.text = TextDataManager.GetText("GAME_CUSTOMER_EMAIL_TITLE");
            }
            else
            {
                ContactTitle.text = GlobalFunc.GetContactTitle();
            }
        }
        if (ContactNum)
        {
            if (GlobalData.bOverseas)
            {
                ContactNum.text = GlobalFunc.GetContactMail();
            }
            else
            {
                ContactNum.text = GlobalFunc.GetContactNum();
            }
        }

        if(customerObj)
		{
			SafeGameObject.SetActiveSafe(customerObj,ChannelMgr.GetInstance().hasOfficialCustomerServiceInfo());
		}

	}

	void Update () 
	{
	}

	void OnEnable()
	{
		int guidemodule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
		// During a guide game, or when the guide module is 0, the exit button is hidden except in
		// dungeons 360004 and 360006.
		if(MonoInstancePool.getInstance<GuideLocalData>().isInGuideGame()||guidemodule==0)
		{
            if (LevelData.curDungeonId != 360004
                && LevelData.curDungeonId != 360006)
            {
                if (exitBtn != null)
                {
                    SafeGameObject.SetActiveSafe(exitBtn.gameObject, false);
                }
            }
		}
		// Checked after the guide rule, so for ids of 360008 and above, other than 399102, the
		// exit button is shown even in a guide game.
		if(LevelData.curDungeonId!=399102 && LevelData.curDungeonId >=360008)
		{
			if(exitBtn != null)
			{
				SafeGameObject.SetActiveSafe(exitBtn.gameObject,true);
			}
		}

		// Runs only in this scene; elsewhere the version label keeps whatever active state the
		// scene gave it.
		if(Application.loadedLevelName.CompareTo("DemoMainScene") == 0)
		{
			Help.gameObject.SetActive(false);
			About.gameObject.SetActive(false);
			Service.gameObject.SetActive(false);
			settingVersion.gameObject.SetActive(true);
			settingVersion.text = "Version: "+ChannelMgr.GetInstance().versionName;
		}

        if(UserData.instance.backgroundSoundSwitch)
        {
        }
	}
	
	// button function
	public void BtnMusicTurnDown()
	{
	}
	
	public void BtnMusicTurnUp()
	{
	}
	
	public void BtnSoundTurnDown()
	{
	}
	
	public void BtnSoundTurnUp()
	{
	}

	public void OnHighLevel()
    {
		Debug.Log("OnHighLevel");
    }

    public void OffHighLevel()
    {
		Debug.Log("OffHighLevel");
    }

    void OnDisable()
    { 
    }

}
