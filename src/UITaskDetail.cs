/*
 * Detail panel for one fortress task that shows its description, level limit, success chance,
 * assigned hero slots and requirement icons, and chooses between the start and quick buttons.
 * UpdateUI is the entry point: it rebuilds everything through UpdateBase and UpdateLimit, and when
 * the task has finished it hides itself and hands the task to DetailFinishWindow. Other components
 * request a rebuild by setting needUpdate, which Update acts on only while the panel is active.
 * Leaving the panel or switching tasks calls ResetHero(false) on the previous task.
 */
using UnityEngine;

public class UITaskDetail : MonoBehaviour {
    public UISprite[] Heros;
    public UILabel[] LabelNoHero;
    public UISprite[] Skills;
    public UILabel LabelDesc;
    public UILabel LabelPercent;
    public UILabel LabelLevelLimit;
    public GameObject StartButton;
    public GameObject QuickButton;
    public GameObject ProcessIcon;
    public GameObject DetailFinishWindow;

    public UITable TaskTable; 

    /// <summary>
    /// Sprite names for each requirement category, indexed by requirement id; entry 0 is a
    /// placeholder because id 0 means no requirement. The TW array differs in one entry and is used
    /// when the current language is TW.
    /// </summary>
    private string[] spriteNameType1 = { " ", "wei", "shu", "wu", "qun" };
    private string[] spriteNameType1_TW = { " ", "wei", "shu", "wu_TW", "qun" };
    private string[] spriteNameType2 = { " ", " ", "cike", "mengshi", "qiangke", "sheshou", "moushi" };
    private string[] spriteNameType3 = { "", "nan", "nv" };
    private string[] spriteNameType4 = { " ", "anying", "kuangzhan", "zhinang", "jiangxin" };

    /// <summary>
    /// Text keys for the same categories and ids, looked up in the default language.
    /// </summary>
    private string[] descType1 = { " ", "UI_TEXT_NEED_WEI_GENERAL", "UI_TEXT_NEED_SHU_GENERAL", "UI_TEXT_NEED_WU_GENERAL", "UI_TEXT_NEED_QUN_GENERAL" };
    private string[] descType2 = { " ", " ", "UI_TEXT_NEED_ASSASSIN_GENERAL", "UI_TEXT_NEED_BRAVEWARRIOR_GENERAL", "UI_TEXT_NEED_SPEAR_GENERAL", "UI_TEXT_NEED_ARCHER_GENERAL", "UI_TEXT_NEED_ADVISER_GENERAL" };
    private string[] descType3 = { "", "UI_TEXT_NEED_MALE_GENERAL", "UI_TEXT_NEED_FEMALE_GENERAL" };
    private string[] descType4 = { " ", "UI_TEXT_NEED_STEALTH_GENERAL", "UI_TEXT_NEED_1VS100_GENERAL", "UI_TEXT_NEED_ADVICE_GENERAL", "UI_TEXT_NEED_BUILD_GENERAL" };

    public GameObject ParticleObj;

    /// <summary>
    /// Set by hero cells and by OnDisable, and cleared after each rebuild.
    /// </summary>
    public bool needUpdate = false;
    public int taskId;

	// Use this for initialization
	void Start () {
       
	}

    void OnDisable() {
        FortressTask task = FortressTaskManager.instance.GetTask(taskId);
        if (task != null)
        {
            task.ResetHero(false);
        }
        // Forces a rebuild the next time the panel is active, since its heroes were just reset.
        needUpdate = true;
    }

    // Update is called once per frame
	void Update () {
	   if(gameObject.activeSelf && needUpdate){
        UpdateUI(taskId);
        needUpdate = false;
       }
	}

    public void UpdateUI(int id) {
        // Switching to a different task releases the heroes assigned to the old one.
        if (taskId != id && FortressTaskManager.instance.GetTask(taskId) != null)
        {
            FortressTaskManager.instance.GetTask(taskId).ResetHero(false);
        }
        taskId = id;
        FortressTask task = FortressTaskManager.instance.GetTask(id);
        if (task == null) {
            return;
        }

        // UpdateBase runs first and sets the start and quick buttons; the status switch below may
        // then hide them.
        UpdateBase(task);
        switch (task.currentStatus) {
            case FortressTaskStatus.New:
                SafeGameObject.SetActiveSafe(ProcessIcon, false);
                break;
            case FortressTaskStatus.InProgress:
                SafeGameObject.SetActiveSafe(StartButton, false);
                SafeGameObject.SetActiveSafe(QuickButton, false);
                SafeGameObject.SetActiveSafe(ProcessIcon, true);
                break;
            case FortressTaskStatus.Success:
            case FortressTaskStatus.Fail:
                // A finished task moves the finish window under this panel's parent at a fixed
                // offset, hides this panel, repositions the task table and lets the finish window
                // show the result.
                if (gameObject.activeSelf) {
                    DetailFinishWindow.transform.parent = transform.parent;
                    DetailFinishWindow.transform.localPosition = new Vector3(0, -39, 0);
                    SafeGameObject.SetActiveSafe(gameObject, false);
                    SafeGameObject.SetActiveSafe(DetailFinishWindow, true);
                    TaskTable.repositionNow = true;
                    DetailFinishWindow.GetComponent<UIDetailFinish>().UpdateUI(taskId);
                }
                break;
        }

    }

    private void UpdateBase(FortressTask task) { 
        LabelDesc.text = task.description;
        HeroData mainHero = HeroManager.instance.getMainHero();
        if (mainHero != null)
        {
            LabelLevelLimit.text = "" + task.limitLevel;
        }
        string textDes = TextDataManager.GetText("UI_TEXT_FORTRESS_SUCCESS_PROBABILITY", null, TextDataManager.LANGUAGE.DEFAULT);
        LabelPercent.text = string.Format(textDes, task.passPercent);
        // A success chance of zero or less shows the quick button in place of the start button.
        if (task.passPercent <= 0) {
            SafeGameObject.SetActiveSafe(QuickButton, true);
            SafeGameObject.SetActiveSafe(StartButton, false);
        }
        else
        {
            SafeGameObject.SetActiveSafe(QuickButton, false);
            SafeGameObject.SetActiveSafe(StartButton, true);
        }

        // Slot i shows the hero in activeHeroIds[i], where -1 means empty; the slot's
        // CancelTaskHero receives the same id, including -1.
        for (int i = 0; i < task.limitHeroCount; i++)
        {
            Heros[i].transform.parent.gameObject.GetComponent<CancelTaskHero>().heroId = task.activeHeroIds[i];
            if (task.activeHeroIds[i] == -1)
            {
                Heros[i].spriteName = string.Empty;
                SafeGameObject.SetActiveSafe(LabelNoHero[i].gameObject, true);
            }
            else
            {

                HeroData hero = HeroManager.instance.getHeroByGuid(task.activeHeroIds[i]);
                if (hero != null)
                {
                    // A guid with no matching hero leaves the icon blank but still hides the
                    // empty-slot label.
                    Heros[i].spriteName = hero.icon;
                }
                else
                    Heros[i].spriteName = string.Empty;
                SafeGameObject.SetActiveSafe(LabelNoHero[i].gameObject, false);
            }


        }

        UpdateLimit();

    }

    private void UpdateLimit() {
        FortressTask task = FortressTaskManager.instance.GetTask(taskId);
        int max = Skills.Length;
        string[] spriteNames = new string[4];
        string[] descs = new string[4];
        int currentNum = 0;
        bool bFit = false;
        // The first pass packs non-zero requirements to the front; with limitSkillIds {0, 3, 0,
        // 2}, slot 0 gets spriteNameType2[3] and slot 1 gets spriteNameType4[2].
        for (int i = 0; i < max; i++)
        {
            if (task.limitSkillIds[i] == 0) {
                continue;
            }
            spriteNames[currentNum] = GetLimitName(i, task.limitSkillIds[i]);
             descs[currentNum] = GetLimitDesc(i, task.limitSkillIds[i]);
            currentNum++;
        }
        // The second pass shows the packed slots with their description and fit marker and hides
        // the rest.
        for (int i = 0; i < max; i++)
        {
            if (i < currentNum)
            {
                Skills[i].spriteName = spriteNames[i];
                SafeGameObject.SetActiveSafe(Skills[i].gameObject, true);
                UILimit limit = Skills[i].gameObject.GetComponent<UILimit>();
                limit.desc = descs[i];
                limit.CloseDesc();
                bFit = (task.limitSkillFits[i] > 0) ? true : false;
                limit.SetFit(bFit);
            }
            else {
                SafeGameObject.SetActiveSafe(Skills[i].gameObject, false);
            }
        }

    
    }

    private string GetLimitName(int index, int nameId) {
        // The requirement's position picks the array: 0 uses type1 or its TW variant, 1 uses
        // type2, 2 uses type3 and 3 uses type4; any other position yields an empty name.
        switch (index)
        {
            case 0:
                if (TextDataManager.IsCurrentLanguageTW())
                {
                    return spriteNameType1_TW[nameId];
                }
                return spriteNameType1[nameId];
            case 1:
                return spriteNameType2[nameId];
            case 2:
                return spriteNameType3[nameId];
            case 3:
                return spriteNameType4[nameId];
        }
        return string.Empty;
    }

    private string GetLimitDesc(int index, int descId) {
        string descKey = string.Empty;
        switch (index)
        {
            case 0:
                descKey = descType1[descId];
                break;
            case 1:
                descKey = descType2[descId];
                break;
            case 2:
                 descKey = descType3[descId];
                break;
            case 3:
                 descKey = descType4[descId];
                break;
        }
        // For a position beyond 3 the key is still empty when it is looked up.
        return TextDataManager.GetText(descKey, null, TextDataManager.LANGUAGE.DEFAULT);
    
    }

    public void OnClick() {
        // Starts the task, plays the start effect, then rebuilds; for an in-progress task the
        // rebuild hides both buttons and shows the progress icon.
        FortressTaskManager.instance.StartTask(taskId);
        StartParticle();
        UpdateUI(taskId);
    }

    public void QuickSelect(){ 
        
    }

    public void StartParticle() {
        SafeGameObject.SetActiveSafe(StartButton, false);
        // The effect is instantiated, then parented under this panel at the progress icon's local
        // position.
        GameObject clone = (GameObject)Instantiate(ParticleObj, Vector3.zero, Quaternion.identity);
        Transform tf = clone.transform;
        tf.parent = transform;
        tf.localPosition = ProcessIcon.transform.localPosition;
        SafeGameObject.SetActiveSafe(clone, true);


    }

}
