/*
 * Drives the hero detail screen: on enable it switches to the render-texture camera, loads the
 * main hero from HeroManager, and fills level, experience, fight power, eight property labels,
 * four skill icons and the medicine counts. Experience gains go through the child ProcessBarAni,
 * whose callbacks come back here: changeNotify writes each animated value into hero.exp, levelUp
 * restarts the bar and starts count-up animations, and finishAddExp saves the hero. Count-ups are
 * InvokeRepeating ticks that step the old* fields toward the new* fields. A static instance set in
 * Start lets MedicineInfo reach this screen, and on disable any undrained bar experience is folded
 * into the hero and every tick is cancelled.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroSysUIManager : MonoBehaviour
{
    public Transform GuideLvUpBtn;
    public Transform GuideEatExpBtn;
    public Transform GuideCloseBtn;
    public UILabel playerID;
    /// <summary>
    /// Assigned in Start; MedicineInfo and the static helper reach the screen through it, so it
    /// stays null until the first Start has run.
    /// </summary>
    public static HeroSysUIManager instance;
    public UISkillIcon[] skillIcons;
    public UILabel fightPower;
    public UILabel level;
    public UILabel exp;
    public UIProgressBar levelBar;
    /// <summary>
    /// Child animator of levelBar; it is fetched again in refresh, levelUp and addExp before use.
    /// </summary>
    ProcessBarAni process;
    public UILabel[] propertyNames;
    public UILabel[] propertyNums;
    public UILabel[] haveMedicineNum;
    public UISprite[] haveMedicineIcon;

    public Transform FightEffect;
    public Transform HeroEffect;

    /// <summary>
    /// Experience required for the current level, which is also the denominator of the exp label
    /// that changeNotify redraws.
    /// </summary>
    ObscuredInt needMaxExp = 0;
    ObscuredInt curExp = 0;

    public EquipListUI equipList;

    public Hero heroModel;

    public EquipInfoUI equipInfoWindow;
    public SkillInfoUI skillInfoWindow;
    public ExpItemBagUI ExpBagWindow;

    public MedicineInfo MedicineInfo;

    public Transform skillInfoArrow;

    public int curShowEquipTemplateID;
    /// <summary>
    /// Marker of the open skill slot: 1001 to 1004 for slots 0 to 3, or 0 for none; the clickSkill
    /// methods toggle on it.
    /// </summary>
    public int curShowSkillTemplateID;

    [SerializeField]
    private GameObject ef_expBar;

    /// <summary>
    /// Passed to EqptCtrl when the equipment panel is opened.
    /// </summary>
    public GlobalDef.EquipmentTpye curShowEquipType;

    public ObscuredInt targetExp;

    /// <summary>
    /// Does nothing when no screen instance exists yet or the effect object is not assigned.
    /// </summary>
    public static void ShowExpBarEffect(bool bShow)
    {
        if (instance != null)
        {
            if (instance.ef_expBar)
                instance.ef_expBar.SetActiveSafe(bShow);
        }
    }

	// Use this for initialization
	void Start () {
        instance = this;
        process = levelBar.GetComponentInChildren<ProcessBarAni>();

        // The localized text is a format string that takes the player guid as argument {0}.
        string txt = TextDataManager.GetText("UI_TEXT_PLAYER_UID");
        playerID.text = string.Format(txt, UserData.instance.guid);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnEnable()
    {
        // The cameras are switched before refresh so the hero model renders into the texture
        // camera; heroModel must be set before refresh, which writes its template and weapon.
        UIManager.ResumeRenderTextureCamera();
        UIManager.HideMainCamera();
        heroModel = PlayerUI.Instance.myPlayer;
        refresh();

        UICurrencyManager.ShowRightVisble(false);

        PlayerUI player = (PlayerUI)FindObjectOfType(typeof(PlayerUI));
        if (player != null) {
            player.showPlatform();
        }

        if (GeneralShowUI.instance != null)
        {
            GeneralShowUI.instance.hideGeneral();
            GeneralShowUI.instance.hideScene();
        }
    }

    void OnDisable()
    {
        // On application quit the teardown is skipped entirely.
        if (GlobalData.bAppQuit)
            return;
        UIManager.ResumeMainCamera();
        MainMenuManager.Back2MainMenu();

        UICurrencyManager.ShowRightVisble(true);

        // If getInstance still yields null, the experience and effect cleanup below is skipped.
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        if (hMa == null)
            return;
        HeroData hero = hMa.getMainHero();
        // Experience queued in the bar but not yet animated is added to the hero so closing
        // mid-animation keeps it; e.g. 300 queued with hero.exp 1200 gives 1500, after which
        // checkLevelUp can raise the level.
        hero.exp = hero.exp + process.targetValue;
        process.targetValue = 0;
        hero.checkLevelUp();

        // Stops the count-up ticks started by PlayFightNumEffect and levelUp so they stop writing
        // labels once the screen is hidden.
        CancelInvoke("addNum");
        CancelInvoke("addAtkNum");
        CancelInvoke("addLifeNum");
        CancelInvoke("addDefNum");

        UIManager.instance.hide("FightNum");

        if (FightEffect != null)
            FightEffect.gameObject.SetActiveSafe(false);
        if (HeroEffect != null)
            HeroEffect.gameObject.SetActive(false);

        PlayerUI player = (PlayerUI)FindObjectOfType(typeof(PlayerUI));
        if (player != null) {
            player.hidePlatform();
        }

        if (GeneralShowUI.instance != null)
            GeneralShowUI.instance.showScene();
    }

    /// <summary>
    /// Rebuilds the whole screen from the main hero; hero.refreshProperty runs first so exp, fight
    /// power and properties are current.
    /// </summary>
    void refresh() {
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        hero.refreshProperty();

        heroModel.templateID = hero.templateID;
        heroModel.setStandAni();
        heroModel.setWeapon(hero, 8, true);

        equipList.refresh();

        needMaxExp = hero.GetLevelExp(hero.level);
        curExp = hero.exp;

        level.text = string.Format("Lv{0}", hero.level);
        exp.text = string.Empty + curExp + "/" + needMaxExp;
        fightPower.text = string.Empty + hero.calcFight();

        // 同步进度条经验
        process = levelBar.GetComponentInChildren<ProcessBarAni>();
        process.setValue(curExp, needMaxExp);
        // Delegates are assigned rather than added, so each refresh leaves the bar with a single
        // handler of each kind.
        process.levelUpDelegate = new ProcessBarAni.LevelUpDelegate(levelUp);
        process.changeNotify = new ProcessBarAni.valueChange(changeNotify);
        process.finish = new ProcessBarAni.finished(finishAddExp);

        refreshProperty();

        // Slots 0 to 3 map to skill indices and an empty slot hides its icon; skillIcons needs at
        // least four entries.
        for (int i = 0; i < 4; i++)
        {
            SkillItem skill = hero.getSkillByIdx(i);
            if (skill != null)
            {
                skillIcons[i].gameObject.SetActiveSafe(true);
                skillIcons[i].SetIcon(skill.data.icon);
            }
            else
            {
                skillIcons[i].gameObject.SetActiveSafe(false);
            }
            skillIcons[i].SetSelect(false);
        }
        hideSubWindow();
        // If the marker is already 1001 from an earlier visit, this call toggles slot 0 off
        // instead of opening it.
        clickSkill_1();

        refreshMedicineNum();
    }

    /// <summary>
    /// Label order is 0 life, 1 attack, 2 crit, 3 dodge, 4 hit, 5 defense, 6 anti-crit, 7
    /// anti-dodge; ratio stats are shown times 100 with one decimal, e.g. 0.1234 becomes 12.3%.
    /// </summary>
    public void refreshProperty()
    {
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        hero.refreshProperty();

        // getAddProNum indices 0, 1, 2 are attack, defense and life here; a positive amount is
        // split out in green, e.g. life 1250 with 50 added shows "1200 [00FF00](+50)[-]".
        int addAtkNum = UserData.instance.getAddProNum(0);
        int addDefNum = UserData.instance.getAddProNum(1);
        int addLifeNum = UserData.instance.getAddProNum(2);

        float life = hero.getMaxPro(HeroPro.LIFE);
        if (addLifeNum > 0)
            propertyNums[0].text = string.Empty + System.Math.Round(life - addLifeNum, 0) + " [00FF00](+" + addLifeNum + ")[-]";
        else
            propertyNums[0].text = string.Empty + System.Math.Round(life, 0);

        // Attack and defense are shown with 100 added to the stored value, the same offset levelUp
        // uses in its snapshots.
        float atk = hero.getMaxPro(HeroPro.ATK) + 100;
        if (addAtkNum > 0)
            propertyNums[1].text = string.Empty + System.Math.Round(atk - addAtkNum, 0) + " [00FF00](+" + addAtkNum + ")[-]";
        else
            propertyNums[1].text = string.Empty + System.Math.Round(atk, 0);

        float critLevel = hero.getMaxPro(HeroPro.CRITLEVEL) * 100;
        propertyNums[2].text = string.Empty + System.Math.Round(critLevel, 1) + "%";

        float dodgeLevel = hero.getMaxPro(HeroPro.DODGELEVEL) * 100;
        propertyNums[3].text = string.Empty + System.Math.Round(dodgeLevel, 1) + "%";

        float hitLevel = hero.getMaxPro(HeroPro.HITLEVEL);
        propertyNums[4].text = string.Empty + System.Math.Round(hitLevel, 0);

        float def = hero.getMaxPro(HeroPro.DEF) + 100;
        if (addDefNum > 0)
            propertyNums[5].text = string.Empty + System.Math.Round(def - addDefNum, 0) + " [00FF00](+" + addDefNum + ")[-]";
        else
            propertyNums[5].text = string.Empty + System.Math.Round(def, 0);

        float anticritLevel = hero.getMaxPro(HeroPro.ANTICRIT) * 100;
        propertyNums[6].text = string.Empty + System.Math.Round(anticritLevel, 1) + "%";

        float antitdodgeLevel = hero.getMaxPro(HeroPro.ANTIDODGE) * 100;
        propertyNums[7].text = string.Empty + System.Math.Round(antitdodgeLevel, 1) + "%";
    }

    public void HideAllEquipSelect() {
        equipList.HideAllSelect();
    }

    public void hideEquipInfoWindow() {
        equipInfoWindow.gameObject.SetActiveSafe(false);
        HideAllEquipSelect();
    }

    public void showEquipInfoWindow() {
        hideSubWindow();
        equipInfoWindow.gameObject.SetActiveSafe(true);
    }

    public void hideSkillInfoWindow() {
    }

    public void showSkillInfoWindow() {
        hideSubWindow();
        skillInfoWindow.gameObject.SetActiveSafe(true);
    }

    /// <summary>
    /// Works as a toggle: an open bag is closed, otherwise the other sub-windows close and the bag
    /// opens.
    /// </summary>
    public void showExpBagWindow() {
        if (ExpBagWindow.gameObject.activeSelf) {
            ExpBagWindow.gameObject.SetActiveSafe(false);
        }
        else {
            hideSubWindow();
            ExpBagWindow.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the medicine, equipment and bag panels and clears skill and equipment highlights; it
    /// does not close the skill window or reset curShowSkillTemplateID.
    /// </summary>
    public void hideSubWindow() {
        MedicineInfo.gameObject.SetActive(false);
        equipInfoWindow.gameObject.SetActiveSafe(false);
        ExpBagWindow.gameObject.SetActive(false);

        for (int i = 0; i < 4; i++)
        {
            skillIcons[i].SetSelect(false);
        }

        HideAllEquipSelect();
    }

    /// <summary>
    /// A second click on the same slot clears the marker; otherwise sub-windows close and slot 0 is
    /// shown. clickSkill_2 to clickSkill_4 follow the same pattern with their own marker and index.
    /// </summary>
    public void clickSkill_1() {
        if (curShowSkillTemplateID == 1001) {
            curShowSkillTemplateID = 0;
            hideSkillInfoWindow();
        }
        else {
            hideSubWindow();
            showSkillInfo(0);
            curShowSkillTemplateID = 1001;
        }
    }

    public void clickSkill_2() {
        if (curShowSkillTemplateID == 1002) {
            curShowSkillTemplateID = 0;
            hideSkillInfoWindow();
        }
        else {
            hideSubWindow();
            showSkillInfo(1);
            curShowSkillTemplateID = 1002;
        }
    }

    public void clickSkill_3() {
        if (curShowSkillTemplateID == 1003) {
            curShowSkillTemplateID = 0;
            hideSkillInfoWindow();
        }
        else {
            hideSubWindow();
            showSkillInfo(2);
            curShowSkillTemplateID = 1003;
        }
    }

    public void clickSkill_4() {
        if (curShowSkillTemplateID == 1004) {
            curShowSkillTemplateID = 0;
            hideSkillInfoWindow();
        }
        else {
            hideSubWindow();
            showSkillInfo(3);
            curShowSkillTemplateID = 1004;
        }
    }

    /// <summary>
    /// Moves the arrow 118 units per slot from x 148.6, e.g. idx 2 gives 384.6, then opens the
    /// skill window and fills it, closing it again when the slot has no skill.
    /// </summary>
    void showSkillInfo(int idx) {
        Vector3 pos = skillInfoArrow.transform.localPosition;
        pos.x = 148.6f;
        pos.x += (idx * 118);
        skillInfoArrow.transform.localPosition = pos;

        skillIcons[idx].SetSelect(true);

        skillInfoWindow.gameObject.SetActive(true);
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        SkillItem skill = hero.getSkillByIdx(idx);

        if (skill != null)
        {
            skillInfoWindow.refresh(skill);
        }
        else
        {
            skillInfoWindow.gameObject.SetActiveSafe(false);
        }
    }

    public void PlayFightNumEffect(int _oldFightNum, int _newFightNum) {
        // Only an increase plays; an equal or lower fight power shows nothing. addNum then steps
        // the label by 1, requested every 0.005 s.
        if (_oldFightNum < _newFightNum) {
            oldFightNum = _oldFightNum;
            newFightNum = _newFightNum;
            showLevelUpEffect();
            CancelInvoke("addNum");
            InvokeRepeating("addNum", 0f, 0.005f);

            // The FightNum panel receives the same old and new values for its own animation.
            Transform act = UIManager.instance.show("FightNum");
            if (act != null) {
                FightChange fightChange = act.GetComponent<FightChange>();
                if (fightChange != null) {
                    fightChange.beginAni(oldFightNum, newFightNum);
                }
            }
        }
    }

    /// <summary>
    /// Called by the bar once its value reaches the max; reads the hero's current level and
    /// restarts the bar at 0 of that level's requirement.
    /// </summary>
    public void levelUp() {
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();

        process = levelBar.GetComponentInChildren<ProcessBarAni>();
        needMaxExp = hero.GetLevelExp(hero.level);
        process.setValue(0, needMaxExp);

        // Snapshots taken before and after hero.refreshProperty give the start and end values for
        // the count-up ticks, with the same +100 on attack and defense as refreshProperty.
        oldFightNum = hero.calcFight();
        oldLifeNum = hero.getMaxPro(HeroPro.LIFE);
        oldDefNum = hero.getMaxPro(HeroPro.DEF) + 100;
        oldAtkNum = hero.getMaxPro(HeroPro.ATK) + 100;

        hero.refreshProperty();

        newFightNum = hero.calcFight();
        newLifeNum = hero.getMaxPro(HeroPro.LIFE);
        newDefNum = hero.getMaxPro(HeroPro.DEF) + 100;
        newAtkNum = hero.getMaxPro(HeroPro.ATK) + 100;

        // Each tick adds 1 to its old value every 0.2 s until it reaches the new one, e.g. attack
        // 340 to 352 takes 12 ticks, about 2.4 s.
        InvokeRepeating("addAtkNum", 0f, 0.2f);
        InvokeRepeating("addLifeNum", 0f, 0.2f);
        InvokeRepeating("addDefNum", 0f, 0.2f);
        PlayFightNumEffect(oldFightNum, newFightNum);

        level.text = string.Format("Lv{0}", hero.level);
        exp.text = string.Empty + 0 + "/" + needMaxExp;

        // Saved at once here; finishAddExp saves again when the bar stops.
        hMa.saveMainHero();
        showLevelUpEffect();

        // Ratio stats are redrawn without animation and rounded to whole percent, unlike the one
        // decimal used by refreshProperty.
        float critLevel = hero.getMaxPro(HeroPro.CRITLEVEL) * 100;
        propertyNums[2].text = string.Empty + System.Math.Round(critLevel, 0) + "%";

        float dodgeLevel = hero.getMaxPro(HeroPro.DODGELEVEL) * 100;
        propertyNums[3].text = string.Empty + System.Math.Round(dodgeLevel, 0) + "%";

        float hitLevel = hero.getMaxPro(HeroPro.HITLEVEL);
        propertyNums[4].text = string.Empty + System.Math.Round(hitLevel, 0);

        float anticritLevel = hero.getMaxPro(HeroPro.ANTICRIT) * 100;
        propertyNums[6].text = string.Empty + System.Math.Round(anticritLevel, 0) + "%";

        float antitdodgeLevel = hero.getMaxPro(HeroPro.ANTIDODGE) * 100;
        propertyNums[7].text = string.Empty + System.Math.Round(antitdodgeLevel, 0) + "%";
    }

    public void finishAddExp() {
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        hMa.saveMainHero();
    }

    /// <summary>
    /// The bar's per-frame callback, so hero.exp follows the animated value and stays behind while
    /// amounts are queued; OnDisable adds what is left.
    /// </summary>
    public void changeNotify(int num) {
        HeroManager hMa = MonoInstancePool.getInstance<HeroManager>(true);
        HeroData hero = hMa.getMainHero();
        hero.exp = num;

        exp.text = string.Empty + hero.exp + "/" + needMaxExp;
    }

    public void valueChangeNotify() {
    }

    /// <summary>
    /// Queues experience on the bar, which animates it and reports back through changeNotify and
    /// levelUp.
    /// </summary>
    public void addExp(int num) {
        process = levelBar.GetComponentInChildren<ProcessBarAni>();
        process.addExp(num);
    }

    public void showEquipSysWindow() {
        UIManager.instance.hideAll();
        UnityEngine.Transform act = UIManager.instance.show("EquipmentPanel");
        EqptCtrl.instance.BtnEquipForHero(curShowEquipType);
    }

    // 显示升级特效
    public void showLevelUpEffect() {
        // Deactivating before activating restarts the effect objects even when they are already
        // on.
        if (FightEffect != null)
            FightEffect.gameObject.SetActiveSafe(false);
        if (HeroEffect != null)
            HeroEffect.gameObject.SetActive(false);

        if (FightEffect != null)
            FightEffect.gameObject.SetActiveSafe(true);
        if (HeroEffect != null)
            HeroEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Start and target values for the count-up ticks; each add* method moves its old value toward
    /// its new value by 1 per tick.
    /// </summary>
    int oldFightNum;
    int newFightNum;
    float oldLifeNum;
    float oldDefNum;
    float oldAtkNum;
    float newLifeNum;
    float newAtkNum;
    float newDefNum;
    /// <summary>
    /// Stops when either value is not positive or the start has caught up with the target.
    /// </summary>
    public void addNum()
    {
        Debug.LogError("addNum:" + oldFightNum + ", " + newFightNum);
        if (oldFightNum <= 0 || newFightNum <= 0) {
            CancelInvoke("addNum");
        }
        else
        {
            if (oldFightNum < newFightNum) {
                oldFightNum++;
                fightPower.text = string.Empty + oldFightNum;
            }
            else {
                CancelInvoke("addNum");
            }
        }
    }

    /// <summary>
    /// Float counter stepped by 1, so a fractional gap stops at the first value not below the
    /// target, e.g. 10.5 toward 12 shows 11.5 then 12.5. addLifeNum and addDefNum work the same on
    /// their own labels.
    /// </summary>
    public void addAtkNum() {

        if (oldAtkNum <= 0 || newAtkNum <= 0) {
            CancelInvoke("addAtkNum");
        }
        else
        {
            if (oldAtkNum < newAtkNum) {
                oldAtkNum++;
                propertyNums[1].text = string.Empty + oldAtkNum;
            }
            else {
                CancelInvoke("addAtkNum");
            }
        }
    }

    public void addLifeNum() {

        if (oldLifeNum <= 0 || newLifeNum <= 0) {
            CancelInvoke("addLifeNum");
        }
        else
        {
            if (oldLifeNum < newLifeNum) {
                oldLifeNum++;
                propertyNums[0].text = string.Empty + oldLifeNum;
            }
            else {
                CancelInvoke("addLifeNum");
            }
        }
    }

    public void addDefNum() {

        if (oldDefNum <= 0 || newDefNum <= 0) {
            CancelInvoke("addDefNum");
        }
        else
        {
            if (oldDefNum < newDefNum) {
                oldDefNum++;
                propertyNums[5].text = string.Empty + oldDefNum;
            }
            else {
                CancelInvoke("addDefNum");
            }
        }
    }

    /// <summary>
    /// Every label but the last is a stat medicine indexed as in getAddProNum; the last shows the
    /// experience medicine count. Once a type's add count reaches its maximum, its icon turns black
    /// and the parent's collider is disabled so it takes no clicks.
    /// </summary>
    public void refreshMedicineNum() {
        int medicineTypeCount = haveMedicineNum.Length;
        for (int i = 0; i < medicineTypeCount - 1; i++) {
            int addLifeNum = UserData.instance.getMaxNumByIdx(i);
            int addNum = UserData.instance.getAddProNum(i);
            if (addNum >= addLifeNum) {
                haveMedicineIcon[i].color = Color.black;
                haveMedicineIcon[i].transform.parent.collider.enabled = false;
            }
            haveMedicineNum[i].text = string.Empty + UserData.instance.haveMedicineNum[i];
        }
        haveMedicineNum[medicineTypeCount - 1].text = string.Empty + UserData.instance.GetExpMedicineCount(GlobalData.FUNCTION_EXP_MEDICINE_ID[0]);
    }

    void KMDebug()
    {
        HeroManager.instance.getMainHero().AddExp(500);
    }
}
