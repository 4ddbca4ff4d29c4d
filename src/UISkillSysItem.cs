/*
 * One entry in a skill list, showing a hero skill, a gesture-driven special skill or a training
 * slot. Each SetData variant records the kind and its data, then the matching refresh derives a
 * state from the main hero's level and cost tables and toggles labels, icons and background from
 * it. Clicks go to the SkillUpgradeController2 given by SetManager, which must be set before any
 * click. Refresh redraws using the recorded kind.
 */
using UnityEngine;

public class UISkillSysItem : MonoBehaviour {
    public bool bLock { get { return m_myState == _STATE.LOCK; } }
    public bool bStudy { get { return m_myState == _STATE.STUDY; } }
    /// <summary>
    /// True for any state with a level to show (level-locked, upgradable or maxed); it drives the
    /// level widget and the background.
    /// </summary>
    public bool bLevel { get { return bLevelLock || bNextLevel || bMaxLevel; } }
    public bool bLevelLock { get { return m_myState == _STATE.LEVEL_LOCK; } }
    public bool bNextLevel { get { return m_myState == _STATE.LEVEL_UPGRADE; } }
    public bool bMaxLevel { get { return m_myState == _STATE.MAX; } }

    public SkillItem data { get { return m_data; } }
    public SkillUpgradeDataSource.SkillDataType skillType { get { return m_skillType; } }
    public int trainningIdx { get { return m_trainningIdx; } }

    /// <summary>
    /// Only hero and special skills can reach LOCK, STUDY or LEVEL_LOCK; training slots are only
    /// MAX or LEVEL_UPGRADE.
    /// </summary>
    enum _STATE {
        LEVEL_UPGRADE, LEVEL_LOCK, STUDY, LOCK, MAX, COUNT
    }


    /// <summary>
    /// Background sprites: selected, unselected with a level, and disabled for locked or unlearned
    /// skills.
    /// </summary>
    const string UNSELECT_BG = "common_06";
    const string SELECT_BG = "common_06_1";
    const string DISABLE_SELECT_BG = "common_06_3";

    // structure
    _STATE m_myState;
    [SerializeField] UISprite bg;
    [SerializeField] GameObject checkMark;
    [SerializeField] UILabel skillName;
    [SerializeField] GameObject loadSign;
    [SerializeField] UISprite iconMask;
    [SerializeField] UISprite icon;
    [SerializeField] UILabel lockTxt;
    [SerializeField] GameObject skillLvl;
    [SerializeField] UILabel skillLvlNum;
    [SerializeField] GameObject study;
    [SerializeField] GameObject gesture;
    [SerializeField] UISprite gestureIcon;
    [SerializeField] GameObject newMsg;

    // data
    SkillUpgradeController2 m_mng;
    SkillItem m_data;
    SkillUpgradeDataSource.SkillDataType m_skillType;
    /// <summary>
    /// Used only when m_skillType is TrainningSkill; the other kinds use m_data instead.
    /// </summary>
    int m_trainningIdx;

    // public
    public void Hide() { SafeGameObject.SetActiveSafe(gameObject, false); }
    public void Show() { SafeGameObject.SetActiveSafe(gameObject, true); }
    public void SetWorldPos(Vector3 pos) { transform.position = pos; }
    public Vector3 GetWorldPos() { return transform.position; }
    public Vector3 GetIconWorldPos() { return icon.transform.position; }
    /// <summary>
    /// Deselecting uses the same rule as RefreshState: levelled skills get the normal background,
    /// and locked or unlearned ones the disabled background.
    /// </summary>
    public void SetSelect(bool bSel)
    {
        if (checkMark != null)
            SafeGameObject.SetActiveSafe(checkMark, bSel);
        if (bg != null)
            bg.spriteName = bSel ? SELECT_BG : bLevel ? UNSELECT_BG : DISABLE_SELECT_BG;
    }

    // 读秒中
    void SetLoaded(bool bLoad)
    {
        if (loadSign != null)
            SafeGameObject.SetActiveSafe(loadSign, bLoad);
    }

    public void SetManager(SkillUpgradeController2 mng) { m_mng = mng; }

    // data
    public void SetData(SkillItem data)
    {
        m_data = data;
        m_skillType = SkillUpgradeDataSource.SkillDataType.HeroSkill;
        RefreshNormal();
    }
    public void SetGestureData(SkillItem data)
    {
        m_data = data;
        m_skillType = SkillUpgradeDataSource.SkillDataType.SpecialSkill;
        // Special skills and training slots never show the equipped sign; only hero skills set it
        // from the data source.
        SetLoaded(false);
        RefreshGesture();
    }
    public void SetTrainningData(int idx)
    {
        m_trainningIdx = idx;
        m_skillType = SkillUpgradeDataSource.SkillDataType.TrainningSkill;
        SetLoaded(false);
        RefreshTrainning();
    }

    // click
    void OnClick()
    {
        // The controller receives both this item and its kind so it can branch on skillType.
        m_mng.OnSkillSelected(this, m_skillType);
    }

    // refresh
    public void Refresh()
    {
        switch (m_skillType) {
            case SkillUpgradeDataSource.SkillDataType.HeroSkill: RefreshNormal(); break;
            case SkillUpgradeDataSource.SkillDataType.SpecialSkill: RefreshGesture(); break;
            case SkillUpgradeDataSource.SkillDataType.TrainningSkill: RefreshTrainning(); break;
        }
    }
    void RefreshNormal()
    {
        // If a treasure maps the skill to a different id, the name and icon come from the static
        // skill table for that id; otherwise they come from the skill's own data.
        int skillId = TreasureManager.instance.GetTreasureSkill(m_data.templateID);
        if (skillId != m_data.templateID) {
            skillName.text = TextDataManager.GetStrFromStaticData(
                StaticSkill.Instance(),
                skillId,
                "name");
            icon.spriteName = StaticSkill.Instance().getStr(skillId, "icon");
        } else {
            skillName.text = m_data.data.name;
            icon.spriteName = m_data.data.icon;
        }

        // The equipped check uses the original template id, not the treasure-mapped one.
        bool eq = m_mng.DataSource.IsSkillEquiped(m_data.templateID);
        SetLoaded(eq);

        // Cost data for the current level supplies both the max check and the hero level needed
        // for the next upgrade.
        CostParam param = SkillUpgradeCostData.GetData(
            m_data.templateID, (int)m_data.level, true);
        HeroData main = MonoInstancePool.getInstance<HeroManager>(true, null).getMainHero();

        // 0. realm
        if (main.level < m_data.data.realm) {
            // Checks run in priority order, and the first match wins. A level 0 skill with realm
            // 30 on a level 20 hero is LOCK, not STUDY. A level 5 skill whose unlockLevel is 25 on
            // that hero is LEVEL_LOCK unless IsMax() holds.
            m_myState = _STATE.LOCK;
        } else if(m_data.level == 0) {
            // 1. study
            m_myState = _STATE.STUDY;
        } else if(param.IsMax()) {
            // 2. max
            m_myState = _STATE.MAX;
        } else if(main.level < param.unlockLevel) {
            m_myState = _STATE.LEVEL_LOCK;
        } else {
            m_myState = _STATE.LEVEL_UPGRADE;
        }

        // The requirement text is always formatted but only visible while locked.
        SafeGameObject.SetActiveSafe(lockTxt.gameObject, bLock);
        // state : need_unlock_level
        lockTxt.text = string.Format(TextDataManager.GetText(
                                        "UI_TEXT_NEED_UNLOCK_LEVEL",
                                        null,
                                        TextDataManager.LANGUAGE.DEFAULT),
                                     m_data.data.realm);


        SafeGameObject.SetActiveSafe(skillLvl, bLevel);
        skillLvlNum.text = m_data.level.ToString();
        SafeGameObject.SetActiveSafe(study, bStudy);
        // Hero skills never show the gesture icon.
        SafeGameObject.SetActiveSafe(gesture, false);

        RefreshState();
        RefreshNewMsg();
        // The upgrade marker survives only on equipped skills, so an unequipped hero skill always
        // ends up without it.
        if (!eq) SetNewMsg(false);
    }
    void RefreshGesture()
    {
        skillName.text = m_data.data.name;
        icon.spriteName = m_data.data.icon;

        CostParam param = SkillUpgradeCostData.GetData(m_data.templateID, (int)m_data.level, true);
        HeroData main = MonoInstancePool.getInstance<HeroManager>(true, null).getMainHero();

        if (main.level < m_data.data.realm) {
            m_myState = _STATE.LOCK;
        } else if (m_data.level == 0) {
            m_myState = _STATE.STUDY;
        } else if (param.IsMax()) {
            m_myState = _STATE.MAX;
        } else if (main.level < param.unlockLevel) {
            m_myState = _STATE.LEVEL_LOCK;
        } else {
            m_myState = _STATE.LEVEL_UPGRADE;
        }

        SafeGameObject.SetActiveSafe(lockTxt.gameObject, bLock);
        // state : need_unlock_level
        lockTxt.text = string.Format(TextDataManager.GetText(
                                        "UI_TEXT_NEED_UNLOCK_LEVEL",
                                        null,
                                        TextDataManager.LANGUAGE.DEFAULT),
                                     m_data.data.realm);

        SafeGameObject.SetActiveSafe(study, bStudy);
        SafeGameObject.SetActiveSafe(skillLvl, bLevel);
        skillLvlNum.text = m_data.level.ToString();
        // Special skills show their gesture icon next to the level whenever the state has a level.
        SafeGameObject.SetActiveSafe(gesture, bLevel);
        gestureIcon.spriteName = GlobalFunc.getGesturesName(m_data.data.rageskill_type);

        RefreshState();
        RefreshNewMsg();
    }
    void RefreshTrainning()
    {
        TrainData data = TrainData.GetData(m_trainningIdx);
        skillName.text = data.name;
        icon.spriteName = data.icon;

        // Training slots have no lock requirement, so the lock text is always hidden.
        SafeGameObject.SetActiveSafe(lockTxt.gameObject, false);
        HeroData main = MonoInstancePool.getInstance<HeroManager>(true, null).getMainHero();
        int level = MonoInstancePool.getInstance<UserData>(true, null).getTrainLevelByIdx(m_trainningIdx);
        
        // 训练项
        if (level >= data.max_lv) {
            m_myState = _STATE.MAX;
        } else {
            m_myState = _STATE.LEVEL_UPGRADE;
        }

        // The level widget is always shown for training slots, and the study sign stays off
        // because the state is never STUDY.
        SafeGameObject.SetActiveSafe(skillLvl, true);
        skillLvlNum.text = level.ToString();
        SafeGameObject.SetActiveSafe(study, bStudy);
        SafeGameObject.SetActiveSafe(gesture, false);

        RefreshState();
        RefreshTrainNewMsg();
    }

    void RefreshState()
    {
        if (bg != null)
            bg.spriteName = (bLevel || bMaxLevel) ? UNSELECT_BG : DISABLE_SELECT_BG;
        if (iconMask != null)
            iconMask.color = bLock ? Color.black : Color.white;
        if (icon != null)
            icon.color = bLock ? Color.black : Color.white;
    }
    void RefreshNewMsg()
    {
        // The marker follows whether the hero skill data source reports the skill as upgradable at
        // its current level.
        bool bShow = HeroSkillDataSource.instance.CheckSkillCanUpgrade(
            m_data.templateID,
            (int)m_data.level);
        SetNewMsg(bShow);
    }
    /// <summary>
    /// Training slots never show the upgrade marker.
    /// </summary>
    void RefreshTrainNewMsg()
    {
        bool bShow = false;
        SetNewMsg(bShow);
    }

    public void SetNewMsg(bool bShow)
    {
        if (newMsg != null)
            SafeGameObject.SetActiveSafe(newMsg, bShow);
    }
    /// <summary>
    /// Reports whether the marker object is active, and returns false when no marker is assigned.
    /// </summary>
    public bool HasShownNewMsg()
    {
        if (newMsg != null)
            return newMsg.activeSelf;
        return false;
    }

    /// <summary>
    /// Training slots are identified by index and other kinds by template id, which needs data to
    /// have been set.
    /// </summary>
    public int GetDataID()
    {
        if (m_skillType == SkillUpgradeDataSource.SkillDataType.TrainningSkill)
            return m_trainningIdx;
        return data.templateID;
    }
}
