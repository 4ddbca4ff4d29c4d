/*
 * Controls a hub screen with a main panel and four sub-panels: select hero, store, rank and award.
 * Each Enter handler hides the main panel and opens one sub-panel. Start hides the rank and award
 * buttons when networking is off. OnEnable resets the screen to the main panel, shows the
 * jieji_money balance and hides the main camera, the main menu and the currency bar. OnDisable
 * restores them unless the app is quitting or entering a game. Other screens reach it through the
 * cached instance() lookup.
 */
using UnityEngine;

public class UIJiejiSelectScene : MonoBehaviour {
    [SerializeField]
    private GameObject btnRank;
    [SerializeField]
    private GameObject btnAward;
    [SerializeField]
    private GameObject btnFight;
    public Transform m_main;
    public Transform m_selectHero;
    public Transform m_jiejiStore;
    public Transform m_rank;
    public Transform m_award;
    public UILabel m_gold;
    public UILabel m_addGoldTime;

    private UIPanel m_panael;
    static private UIJiejiSelectScene _uiJiejiSelectScene = null;
    /// <summary>
    /// Finds the scene object once with FindObjectOfType and caches it. While no object is found it
    /// returns null and searches again on the next call.
    /// </summary>
    static public UIJiejiSelectScene instance()
    {
        if (_uiJiejiSelectScene == null)
            _uiJiejiSelectScene = GameObject.FindObjectOfType<UIJiejiSelectScene>();

        return _uiJiejiSelectScene;
    }

    // Use this for initialization
    void Start()
    {
        m_panael = GetComponent<UIPanel>();
        if (btnRank)
        {
            SafeGameObject.SetActiveSafe(btnRank, GlobalData.bEnableNetwork);
        }

        if (btnAward)
        {
            SafeGameObject.SetActiveSafe(btnAward, GlobalData.bEnableNetwork);
        }

        if (btnFight)
        {
            SafeGameObject.SetActiveSafe(btnFight, true);
            if (!GlobalData.bEnableNetwork)
            {
                // With the rank and award buttons hidden, the fight button is moved to local x = 0
                // and keeps its y and z.
                Vector3 temPos = btnFight.transform.localPosition;
                temPos.x = 0;
                btnFight.transform.localPosition = temPos;
            }
        }
    }

    void OnEnable()
    {
        m_jiejiStore.gameObject.SetActive(false);
        SafeGameObject.SetActiveSafe(m_rank.gameObject, false);
        m_award.gameObject.SetActive(false);
        ShowMain(true);
        SetGold((int)UserData.instance.jieji_money);

        int functionUse = UserData.instance.functionUse;
        // Bit 64 records that this screen has been opened. For example, functionUse 3 becomes 67,
        // which is saved under UserProName[82] before the function tip is rechecked. After that,
        // later opens skip this block.
        if ((functionUse & 64) == 0)
        {
            functionUse = functionUse | 64;
            UserData.instance.functionUse = functionUse;
            PlayerPrefsX.SetInt(UserDataDef.UserProName[82], functionUse);
            GlobalFunc.SaveData();
            MainMenuManager.instance.CheckFuncTip();
        }

        UIManager.HideMainCamera();
        MainMenuManager.instance.MoveOutofCamera();
        UICurrencyManager.Hide();

        // Both flags are cleared on entry, so OnDisable restores the main menu unless one of them
        // is set while this screen is open.
        GlobalData.bAppQuit = false;
        GlobalData.bEnterGame = false;
    }

    void OnDisable()
    {
        if (!GlobalData.bAppQuit && !GlobalData.bEnterGame)
        {
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
            UICurrencyManager.Show();
        }
    }

	// Update is called once per frame
	void Update () {

	}

    public void OnEnterJiangli()
    {
        m_main.gameObject.SetActive(false);
        m_award.gameObject.SetActive(true);
    }

    public void OnEnterJieji()
    {
        m_main.gameObject.SetActive(false);
        m_selectHero.gameObject.SetActive(true);
    }

    public void OnEnterRank()
    {
        m_main.gameObject.SetActive(false);
        SafeGameObject.SetActiveSafe(m_rank.gameObject, true);
    }

    public void OnEnterShangcheng()
    {
        m_main.gameObject.SetActive(false);
        m_jiejiStore.gameObject.SetActive(true);
    }
    public void SetGold(int gold)
    {
        // Concatenating with string.Empty turns the int into its decimal text.
        m_gold.text = string.Empty + gold;
    }

    public void SetAddGoldTime(int time)
    {
        string _text = TextDataManager.GetText("UI_TEXT_ARCADE_ADD_COIN_BY_TIME");
        // The localized pattern receives time as its {0} argument.
        m_addGoldTime.text = string.Format(_text, time);
    }

    public void Show() {
        
    }


    public void OnClean() {
    
    }

    public void ShowMain(bool b) {
        m_main.gameObject.SetActive(b);
    }
}
