/*
 * Drives a skill screen with three tabs (hero skills, special/gesture skills and training skills)
 * that shows the hero model on a render-texture camera, a detail card and cost buttons for the
 * selected skill, and runs upgrades. Selection flows from the list into OnSkillSelected, which
 * stores the current item and type and then rebuilds the bottom buttons and the detail card.
 * Upgrade clicks charge the player's currencies, raise the level through the data source or
 * UserData, and then replay the same refresh path. A set of shared fields carries results between
 * calls: bSkillUpgradeSuccess reports whether the last attempt went through, the max-level fields
 * hand a computed plan from the preview to the confirm step, and the fight-number fields feed a
 * counting animation. OnEnable and OnDisable switch cameras, the model and other scene objects in
 * and out, and OnDisable also cancels pending invokes.
 */
using UnityEngine;

public class SkillUpgradeController2 : MonoBehaviour {
    private const string BTN_RES_UNSELECT = "common_14";
    private const string BTN_RES_SELECT = "common_14_1";
    public UIButton GuideLevelUpBtn;
    public UIButton GuideEquipBtn;
    public UIButton GuideLearnSkillBtn;
    public UIButton GuideClosePanelBtn;
    public Transform GuideGesturesBtn;
    public Transform GuideTrainBtn;
    public Transform GuideLevelUpBtn2;

    /// <summary>
    /// Effect object that is restarted whenever the fight value rises, and hidden again in
    /// OnDisable.
    /// </summary>
    public Transform fightEffect;

    [SerializeField]
    private SkillUpgradeDetailCard2 m_detailCard;

    [SerializeField]
    private SkillUpgradeDetailCard2 m_normalDetailCard;

    [SerializeField]
    private UILabel m_fightNum;

    /// <summary>
    /// Created once in Init on the first Start; it is still null during the first OnEnable, because
    /// Unity calls OnEnable before Start.
    /// </summary>
    private SkillUpgradeDataSource m_dataSource;
    public SkillUpgradeDataSource DataSource { get { return m_dataSource; } }

    /// <summary>
    /// The item last passed to OnSkillSelected; the button, upgrade and equip handlers all read it,
    /// so they assume a selection has already been made.
    /// </summary>
    private UISkillSysItem m_curSelectItem;
    private SkillUpgradeDataSource.SkillDataType m_curSkillDataType;

    // Skill playing aniamtion
    private Vector3 m_modelSrcScale = Vector3.one;
    private PlayerUI m_playerUI;
    private Hero m_model;
    private ShowSkill showPlayer;
    public GameObject m_modelRenderTexture;
    public UISkillShow m_skillShow;

    [SerializeField]
    private GameObject m_btnNormalSelect;
    [SerializeField]
    private GameObject m_btnGestureSelect;
    [SerializeField]
    private GameObject m_btnTrainningSelect;

    [SerializeField]
    private GameObject m_btnNormalUnselect;
    [SerializeField]
    private GameObject m_btnGestureUnselect;
    [SerializeField]
    private GameObject m_btnTrainningUnselect;

    [SerializeField]
    private UISkillListController uiSkillList;

    [SerializeField]
    private GameObject m_btmBtnLock;
    [SerializeField]
    private GameObject m_btmBtnStudy;
    [SerializeField]
    private UILabel m_btmBtnStudyNum;
    [SerializeField]
    private UISprite m_btmBtnStudyIcon;

    [SerializeField]
    private GameObject m_btmBtnUpgradeLoad;
    [SerializeField]
    private UILabel m_btmBtnUpgradeNum2;
    [SerializeField]
    private UISprite m_btmBtnUpgradeIcon2;

    [SerializeField]
    private GameObject m_btmBtnUpgrade;
    [SerializeField]
    private UILabel m_btmBtnUpgradeNum;
    [SerializeField]
    private UISprite m_btmBtnUpgradeIcon;

    [SerializeField]
    private GameObject m_btmBtnLevelLock;
    [SerializeField]
    private UILabel m_btmBtnLevelLockTxt;

    [SerializeField]
    private GameObject m_btmBtnLevelLock2;
    [SerializeField]
    private UILabel m_btmBtnLevelLockTxt2;

    [SerializeField]
    private GameObject m_btmBtnUpgrade2;
    [SerializeField]
    private GameObject m_btmBtnLevelMax;
    [SerializeField]
    private GameObject m_btmBtnLevelMax2;

    [SerializeField]
    private UISkillMakeMaxLevel uiSkillMakeMaxLevel;

    [SerializeField]
    private UIGestureShow gestureShow;

    [SerializeField]
    public UISkillEquip uiSkillEquip;

    [SerializeField]
    private GameObject m_btnNormalRedDot;
    [SerializeField]
    private GameObject m_btnGestureRedDot;
    [SerializeField]
    private GameObject m_btnNormalUpgradeRedDot;
    [SerializeField]
    private GameObject m_btnGestureUpgradeRedDot;

    [SerializeField]
    private UIButton m_btmBtnUpgradeMax;

    private Material recordSkybox;

    /// <summary>
    /// Upgrade effect, spawned on the first successful upgrade and then reused, with its position
    /// moved to the item icon each time.
    /// </summary>
    private Transform efSkillUpdate;

    /// <summary>
    /// Target level and total gold cost planned by ComputerNormalSkillUpgradeMax;
    /// UpgradeSkillLevelMax later spends exactly these values.
    /// </summary>
    private int skillUpgradeMaxLevel;
    private int skillUpgradeMaxCost;

    /// <summary>
    /// Result of the last upgrade attempt; each upgrade path sets it to false on any early exit,
    /// and callers read it right after the call to decide whether to refresh the UI.
    /// </summary>
    private bool bSkillUpgradeSuccess = true;
    /// <summary>
    /// Start and target values shared with the addFightNum ticks; oldFightNum is incremented in
    /// place as the label counts up.
    /// </summary>
    private int oldFightNum;
    private int newFightNum;
    private int speed = 1;
    /// <summary>
    /// Number of addFightNum ticks since the last PlayFightNumEffect, which resets it to 0.
    /// </summary>
    private int times;

    private void Start() {
        Init();
    }

    /// <summary>
    /// Order matters: the render-texture camera is resumed and the main camera hidden before the
    /// model is refreshed and the camera preset applied. The player model and its ShowSkill
    /// component are cached here on each enable.
    /// </summary>
    private void OnEnable() {
        UIManager.ResumeRenderTextureCamera();
        UIManager.HideMainCamera();
        UICurrencyManager.ShowRightVisble(false);
        m_playerUI = PlayerUI.Instance;
        if (m_playerUI) {
            m_model = m_playerUI.myPlayer;
            showPlayer = m_playerUI.GetComponentInChildren<ShowSkill>();
            m_modelSrcScale = m_model.transform.localScale;
        }

        m_playerUI.hidePlatform();
        if (GeneralShowUI.instance != null)
            SafeGameObject.SetActiveSafe(GeneralShowUI.instance.sceneGameObj, false);
        RefreshModel();
        SetRenderTextureCamera(SkillUpgradeDataSource.SkillDataType.HeroSkill);

        if (GeneralShowUI.instance != null) {
            GeneralShowUI.instance.hideGeneral();
        }

        // On the first enable the data source does not exist yet, so the tab is not reset; on
        // later enables the screen always returns to the hero-skill tab.
        if (m_dataSource != null) {
            OnBtnNormalClick();
        }

        UpdateFightNum();
    }

    /// <summary>
    /// Undoes OnEnable: it stops the fight-number animation and the delayed model show, hides the
    /// effects and the playing skill, puts the scene object back, applies the non-hero camera
    /// preset, and restores the model scale.
    /// </summary>
    private void OnDisable() {
        CancelInvoke("addFightNum");
        m_fightNum.text = "0";
        UIManager.instance.hide("FightNum");

        if (fightEffect.gameObject != null) {
            SafeGameObject.SetActiveSafe(fightEffect.gameObject, false);
        }

        if (efSkillUpdate != null) {
            SafeGameObject.SetActiveSafe(efSkillUpdate.gameObject, false);
        }

        CancelInvoke("ShowHeroAnimDelay");
        HideSkill();
        if (GeneralShowUI.instance != null) {
            SafeGameObject.SetActiveSafe(GeneralShowUI.instance.sceneGameObj, true);
        }

        SetRenderTextureCamera(SkillUpgradeDataSource.SkillDataType.None);
        if (m_model) {
            m_model.transform.localScale = m_modelSrcScale;
        }

        showPlayer.ResetScale();
        PlayerUI.Instance.hidePlatform();

        // During application quit the main camera, currency bar and main menu are not restored.
        if (!GlobalData.bAppQuit) {
            UICurrencyManager.ShowRightVisble(true);
            UIManager.ResumeMainCamera();
            MainMenuManager.Back2MainMenu();
        }
    }

    /// <summary>
    /// Registers this controller with HeroSkillDataSource and creates the data source only once, so
    /// a second call keeps the existing instance.
    /// </summary>
    private void Init() {
        HeroSkillDataSource.instance.uiMng = this;
        if (m_dataSource == null) {
            m_dataSource = new SkillUpgradeDataSource();
        }

        UpdateFightNum();
    }

    /// <summary>
    /// The previous item is deselected before the new one is stored; buttons are rebuilt before the
    /// detail card.
    /// </summary>
    public void OnSkillSelected(UISkillSysItem uiSkillItem, SkillUpgradeDataSource.SkillDataType dataType) {
        if (m_curSelectItem != null) {
            m_curSelectItem.SetSelect(false);
        }

        m_curSelectItem = uiSkillItem;
        m_curSelectItem.SetSelect(true);
        m_curSkillDataType = dataType;

        UpdateButtons(uiSkillItem, dataType);
        RefreshDetailCard(uiSkillItem, dataType);
    }

    /// <summary>
    /// Chooses the card and the preview from the data type: hero skills play the skill on the 3D
    /// model, special skills show the gesture and an animated image with the model texture hidden,
    /// and training skills show the plain model. Any other type changes nothing.
    /// </summary>
    private void RefreshDetailCard(UISkillSysItem uiSkillItem, SkillUpgradeDataSource.SkillDataType dataType) {
        if (dataType == SkillUpgradeDataSource.SkillDataType.HeroSkill) {
            if (uiSkillItem.data.level > 0) {
                m_detailCard.Hide();
                m_normalDetailCard.Show();
                m_normalDetailCard.UpdateData(uiSkillItem.data, dataType);
            }
            else {
                m_normalDetailCard.Hide();
                m_detailCard.Show();
                m_detailCard.UpdateData(uiSkillItem.data, dataType);

            }
            gestureShow.Hide();
            ShowSkill();
        }
        else if (dataType == SkillUpgradeDataSource.SkillDataType.SpecialSkill) {
            m_normalDetailCard.Hide();
            m_detailCard.Show();
            m_detailCard.UpdateGestureData(uiSkillItem.data, dataType);
            gestureShow.Show(uiSkillItem.data.data.rageskill_type);

            SkillData skillD = uiSkillItem.data.data;
            m_skillShow.Show();
            m_skillShow.SetSkillName(skillD.gifName, skillD.gifFrame);
            if (m_modelRenderTexture) {
                SafeGameObject.SetActiveSafe(m_modelRenderTexture, false);
            }
        }
        else if (dataType == SkillUpgradeDataSource.SkillDataType.TrainningSkill) {
            m_normalDetailCard.Hide();
            m_detailCard.Show();
            m_detailCard.UpdateTrainningData(uiSkillItem.trainningIdx, dataType);
            gestureShow.Hide();
            m_skillShow.Hide();
            // Zero-delay Invoke runs ShowHeroAnimDelay later, not inside this call, and OnDisable
            // cancels it if the screen closes first.
            Invoke("ShowHeroAnimDelay", 0f);
            HideSkill();
        }
    }

    /// <summary>
    /// Turns the model texture back on (special skills hide it) and resets the model to its idle
    /// look.
    /// </summary>
    private void ShowHeroAnimDelay() {
        if (m_modelRenderTexture) {
            SafeGameObject.SetActiveSafe(m_modelRenderTexture, true);
        }
        RefreshModel();
    }

    /// <summary>
    /// Stops the running skill preview, queues a model refresh through Invoke, and resets the
    /// player's scale.
    /// </summary>
    private void HideSkill() {
        StopSkill();
        Invoke("RefreshModel", 0f);
        showPlayer.ResetScale();
    }

    /// <summary>
    /// Reads m_curSelectItem, so it requires a current selection; it hides the image preview before
    /// playing the skill on the model.
    /// </summary>
    private void ShowSkill() {
        showPlayer.SetSkillScale();
        SkillData skillD = m_curSelectItem.data.data;
        m_skillShow.Hide();
        PlaySkill((int)skillD.templateID);
    }

    /// <summary>
    /// Re-reads the main hero, refreshes its properties and applies its template, idle animation
    /// and weapon to the model; nothing happens when HeroManager.instance is missing.
    /// </summary>
    void RefreshModel() {
        if (HeroManager.instance) {
            HeroData heroData = HeroManager.instance.getMainHero();
            heroData.refreshProperty();
            m_model.templateID = heroData.templateID;
            m_model.setStandAni();           
            m_model.setWeapon(heroData, 8, true);
        }
    }
    
    /// <summary>
    /// The skill ID is mapped through TreasureManager into the value ShowSkill plays.
    /// </summary>
    void PlaySkill(int skillID) {
        int ges = TreasureManager.instance.GetTreasureSkill(skillID);
        if (showPlayer != null) {
            showPlayer.Play(ges);
        }
    }

    void StopSkill() {
        if (showPlayer != null) {
            showPlayer.Stop();
        }
    }

    /// <summary>
    /// Hero skills get one fixed camera pose with a black clear colour and the skill background
    /// shown; every other value, None and TrainningSkill included, gets a second pose with a fully
    /// transparent clear colour and the background hidden. Nothing changes when UIManager or its
    /// camera is missing.
    /// </summary>
    private void SetRenderTextureCamera(SkillUpgradeDataSource.SkillDataType dataType) {
        UIManager ui = UIManager.instance;
        if (ui != null) {
            Camera cam = ui.renderTextureCamera;

            if (cam != null) {
                if (dataType == SkillUpgradeDataSource.SkillDataType.HeroSkill) {
                    cam.fieldOfView = 44f;
                    cam.transform.position = new Vector3(0.5f, 0.83f, -1.066075f);
                    cam.transform.rotation = Quaternion.Euler(40f, -35f, 0f);
                    cam.clearFlags = CameraClearFlags.SolidColor;
                    cam.backgroundColor = Color.black;
                    if (ui.skillBg != null) {
                        SafeGameObject.SetActiveSafe(ui.skillBg, true);
                    }
                }
                else if (dataType == SkillUpgradeDataSource.SkillDataType.Special) {
                    cam.fieldOfView = 35f;
                    cam.transform.position = new Vector3(-0.07898754f, 0.1112675f, -1.066075f);
                    cam.transform.rotation = Quaternion.Euler(0f, 4.713096f, 0f);
                    cam.clearFlags = CameraClearFlags.SolidColor;
                    cam.backgroundColor = new Color(0, 0, 0, 0);
                    if (ui.skillBg != null) {
                        SafeGameObject.SetActiveSafe(ui.skillBg, false);
                    }
                }
                else {
                    cam.fieldOfView = 35f;
                    cam.transform.position = new Vector3(-0.07898754f, 0.1112675f, -1.066075f);
                    cam.transform.rotation = Quaternion.Euler(0f, 4.713096f, 0f);
                    cam.clearFlags = CameraClearFlags.SolidColor;
                    cam.backgroundColor = new Color(0, 0, 0, 0);
                    if (ui.skillBg != null) {
                        SafeGameObject.SetActiveSafe(ui.skillBg, false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the bottom buttons for the item's state and fills in the cost labels. Lock
    /// and study buttons follow the item flags for every type; the rest depends on the type, and
    /// the red dots are updated last.
    /// </summary>
    private void UpdateButtons(UISkillSysItem uiSkillItem, SkillUpgradeDataSource.SkillDataType dataType) {
        SafeGameObject.SetActiveSafe(m_btmBtnLock, uiSkillItem.bLock);
        SafeGameObject.SetActiveSafe(m_btmBtnStudy, uiSkillItem.bStudy);

        if (dataType == SkillUpgradeDataSource.SkillDataType.HeroSkill) {
            SafeGameObject.SetActiveSafe(m_btmBtnUpgrade, false);

            SafeGameObject.SetActiveSafe(m_btmBtnUpgradeLoad, !uiSkillItem.bLock && !uiSkillItem.bStudy);
            SafeGameObject.SetActiveSafe(m_btmBtnLevelLock, false);
            SafeGameObject.SetActiveSafe(m_btmBtnLevelMax, false);

            // Despite its name, this is the current level; the cost table is read at the current
            // level, which is the price of the next step.
            int _nextLevel = uiSkillItem.data.level;
            CostParam skillCostData = SkillUpgradeCostData.GetData((int)(uiSkillItem.data.templateID), _nextLevel);
            // Gold (money1) is shown when its price is above 0, otherwise the diamond price
            // (money2), even when that is also 0. Example: money1 = 0 and money2 = 20 shows 20
            // with the second icon.
            if (skillCostData.money1 > 0) {
                m_btmBtnStudyNum.text = skillCostData.money1.ToString();
                m_btmBtnStudyIcon.spriteName = "ui_mon_yinliang1";
                m_btmBtnUpgradeNum2.text = skillCostData.money1.ToString();
                m_btmBtnUpgradeIcon2.spriteName = "ui_mon_yinliang1";
            }
            else {
                m_btmBtnStudyNum.text = skillCostData.money2.ToString();
                m_btmBtnStudyIcon.spriteName = "ui_mon_yuanbao1";
                m_btmBtnUpgradeNum2.text = skillCostData.money2.ToString();
                m_btmBtnUpgradeIcon2.spriteName = "ui_mon_yuanbao1";
            }

            SafeGameObject.SetActiveSafe(m_btmBtnLevelLock2, uiSkillItem.bLevelLock);
            SafeGameObject.SetActiveSafe(m_btmBtnUpgrade2, uiSkillItem.bNextLevel);
            m_btmBtnLevelLockTxt2.text = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UPGRADE_LEVEL"), skillCostData.unlockLevel);
            SafeGameObject.SetActiveSafe(m_btmBtnLevelMax2, uiSkillItem.bMaxLevel);

            // The one-click max upgrade stays enabled only when the skill is neither level-locked
            // nor at max level.
            m_btmBtnUpgradeMax.isEnabled = (!uiSkillItem.bLevelLock && !uiSkillItem.bMaxLevel);

        }
        else if (dataType == SkillUpgradeDataSource.SkillDataType.SpecialSkill) {
            SafeGameObject.SetActiveSafe(m_btmBtnUpgrade, uiSkillItem.bNextLevel);
            SafeGameObject.SetActiveSafe(m_btmBtnUpgradeLoad, false);

            SafeGameObject.SetActiveSafe(m_btmBtnLevelLock, uiSkillItem.bLevelLock);
            SafeGameObject.SetActiveSafe(m_btmBtnLevelMax, uiSkillItem.bMaxLevel);

            int _nextLevel = uiSkillItem.data.level;
            CostParam skillCostData = SkillUpgradeCostData.GetData((int)(uiSkillItem.data.templateID), _nextLevel);
            if(skillCostData.money1 > 0) {
                m_btmBtnStudyNum.text = skillCostData.money1.ToString();
                m_btmBtnStudyIcon.spriteName = "ui_mon_yinliang1";
                m_btmBtnUpgradeNum.text = skillCostData.money1.ToString();
                m_btmBtnUpgradeIcon.spriteName = "ui_mon_yinliang1";
            }
            else {
                m_btmBtnStudyNum.text = skillCostData.money2.ToString();
                m_btmBtnStudyIcon.spriteName = "ui_mon_yuanbao1";
                m_btmBtnUpgradeNum.text = skillCostData.money2.ToString();
                m_btmBtnUpgradeIcon.spriteName = "ui_mon_yuanbao1";
            }
            m_btmBtnLevelLockTxt.text = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UPGRADE_LEVEL"), skillCostData.unlockLevel);
            
        }
        else if (dataType == SkillUpgradeDataSource.SkillDataType.TrainningSkill) {
            SafeGameObject.SetActiveSafe(m_btmBtnUpgrade, uiSkillItem.bNextLevel);
            SafeGameObject.SetActiveSafe(m_btmBtnLevelMax, uiSkillItem.bMaxLevel);

            SafeGameObject.SetActiveSafe(m_btmBtnUpgradeLoad, false);
            SafeGameObject.SetActiveSafe(m_btmBtnLevelLock, false);

            // Training prices come from StaticTrainlevel rows keyed by the current train level. If
            // both prices are above 0 the diamond price overwrites the gold one; if both are 0 the
            // labels keep whatever they showed before.
            int curLevel = MonoInstancePool.getInstance<UserData>().getTrainLevelByIdx(uiSkillItem.trainningIdx);
            TrainData tdData = TrainData.GetData(uiSkillItem.trainningIdx);
            int levelUpRequirePriceBindsilver = StaticTrainlevel.Instance().getInt(curLevel, "money1");
            int levelUpRequirePriceBinddiamond = StaticTrainlevel.Instance().getInt(curLevel, "money2");
            if (levelUpRequirePriceBindsilver > 0) {
                m_btmBtnUpgradeNum.text = levelUpRequirePriceBindsilver.ToString();
                m_btmBtnUpgradeIcon.spriteName = "ui_mon_yinliang1";
            }
            if (levelUpRequirePriceBinddiamond > 0) {
                m_btmBtnUpgradeNum.text = levelUpRequirePriceBinddiamond.ToString();
                m_btmBtnUpgradeIcon.spriteName = "ui_mon_yuanbao1";
            }

            
        }

        UpdateRedDot();
    }

    /// <summary>
    /// Only learned skills (level 1 or higher) can be equipped; after the change the equip bar, the
    /// list and the fight number are all refreshed.
    /// </summary>
    public void OnEquipSkillClick(int equipIndex) {
        if ((m_curSelectItem.data == null) || (m_curSelectItem.data.level < 1)) {
            return;
        }

        m_dataSource.ChangeEquipSkill(equipIndex, m_curSelectItem.data.templateID);
        uiSkillEquip.RefreshEquipList();
        uiSkillList.Refresh();

        UpdateFightNum();

    }

    /// <summary>
    /// Sets the success flag to true first, so that afterwards the flag reflects only this attempt.
    /// Training items go their own way; other items are scrolled into view and priced through
    /// UpgradeSkill.
    /// </summary>
    public void OnSkillUpgradeClick(UISkillSysItem _uiSkillItem) {
        bSkillUpgradeSuccess = true;
        if (_uiSkillItem.skillType == SkillUpgradeDataSource.SkillDataType.TrainningSkill) {
            UpgradeTrainningSkill(_uiSkillItem);
        }
        else {
            if (uiSkillList != null) {
                uiSkillList.MakeSureItemInView(_uiSkillItem);
            }
            UpgradeSkill(_uiSkillItem.data, _uiSkillItem.skillType);
        }
    }

    /// <summary>
    /// Raises one training attribute: it checks the max level, then charges gold and then diamonds,
    /// each only if its price is above 0 and returning at the first shortfall, then saves the new
    /// level, animates the fight number and records the daily task, the stats and an analytics
    /// event.
    /// </summary>
    private void UpgradeTrainningSkill(UISkillSysItem _uiSkillItem) {
        int trainIndex = _uiSkillItem.trainningIdx;

        UserData playerdata = MonoInstancePool.getInstance<UserData>();
        int curLevel = playerdata.getTrainLevelByIdx(trainIndex);
        TrainData tdData = TrainData.GetData(trainIndex);

        // At or above the max level from TrainData, a tip is shown and nothing is charged.
        if (curLevel >= tdData.max_lv) {
            UITipManager.instance.ShowNormal("Tip_LevelMax");
            bSkillUpgradeSuccess = false;
            return;
        }

        int levelUpRequirePriceBindsilver = StaticTrainlevel.Instance().getInt(curLevel, "money1");
        int levelUpRequirePriceBinddiamond = StaticTrainlevel.Instance().getInt(curLevel, "money2");
        if (levelUpRequirePriceBindsilver > 0) {
            int silver = playerdata.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
            if (levelUpRequirePriceBindsilver > silver) {
                UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
                bSkillUpgradeSuccess = false;
                return;
            }
            else {
                curLevel++;
            }
            playerdata.subMoney(GlobalDef.MoneyType.MONEY_GOLD, levelUpRequirePriceBindsilver);
            int purcahse = (int)GlobalDef.MoneyType.MONEY_GOLD;
            AndroidScript.instance.onPurchase("升级技能", purcahse.ToString(), levelUpRequirePriceBindsilver.ToString());
        }
        if (levelUpRequirePriceBinddiamond > 0) {
            int diamond = playerdata.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
            if (levelUpRequirePriceBinddiamond > diamond) {
                UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
                bSkillUpgradeSuccess = false;
                return;
            }
            else {
                curLevel++;
            }
            playerdata.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, levelUpRequirePriceBinddiamond);
            int purcahse = (int)GlobalDef.MoneyType.MONEY_DIAMOND;
            AndroidScript.instance.onPurchase("升级技能", purcahse.ToString(), levelUpRequirePriceBinddiamond.ToString());
        }
        // The level is written back only after the price checks; refreshFightNum then recomputes
        // the hero's properties against it.
        playerdata.setTrainLevelByIdx(trainIndex, curLevel);
        refreshFightNum();
        LocalData.instance().saveTrainSkill();

        DailyTaskDataManager.instance.DoDailyTask(10, 1);

        DataStatistics.instance.AddRecord("heroTraining");
        DataStatistics.instance.SaveLocalData();
        SimpleJson.JsonObject jsonObj = new SimpleJson.JsonObject();
        jsonObj.Add("attributeId", trainIndex);
        AndroidScript.instance.LogEvent("attribute", jsonObj.ToString());
    }

    /// <summary>
    /// A skill can't be raised past the hero's level: with a skill at 10 and a hero at 10, the tip
    /// is shown and the attempt fails.
    /// </summary>
    private void UpgradeSkill(SkillItem _skillItem, SkillUpgradeDataSource.SkillDataType dataType) {
        HeroData heroData = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        if (_skillItem.level >= heroData.level) {
            UITipManager.instance.ShowNormal("Tip_SkillLevelWarning");
            bSkillUpgradeSuccess = false;
            return;
        }
        CostParam skillPriceData = SkillUpgradeCostData.GetData(_skillItem.templateID,_skillItem.level);
        int priceSilver = skillPriceData.money1;
        int priceDollar = skillPriceData.money2;
        int silver = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
        int dollar = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);

        // Both currencies are checked before either is spent, so an attempt that fails charges
        // nothing; subMoney is still called with a price of 0, but analytics purchases are logged
        // only for non-zero prices.
        if (silver >= priceSilver && dollar >= priceDollar) {

            UserData.instance.subMoney((int)GlobalDef.MoneyType.MONEY_GOLD, priceSilver);
            if (priceSilver > 0) {
                int purcahse = (int)GlobalDef.MoneyType.MONEY_GOLD;
                AndroidScript.instance.onPurchase("升级技能", purcahse.ToString(), priceSilver.ToString());
            }
            UserData.instance.subMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, priceDollar);
            if (priceDollar > 0) {
                int purcahse = (int)GlobalDef.MoneyType.MONEY_DIAMOND;
                AndroidScript.instance.onPurchase("升级技能", purcahse.ToString(), priceDollar.ToString());
            }

            UpgradeSkillData(_skillItem, dataType);
        }
        else {
            bSkillUpgradeSuccess = false;
            // When both currencies fall short, only the gold tip is shown.
            if (silver < priceSilver) {
                UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
            }
            else if (dollar < priceDollar) {
                UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
            }
        }
    }

    /// <summary>
    /// Computes fight power before and after the level-up and the property refresh, so the
    /// difference drives the counting animation. addLvlNum defaults to a single level; the max path
    /// passes the number of levels gained.
    /// </summary>
    private void UpgradeSkillData(SkillItem _skillItem, SkillUpgradeDataSource.SkillDataType dataType, int addLvlNum = 1) {
        HeroData heroData = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        oldFightNum = heroData.calcFight();

        SimpleJson.JsonObject jsonObj = new SimpleJson.JsonObject();
        jsonObj.Add("skillId", _skillItem.templateID);
        AndroidScript.instance.LogEvent("skill", jsonObj.ToString());    

        m_dataSource.SkillLevelUp(_skillItem.templateID, dataType, addLvlNum);
        heroData.refreshProperty();

        newFightNum = heroData.calcFight();
        PlayFightNumEffect(oldFightNum, newFightNum);

        uiSkillList.Refresh();


    }

    /// <summary>
    /// Same flow as OnBtnUpgradeClick: it attempts the upgrade, and only on success plays the
    /// effect at the item icon and refreshes the item, the card and the buttons.
    /// </summary>
    public void OnBtnStudyClick() {
        OnSkillUpgradeClick(m_curSelectItem);
        if (bSkillUpgradeSuccess) {
            if (efSkillUpdate == null) {
                efSkillUpdate = PrefabManager.Instance().Spawn("prb_ef_UI_zhuangbeishengji03");
            }
            efSkillUpdate.position = m_curSelectItem.GetIconWorldPos();
            SafeGameObject.SetActiveSafe(efSkillUpdate.gameObject, true);
            m_curSelectItem.Refresh();

            RefreshDetailCard(m_curSelectItem, m_curSkillDataType);
            UpdateButtons(m_curSelectItem, m_curSkillDataType);
        }
    }

    public void OnBtnUpgradeClick() {
        OnSkillUpgradeClick(m_curSelectItem);
        if (bSkillUpgradeSuccess) {
            if (efSkillUpdate == null) {
                efSkillUpdate = PrefabManager.Instance().Spawn("prb_ef_UI_zhuangbeishengji03");
            }
            efSkillUpdate.position = m_curSelectItem.GetIconWorldPos();
            SafeGameObject.SetActiveSafe(efSkillUpdate.gameObject, true);
            m_curSelectItem.Refresh();

            RefreshDetailCard(m_curSelectItem, m_curSkillDataType);
            UpdateButtons(m_curSelectItem, m_curSkillDataType);
        }
    }

    /// <summary>
    /// First plans the largest affordable gold-only upgrade; a planned cost of 0 means no level
    /// could be bought, and that case only shows the not-enough-gold tip. Otherwise the
    /// confirmation panel shows the target level and the total cost.
    /// </summary>
    public void OnBtnUpgradeMaxClick() {
        ComputerNormalSkillUpgradeMax(m_curSelectItem.data);
        if (skillUpgradeMaxCost == 0) {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
        }
        else if (uiSkillMakeMaxLevel) {
            if (uiSkillList != null) {
                uiSkillList.MakeSureItemInView(m_curSelectItem);
            }
            uiSkillMakeMaxLevel.UpdateUI(m_curSelectItem.data, skillUpgradeMaxLevel, skillUpgradeMaxCost);
            uiSkillMakeMaxLevel.Show();
        }

    }

    /// <summary>
    /// Spends the plan left by the last ComputerNormalSkillUpgradeMax call, so that call must come
    /// first; it relies on that call's success flag. Example: planned level 5 from level 3 raises
    /// the skill by 2 levels for the planned gold.
    /// </summary>
    public void UpgradeSkillLevelMax() {
        if (uiSkillMakeMaxLevel) {
            uiSkillMakeMaxLevel.Hide();
        }
        if (bSkillUpgradeSuccess) {
            UserData.instance.subMoney((int)GlobalDef.MoneyType.MONEY_GOLD, skillUpgradeMaxCost);
            int purcahse = skillUpgradeMaxCost;
            if (purcahse > 0) {
                int money_type = (int)GlobalDef.MoneyType.MONEY_GOLD;
                AndroidScript.instance.onPurchase("升级技能", money_type.ToString(), purcahse.ToString());
            }

            SkillItem _skillItem = m_curSelectItem.data;
            // The gain is the planned level minus the current level, and it is handed to
            // UpgradeSkillData as the number of levels to add.
            int _addLvlNum = skillUpgradeMaxLevel - _skillItem.level;
            UpgradeSkillData(_skillItem, m_curSelectItem.skillType, _addLvlNum);

            if (efSkillUpdate == null) {
                efSkillUpdate = PrefabManager.Instance().Spawn("prb_ef_UI_zhuangbeishengji03");
            }
            efSkillUpdate.position = m_curSelectItem.GetIconWorldPos();
            SafeGameObject.SetActiveSafe(efSkillUpdate.gameObject, true);
            m_curSelectItem.Refresh();

            RefreshDetailCard(m_curSelectItem, m_curSkillDataType);
            UpdateButtons(m_curSelectItem, m_curSkillDataType);
        }
    }

    /// <summary>
    /// Walks up level by level from the current level and adds each gold price while the next level
    /// stays at or below the hero's level, the table is not at max, the price is above 0, and the
    /// running total stays affordable.
    /// </summary>
    private void ComputerNormalSkillUpgradeMax(SkillItem _skillItem) {
        skillUpgradeMaxLevel = _skillItem.level;
        skillUpgradeMaxCost = 0;
        bSkillUpgradeSuccess = true;

        HeroData heroData = HeroManager.instance.getMainHero();
        int heroMaxLvl = heroData.level;
        if (_skillItem.level >= heroMaxLvl) {
            bSkillUpgradeSuccess = false;
            return;
        }

        int i_templateId = _skillItem.templateID;
        int i_cur_SkillLvl = _skillItem.level;

        int i_mySliver = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);

        int i_costSliver = 0;

        CostParam skillPriceData = SkillUpgradeCostData.GetData(i_templateId, i_cur_SkillLvl);
        int i_curCostSliver = skillPriceData.money1;
        // Example: skill at 3, hero at 5, 300 gold, prices 100 at level 3 and 150 at level 4. Step
        // one gives level 4 and 100 spent; step two gives level 5 and 250 spent; level 6 would
        // pass the hero, so the plan is level 5 for 250. A diamond-only price (money1 = 0) stops
        // the walk at once.
        while (!skillPriceData.IsMax() && i_cur_SkillLvl + 1 <= heroMaxLvl && i_curCostSliver > 0 && i_costSliver + i_curCostSliver <= i_mySliver) {
            
            i_cur_SkillLvl++;

            i_costSliver += i_curCostSliver;

            skillPriceData = SkillUpgradeCostData.GetData(i_templateId, i_cur_SkillLvl);
            i_curCostSliver = skillPriceData.money1;

        }

        skillUpgradeMaxLevel = i_cur_SkillLvl;
        skillUpgradeMaxCost = i_costSliver;
        // With no level gained, the flag is false and the cost stays 0.
        if (i_cur_SkillLvl == _skillItem.level) {
            bSkillUpgradeSuccess = false;
        }

    }

    /// <summary>
    /// Points the equip panel back at this controller before opening it at the selected item's
    /// position.
    /// </summary>
    public void OnBtnEquipClick() {
        // Make sure current item is visiable for the pop up window from.
        if (uiSkillList != null) {
            uiSkillList.MakeSureItemInView(m_curSelectItem);
        }

        if (uiSkillEquip != null) {
            uiSkillEquip.uiMng = this;
            uiSkillEquip.Show(m_curSelectItem.data, m_curSelectItem.GetWorldPos());
        }
    }

    /// <summary>
    /// Sets the label straight to the main hero's current fight value, with no animation.
    /// </summary>
    private void UpdateFightNum() {
        if (m_fightNum != null) {
            HeroData heroData = MonoInstancePool.getInstance<HeroManager>().getMainHero();
            int fightNum = heroData.calcFight();
            m_fightNum.text = fightNum.ToString();
        }
    }

    /// <summary>
    /// Each tab handler switches which selected or unselected button sprite is active and reloads
    /// the list for its type; the hero and training tabs also apply their camera preset.
    /// </summary>
    public void OnBtnNormalClick() {
        SafeGameObject.SetActiveSafe(m_btnNormalSelect, true);
        SafeGameObject.SetActiveSafe(m_btnNormalUnselect, false);
        SafeGameObject.SetActiveSafe(m_btnGestureSelect, false);
        SafeGameObject.SetActiveSafe(m_btnGestureUnselect, true);
        SafeGameObject.SetActiveSafe(m_btnTrainningSelect, false);
        SafeGameObject.SetActiveSafe(m_btnTrainningUnselect, true);
        if (uiSkillList != null) {
            uiSkillList.RefreshSkillByType(SkillUpgradeDataSource.SkillDataType.HeroSkill);
        }
        SetRenderTextureCamera(SkillUpgradeDataSource.SkillDataType.HeroSkill);
    }

    public void OnBtnGestureClick() {
        SafeGameObject.SetActiveSafe(m_btnNormalSelect, false);
        SafeGameObject.SetActiveSafe(m_btnNormalUnselect, true);
        SafeGameObject.SetActiveSafe(m_btnGestureSelect, true);
        SafeGameObject.SetActiveSafe(m_btnGestureUnselect, false);
        SafeGameObject.SetActiveSafe(m_btnTrainningSelect, false);
        SafeGameObject.SetActiveSafe(m_btnTrainningUnselect, true);
        if (uiSkillList != null) {
            uiSkillList.RefreshSkillByType(SkillUpgradeDataSource.SkillDataType.SpecialSkill);
        }

    }

    public void OnBtnTrainningClick() {
        SafeGameObject.SetActiveSafe(m_btnNormalSelect, false);
        SafeGameObject.SetActiveSafe(m_btnNormalUnselect, true);
        SafeGameObject.SetActiveSafe(m_btnGestureSelect, false);
        SafeGameObject.SetActiveSafe(m_btnGestureUnselect, true);
        SafeGameObject.SetActiveSafe(m_btnTrainningSelect, true);
        SafeGameObject.SetActiveSafe(m_btnTrainningUnselect, false);
        if (uiSkillList != null) {
            uiSkillList.RefreshSkillByType(SkillUpgradeDataSource.SkillDataType.TrainningSkill);
        }
        SetRenderTextureCamera(SkillUpgradeDataSource.SkillDataType.TrainningSkill);

    }

    /// <summary>
    /// Pass-through lookups into the skill list and the equip panel; each one needs that component
    /// to be assigned.
    /// </summary>
    public Transform GetSkillItemWorldPos(int idx) {
        return uiSkillList.GetSkillItemWorldPos(idx);
    }

    public Transform GetSkillItemWorldPosByID(int _id) {
        return uiSkillList.GetSkillItemWorldPosByID(_id);
    }

    public Transform GetEquipSkillItem(int idx) {
        return uiSkillEquip.GetEquipSkillItem(idx);
    }

    /// <summary>
    /// Only a rise is animated: the effect is toggled off and on to restart it, the tick counter is
    /// reset, any running count is cancelled, and addFightNum is scheduled every 0.01 s alongside
    /// the FightNum popup. A drop or no change just writes the new value.
    /// </summary>
    private void PlayFightNumEffect(int oldFightNum, int newFightNum) {
        if (oldFightNum < newFightNum) {
            if (fightEffect.gameObject != null) {
                SafeGameObject.SetActiveSafe(fightEffect.gameObject, false);
                SafeGameObject.SetActiveSafe(fightEffect.gameObject, true);
            }
            speed = (newFightNum - oldFightNum) / 50;
            if (speed < 1) {
                speed = 1;
            }
            times = 0;
            CancelInvoke("addFightNum");
            InvokeRepeating("addFightNum", 0, 0.01f);

            Transform t = UIManager.instance.show("FightNum");
            if (t != null) {
                FightChange change = t.GetComponent<FightChange>();
                if (change != null) {
                    change.beginAni(oldFightNum, newFightNum);
                }
            }
        }
        else {
            UpdateFightNum();
        }

    }

    /// <summary>
    /// Used by the training path, where the level is already stored, so the value before the
    /// property refresh is the old fight power.
    /// </summary>
    private void refreshFightNum() {
        HeroData heroData = MonoInstancePool.getInstance<HeroManager>().getMainHero();
        oldFightNum = heroData.calcFight();

        heroData.refreshProperty();

        newFightNum = heroData.calcFight();
        PlayFightNumEffect(oldFightNum, newFightNum);

    }

    /// <summary>
    /// Each tick adds exactly 1 to the shown value, and the 50th tick jumps to the target. Example:
    /// 1000 to 1200 shows 1001 to 1049 over 49 ticks, then 1200. For 1000 to 1010 it reaches 1010
    /// on the 10th tick and stops on the 11th.
    /// </summary>
    public void addFightNum() {
        times++;
        if (times >= 50) {
            m_fightNum.text = "" + newFightNum;
            oldFightNum = newFightNum;
            CancelInvoke("addFightNum");
            return;
        }

        // Counting stops without a final update if either value is not positive.
        if ((oldFightNum <= 0) || (newFightNum <= 0)) {
            CancelInvoke("addFightNum");
            return;
        }
        if (oldFightNum < newFightNum) {
            oldFightNum++;
            m_fightNum.text = "" + oldFightNum;
        }
        else {
            CancelInvoke("addFightNum");
        }
    }

    /// <summary>
    /// Both upgrade-button dots follow the selected item's new-message state. Each tab dot is
    /// hidden while its tab is the active one, and otherwise shows whether that type has new
    /// messages.
    /// </summary>
    private void UpdateRedDot() {
        bool bShow = false;
        if (m_curSelectItem != null) {
            bShow = m_curSelectItem.HasShownNewMsg();
            if (m_btnNormalUpgradeRedDot != null) {
                SafeGameObject.SetActiveSafe(m_btnNormalUpgradeRedDot, bShow);
            }
            if (m_btnGestureUpgradeRedDot != null) {
                SafeGameObject.SetActiveSafe(m_btnGestureUpgradeRedDot, bShow);
            }
        }
        if (m_btnNormalRedDot != null) {
            if (uiSkillList.curSkillType == SkillUpgradeDataSource.SkillDataType.HeroSkill) {
                SafeGameObject.SetActiveSafe(m_btnNormalRedDot, false);
            }
            else {
                bShow = uiSkillList.CheckSkillNewMsg(SkillUpgradeDataSource.SkillDataType.HeroSkill);
                SafeGameObject.SetActiveSafe(m_btnNormalRedDot, bShow);
            }
        }
        if (m_btnGestureRedDot != null) {
            if (uiSkillList.curSkillType == SkillUpgradeDataSource.SkillDataType.SpecialSkill) {
                SafeGameObject.SetActiveSafe(m_btnGestureRedDot, false);
            }
            else {
                bShow = uiSkillList.CheckSkillNewMsg(SkillUpgradeDataSource.SkillDataType.SpecialSkill);
                SafeGameObject.SetActiveSafe(m_btnGestureRedDot, bShow);
            }
        }
    }
}
