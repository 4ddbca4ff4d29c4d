/*
 * Drives the login screen. Start sets up channel-dependent buttons, debug controls, help text and
 * SDKs, then sends a guest login. OnEnable resets the backgrounds, logos and effects each time the
 * screen is enabled, and EnterGame hands off to either the main scene or the first level. The
 * static instance is set in Start and cleared in OnDisable, and RefreshInfo does nothing while it
 * is null. The pause and focus handlers stop time and sound while the app is in the background.
 */
using UnityEngine;

public class LoginUI : MonoBehaviour
{

	public Transform aboutInfoWindow;
	public Transform helpWindow;
	public GameObject serverListWindow;
	public UIToggle closeGuideBtn;
	public Transform clearDataBtn;
	public Transform Version;

	public Transform aboutInfoWindowForCM;
	public Transform aboutInfoWindowForCT;

	public Transform settingWindow;
	public Transform settingHelp;
	public Transform settingAbout;
	public Transform settingService;
	public UILabel settingVersion;

	public UIButton moreGameBtn;
	public UIButton exitGameBtn;
	public GameObject gameServerListBtn;

	public UILabel versionNumber;

	/// <summary>
	/// Hidden in Start unless ChannelMgr.isYunYingShang returns true; null slots are skipped.
	/// </summary>
	public Transform[] btns;

	public Transform pnlTips;

	[SerializeField]
	GameObject bg;
	[SerializeField]
	GameObject bgFree;
	[SerializeField]
	GameObject bgFenrenex;
	[SerializeField]
	GameObject logo;
	[SerializeField]
	GameObject logoJJSGZ;
	[SerializeField]
	GameObject logoDJSSWSB;
	[SerializeField]
	GameObject fenrenexLoginBtns;
	[SerializeField]
	GameObject lblStartGame;
	[SerializeField]
	GameObject effectBg;
	[SerializeField]
	GameObject bloom;
	[SerializeField]
	GameObject effect;

	[SerializeField]
	UILabel lblHelp;
	[SerializeField]
	UILabel btnHelpConfirmText;
	[SerializeField]
	UILabel lblVersion;
	[SerializeField]
	UILabel lblUID;

	public static LoginUI instance;

	/// <summary>
	/// Set by the first EnterGame call and never cleared in this class, so later taps send no
	/// second login or scene change.
	/// </summary>
	private bool clicked;

	void Start()
	{
		instance = this;

		if (!ChannelMgr.GetInstance().isYunYingShang())
		{
			for (int i = 0; i < btns.Length; i++)
			{
				if (btns[i] != null)
				{
					SafeGameObject.SetActiveSafe(btns[i].gameObject, false);
				}
			}
		}

		versionNumber.text = ChannelMgr.GetInstance().versionName;

		checkDebugBtn();

		SimpleJson.JsonObject json = new SimpleJson.JsonObject();
		json.Add("status", 1);
		AndroidScript.instance.LogEvent("startScreen", json.ToString());

		// When the help label exists, the plain version label is hidden and the help text is built
		// as four lines: name, version, company and contact.
		if (lblHelp)
		{
			SafeGameObject.SetActiveSafe(versionNumber.gameObject, false);

			string gameName = TextDataManager.GetText("GAME_NAME_TITLE") + GlobalFunc.GetGameName();
			string gameVersion = TextDataManager.GetText("GAME_VERSION_TITLE") + ChannelMgr.GetInstance().versionName;
			string gameCompony = TextDataManager.GetText("GAME_COMPONY_TITLE") + GlobalFunc.GetComponyName();
			string gameContactInfo = GlobalFunc.GetContact("GAME_CUSTOMER_SERVICE_TELEPHONE_TITLE");
			lblHelp.text = gameName + '\n' + gameVersion + '\n' + gameCompony + '\n' + gameContactInfo;
		}

		if (btnHelpConfirmText)
		{
			btnHelpConfirmText.text = TextDataManager.GetText("Tip_OK");
		}

		InitIOSThirdparty();

		// instance was already set at the top of Start, so RefreshInfo reaches RefreshInfo2 here.
		HttpMsgHandler.loginGuest();
		RefreshInfo();
	}

	void InitIOSThirdparty()
	{
		IOSThirdpartyManager.instance.InitSDK();
		AdsManager.instance.InitSDK();
	}

	public void OnFenrenexDirectLogin()
	{
		IOSThirdpartyManager.instance.LoginGuest();
	}

	public void OnFenrenexLogin()
	{
		IOSThirdpartyManager.instance.Login();
	}

	void Update()
	{
	}

	public void clearData()
	{
		PlayerPrefsX.DeleteAll();
	}

	void OnEnable()
	{
		GlobalFunc.InitDefaultRemoteLog();

		checkFuncBtn();

		// Activating and then deactivating in the same call leaves the panel hidden while still
		// letting its components run their first-activation callbacks.
		if (pnlTips)
		{
			SafeGameObject.SetActiveSafe(pnlTips.gameObject, true);
			SafeGameObject.SetActiveSafe(pnlTips.gameObject, false);
		}

		SafeGameObject.SetActiveSafe(bg, true);
		SafeGameObject.SetActiveSafe(bgFree, false);
		if (bgFenrenex)
		{
			SafeGameObject.SetActiveSafe(bgFenrenex, false);
		}

		SafeGameObject.SetActiveSafe(logo, true);
		SafeGameObject.SetActiveSafe(logoJJSGZ, false);
		SafeGameObject.SetActiveSafe(logoDJSSWSB, false);

		SafeGameObject.SetActiveSafe(fenrenexLoginBtns, false);
		SafeGameObject.SetActiveSafe(lblStartGame, true);

		SafeGameObject.SetActiveSafe(effectBg, true);
		SafeGameObject.SetActiveSafe(bloom, true);
		SafeGameObject.SetActiveSafe(effect, true);
	}

	/// <summary>
	/// The more-games and exit buttons appear only for the CM and CT channels.
	/// </summary>
	public void checkFuncBtn()
	{
		if (ChannelMgr.GetInstance().IsCM() || ChannelMgr.GetInstance().IsCT())
		{
			SafeGameObject.SetActiveSafe(moreGameBtn.gameObject, true);
			SafeGameObject.SetActiveSafe(exitGameBtn.gameObject, true);
		}
		else
		{
			SafeGameObject.SetActiveSafe(moreGameBtn.gameObject, false);
			SafeGameObject.SetActiveSafe(exitGameBtn.gameObject, false);
		}
	}

	/// <summary>
	/// Channels other than CM and CT open aboutInfoWindowForCM. hideAboutInfoWindow makes the same
	/// choice, so it closes only the window for the current channel.
	/// </summary>
	public void showAboutInfoWindow()
	{
		if (ChannelMgr.GetInstance().IsCM())
		{
			aboutInfoWindow.gameObject.SetActive(true);
		}
		else if (ChannelMgr.GetInstance().IsCT())
		{
			aboutInfoWindowForCT.gameObject.SetActive(true);
		}
		else
		{
			aboutInfoWindowForCM.gameObject.SetActive(true);
		}
	}

	public void hideAboutInfoWindow()
	{
		if (ChannelMgr.GetInstance().IsCM())
		{
			aboutInfoWindow.gameObject.SetActive(false);
		}
		else if (ChannelMgr.GetInstance().IsCT())
		{
			aboutInfoWindowForCT.gameObject.SetActive(false);
		}
		else
		{
			aboutInfoWindowForCM.gameObject.SetActive(false);
		}
	}

	public void showHelpInfoWindow()
	{
		hideAll();
		helpWindow.gameObject.SetActive (true);
	}

	public void hideHelpInfoWindow()
	{
		helpWindow.gameObject.SetActive(false);
	}

	public void showSetting()
	{
		settingWindow.gameObject.SetActive(true);
		SafeGameObject.SetActiveSafe(settingVersion.gameObject, false);
	}

	public void showServerceWindow()
	{
		hideAll();
		MonoInstancePool.getInstance<AndroidScript>().StartRedeemService();
	}

	public void showMoreGame()
	{
		hideAll();
		AndroidScript.instance.MoreGames();
	}

	public void showGameServerList()
	{
		hideAll();
		if (serverListWindow)
		{
			SafeGameObject.SetActiveSafe(serverListWindow, true);
		}
	}

	public void hideGameServerList()
	{
		if (serverListWindow)
		{
			SafeGameObject.SetActiveSafe(serverListWindow, false);
		}
	}

	/// <summary>
	/// Closes the help window, the current channel's about window and the server list; the settings
	/// window is left as it is.
	/// </summary>
	void hideAll()
	{
		hideHelpInfoWindow();
		hideAboutInfoWindow();
		hideGameServerList();
	}

	public void exitGame()
	{
		MonoInstancePool.getInstance<AndroidScript>().QuitGameJudge();
	}

	/// <summary>
	/// Sets GlobalData.bLoginEnterGame and sends the login request before choosing a scene. If
	/// guide step 0 is finished, the redirect scene name is stored and LoadingBar is loaded;
	/// otherwise the level data is set and SceneCtrl.ToGame runs.
	/// </summary>
	public void EnterGame()
	{
		if (clicked)
			return;
		clicked = true;
		GlobalData.bLoginEnterGame = true;

		HttpMsgHandler.sendLogin();

		bool result = MonoInstancePool.getInstance<GuideLocalData>().isFinished(0);
		if (result)
		{
			string name = "DemoMainScene";
			MonoInstancePool.getInstance<UserData>().redirectSceneName = name;
			Application.LoadLevel("LoadingBar");
		}
		else
		{
			LevelData.SetData(399102, 1);
			// Unless bNoFemale is set, the main hero's second normal skill template is replaced,
			// which needs at least two entries in normalSkills.
			if (!GlobalData.bNoFemale)
			{
				HeroData myData = HeroManager.instance.getMainHero();
				myData.GetSkillManager().normalSkills[1].templateID = 400105;
			}

			SceneCtrl.ToGame();
		}


		// The clickScreen event is logged on both paths, after the scene change has been
		// requested.
		SimpleJson.JsonObject json = new SimpleJson.JsonObject();
		json.Add("status", 1);
		AndroidScript.instance.LogEvent("clickScreen", json.ToString());
	}

	/// <summary>
	/// Turning the toggle on also calls closeAllGuide; turning it off only clears closeGuide and
	/// reopens nothing here.
	/// </summary>
	public void setGuideState()
	{
		if (closeGuideBtn.value)
		{
			MonoInstancePool.getInstance<GuideLocalData>().closeGuide = true;
			MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		}
		else
		{
			MonoInstancePool.getInstance<GuideLocalData>().closeGuide = false;
		}
	}

	public void checkDebugBtn()
	{
		// Any closeDebug value above 0 shows the guide toggle, the clear-data button, the version
		// and, if assigned, the server-list button; 0 or below hides them.
		int clickNum = GlobalData.closeDebug;

		if (clickNum > 0)
		{
			SafeGameObject.SetActiveSafe(closeGuideBtn.gameObject, true);
			SafeGameObject.SetActiveSafe(clearDataBtn.gameObject, true);
			SafeGameObject.SetActiveSafe(Version.gameObject, true);

			if (gameServerListBtn)
			{
				SafeGameObject.SetActiveSafe(gameServerListBtn, true);
			}
		}
		else
		{
			SafeGameObject.SetActiveSafe(closeGuideBtn.gameObject, false);
			SafeGameObject.SetActiveSafe(clearDataBtn.gameObject, false);
			SafeGameObject.SetActiveSafe(Version.gameObject, false);

			if (gameServerListBtn)
			{
				SafeGameObject.SetActiveSafe(gameServerListBtn, false);
			}
		}
	}

	/// <summary>
	/// Start runs only once per component, so after a disable and re-enable instance stays null and
	/// RefreshInfo no longer reaches this object.
	/// </summary>
	void OnDisable()
	{
		instance = null;
	}

	/// <summary>
	/// Pausing sets timeScale to 0 and mutes the sound. Resuming restores 1 and the volume, then
	/// shows the account screen if needOpenLogin was set.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			Time.timeScale = 0f;
			UserData.instance.CloseVolume();
		}
		else
		{
			Time.timeScale = 1f;
			UserData.instance.ResumeVolume();

			if (UserData.instance.needOpenLogin)
			{
				UserData.instance.needOpenLogin = false;
				AccountManager.instance.showAccount();
			}
		}
	}

	/// <summary>
	/// Mirrors OnApplicationPause for focus changes. Both handlers clear needOpenLogin before
	/// calling showAccount, so a resume that raises both events opens the account screen only once.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			Time.timeScale = 1f;

			UserData.instance.ResumeVolume();

            if (UserData.instance.needOpenLogin)
            {
                UserData.instance.needOpenLogin = false;
                AccountManager.instance.showAccount();
            }
		}
		else
		{
			Time.timeScale = 0f;
			UserData.instance.CloseVolume();
		}
	}

	static public void RefreshInfo()
	{
		if (instance)
		{
			instance.RefreshInfo2();
		}
	}

	/// <summary>
	/// Each label is updated only if assigned; in overseas builds the UID label is hidden after its
	/// text is set.
	/// </summary>
	public void RefreshInfo2()
	{
		if (lblVersion)
		{
			lblVersion.text = "Version:" + ChannelMgr.GetInstance().versionName;
		}

		if (lblUID)
		{
			lblUID.text = "UID:" + UserData.instance.guid;
		}

		if (GlobalData.bOverseas)
		{
			SafeGameObject.SetActiveSafe(lblUID.gameObject, false);
		}
	}
}
