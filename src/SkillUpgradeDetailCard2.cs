/*
 * Fills a skill or training detail panel with a description, cost icons and one of four state
 * panels: locked, learnable, upgradable with current and next values, or maxed. UpdateData and
 * UpdateGestureData do the same work for a SkillItem. UpdateTrainningData instead reads TrainData
 * by index and the user's training level for it. UpdateUI null-checks the state panels and m_info,
 * so it runs on prefabs that leave those references unset.
 */
using UnityEngine;

public class SkillUpgradeDetailCard2 : MonoBehaviour
{
    private SkillUpgradeDataSource.SkillDataType m_skillDataType;
    [SerializeField]
    private UIGrid m_costGrid;
    [SerializeField]
    private UILabel m_description;
    [SerializeField]
    private UILabel m_info;

    [SerializeField]
    private GameObject m_upgrade;
    [SerializeField]
    private GameObject m_lock;
    [SerializeField]
    private UILabel m_lockTxt;
    [SerializeField]
    private GameObject m_study;
    [SerializeField]
    private GameObject m_max;
    [SerializeField]
    private UILabel m_curProTxt;
    [SerializeField]
    private UILabel m_nextProTxt;
    [SerializeField]
    private UILabel m_maxProTxt;

    private SkillItem m_skillItem;

    int m_trainningIdx = 0;

    private string COMMON_COLOR = "[A5AFAB]";
    private string NORMAL_COLOR = "[FFFFFF]";
    private string SPECIAL_COLOR = "[5AFE15]";

    void Awake() {
    }

    public void Hide()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(gameObject, true);
    }

    public void UpdateData(SkillItem skillItem, SkillUpgradeDataSource.SkillDataType dataType)
    {
        m_skillItem = skillItem;
        m_skillDataType = dataType;
        UpdateUI();
    }

    public void UpdateGestureData(SkillItem skillItem, SkillUpgradeDataSource.SkillDataType dataType)
    {
        m_skillItem = skillItem;
        m_skillDataType = dataType;
        UpdateUI();
    }

    public void UpdateTrainningData(int idx, SkillUpgradeDataSource.SkillDataType dataType)
    {
        m_skillDataType = dataType;
        m_trainningIdx = idx;
        TrainData trainData = TrainData.GetData(idx);
        int lv = MonoInstancePool.getInstance<UserData>(true).getTrainLevelByIdx(idx);
        m_description.text = trainData.describe;

        SafeGameObject.SetActiveSafe(m_lock, false);
        SafeGameObject.SetActiveSafe(m_study, false);
        // At or above max_lv only the max panel shows, with the current value. Below it, the
        // upgrade panel shows the values for lv and lv+1.
        if (lv >= trainData.max_lv)
        {
            SafeGameObject.SetActiveSafe(m_upgrade, false);
            SafeGameObject.SetActiveSafe(m_max, true);
            // The property ID is range-checked before the name lookup. An out-of-range ID leaves
            // the texts unchanged.
            if (trainData.propertyID >= 0 && trainData.propertyID < GlobalFunc.GetNewHeroPropertyNameLen())
            {
                string name = GlobalFunc.GetNewHeroPropertyName(trainData.propertyID);
                string templ = TextDataManager.GetText("UI_TEXT_SKILL_UPGRADE_MAX_PROPERTY");
                // For these four rate properties the value is multiplied by 100 and rounded, and %
                // is appended to the template. For example, 0.123 is shown as 12%.
                if (trainData.propertyID == (int)PROPERTY_TYPE.PIERCE_RATE || trainData.propertyID == (int)PROPERTY_TYPE.CRI_RATE
                    || trainData.propertyID == (int)PROPERTY_TYPE.DODGE_RATE || trainData.propertyID == (int)PROPERTY_TYPE.FINAL_PUNCTURE_RATE)
                {
                    templ += "%";
                    m_maxProTxt.text = string.Format(templ, lv, name, Mathf.RoundToInt(trainData.getPropertyValue(lv) * 100.0f));
                }
                else
                {
                    m_maxProTxt.text = string.Format(templ, lv, name, trainData.getPropertyValue(lv));
                }
            }
        }
        else
        {
            SafeGameObject.SetActiveSafe(m_upgrade, true);
            SafeGameObject.SetActiveSafe(m_max, false);
            int s = lv + 1;
            if (trainData.propertyID >= 0 && trainData.propertyID < GlobalFunc.GetNewHeroPropertyNameLen())
            {
                string name = GlobalFunc.GetNewHeroPropertyName(trainData.propertyID);
                string templ = TextDataManager.GetText("UI_TEXT_SKILL_UPGRADE_CUR_PROPERTY");
                string templ2 = TextDataManager.GetText("UI_TEXT_SKILL_UPGRADE_NEXT_PROPERTY");
                float v = 0;
                float v2 = 0;
                if (trainData.propertyID == (int)PROPERTY_TYPE.PIERCE_RATE || trainData.propertyID == (int)PROPERTY_TYPE.CRI_RATE
                    || trainData.propertyID == (int)PROPERTY_TYPE.DODGE_RATE || trainData.propertyID == (int)PROPERTY_TYPE.FINAL_PUNCTURE_RATE)
                {
                    templ += "%";
                    templ2 += "%";
                    v = Mathf.RoundToInt(trainData.getPropertyValue(lv) * 100.0f);
                    v2 = Mathf.RoundToInt(trainData.getPropertyValue(lv + 1) * 100.0f);
                }
                else
                {
                    v = trainData.getPropertyValue(lv);
                    v2 = trainData.getPropertyValue(lv + 1);
                }
                m_curProTxt.text = string.Format(templ, lv, name, v);
                // The next-level template receives, in order, the color, the next level, the name,
                // the color again and the value.
                m_nextProTxt.text = string.Format(templ2, SPECIAL_COLOR, lv+1, name, SPECIAL_COLOR, v2);
            }
        }
    }

    private void UpdateUI()
    {
        int id = m_skillItem.templateID;
        int lv = m_skillItem.level;

        HeroData heroData = MonoInstancePool.getInstance<HeroManager>(true).getMainHero();
        SkillData data = m_skillItem.data;
        // The skill ID may be mapped to another one. When it differs, the description and info
        // come from the static skill table for the mapped ID, and the mapped ID is also used for
        // the level info texts below.
        int skillId = TreasureManager.instance.GetTreasureSkill(id);
        if (skillId != id)
        {
            m_description.text = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "describe");
            if (m_info)
            {
                m_info.text = TextDataManager.GetStrFromStaticData(StaticSkill.Instance(), skillId, "info");
            }
        }
        else
        {
            m_description.text = data.describe;
            if (m_info)
            {
                m_info.text = data.info;
            }
        }

        // A hero below the skill's realm sees only the lock panel, whose text is formatted with
        // that realm.
        if (heroData.level < data.realm)
        {
            if (m_upgrade != null)
            {
                SafeGameObject.SetActiveSafe(m_upgrade, false);
            }
            if (m_lock != null)
            {
                SafeGameObject.SetActiveSafe(m_lock, true);
                m_lockTxt.text = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UNLOCK_LEVEL"), data.realm);
            }
            if (m_study != null)
            {
                SafeGameObject.SetActiveSafe(m_study, false);
            }
            if (m_max != null)
            {
                SafeGameObject.SetActiveSafe(m_max, false);
            }
        }
        else
        {
            if (m_lock != null)
            {
                SafeGameObject.SetActiveSafe(m_lock, false);
            }
            if (m_study != null)
            {
                // The learn panel shows only for an unlearned skill, at level 0.
                SafeGameObject.SetActiveSafe(m_study, lv == 0);
            }

            bool max = SkillUpgradeCostData.IsMax(id, lv, true);
            if (m_max != null)
            {
                SafeGameObject.SetActiveSafe(m_max, max);
            }
            RefreshCostSkillStone();

            if (max)
            {
                if (m_maxProTxt != null)
                {
                    m_maxProTxt.text = SkillInfoManager.instance.GetInfo(skillId, lv);
                }
                if (m_upgrade != null)
                {
                    SafeGameObject.SetActiveSafe(m_upgrade, false);
                }
            }
            else
            {
                if (m_upgrade != null)
                {
                    // The upgrade panel needs a level above 0, so an unlearned skill shows only
                    // the learn panel.
                    bool canUp = m_skillItem.level > 0;
                    SafeGameObject.SetActiveSafe(m_upgrade, canUp);
                    if (canUp)
                    {
                        m_curProTxt.text = SkillInfoManager.instance.GetInfo(skillId, lv);
                        m_nextProTxt.text = SkillInfoManager.instance.GetInfo(skillId, lv + 1, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Activates the first costSkillStone children of the grid in transform order. A cost of 2 with
    /// four children shows the first two. repositionNow makes the grid lay them out again.
    /// </summary>
    private void RefreshCostSkillStone()
    {
        if (m_costGrid != null)
        {
            int i = 0;
            foreach (Transform trans in m_costGrid.transform)
            {
                SafeGameObject.SetActiveSafe(trans.gameObject, i < (int)m_skillItem.data.costSkillStone);
                i++;
            }
            m_costGrid.repositionNow = true;
        }
    }
}
