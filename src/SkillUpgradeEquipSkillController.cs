/*
 * Keeps the equipped skill buttons in step with the data source. On Start it registers for
 * CurEquipSkill updates and keeps references to the source's live hero list and equip ID list.
 * Each DataUpdate maps every slot ID to its SkillItem and pushes item i to button i. Because of
 * that, the order of buttons in the serialized list must match slot order.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUpgradeEquipSkillController : MonoBehaviour, ISkillUpgradeDataListener
{
    [SerializeField]
    private SkillUpgradeController m_skillUpgradeController;
    [SerializeField]
    private List<SkillUpgradeEquipSkillBtn> m_equipSkillBtnList = new List<SkillUpgradeEquipSkillBtn>();
    private List<SkillItem> m_heroSkillDataList;
    private List<int> m_equipSkillIDList;
    private List<SkillItem> m_equipSkillDataList = new List<SkillItem>();

	// Use this for initialization
	void Start ()
    {
        Init();
	}

    private void Init()
    {
        m_skillUpgradeController.DataSource.RegisterListener(this, SkillUpgradeDataSource.SkillDataType.CurEquipSkill);
        m_heroSkillDataList = m_skillUpgradeController.DataSource.HeroSkillList;
        m_equipSkillIDList = m_skillUpgradeController.DataSource.CurEquipSkillList;
        InitEquipSkill();
    }

    private void InitEquipSkill()
    {
        // Pre-fills four null entries so the indexed writes in UpdateEquipSkillDataList have slots
        // to write into.
        for (int i = 0; i < 4; i++)
        {
            m_equipSkillDataList.Add(null);
        }
        UpdateEquipSkillDataList();
        for (int i = 0; i < m_equipSkillBtnList.Count; i++)
        {
            m_equipSkillBtnList[i].SetManager(m_skillUpgradeController, i);
            m_equipSkillBtnList[i].UpdateData(m_equipSkillDataList[i]);
        }
    }

    public void DataUpdate(SkillUpgradeDataSource.SkillDataType type)
    {
        UpdateEquipSkillDataList();
        for (int i = 0; i < m_equipSkillBtnList.Count; i++)
        {
            m_equipSkillBtnList[i].UpdateData(m_equipSkillDataList[i]);
        }
    }

    private void UpdateEquipSkillDataList()
    {
        for (int i = 0; i < m_equipSkillIDList.Count; i++)
        {
            // An ID of 0 is an empty slot, so the button gets null and shows its empty state.
            if (m_equipSkillIDList[i] == 0)
            {
                m_equipSkillDataList[i] = null;
                continue;
            }
            // An ID missing from the hero list leaves that slot's previous entry in place.
            for (int j = 0; j < m_heroSkillDataList.Count; j++)
            {
                if (m_heroSkillDataList[j].templateID == m_equipSkillIDList[i])
                {
                    m_equipSkillDataList[i] = m_heroSkillDataList[j];
                    break;
                }
            }
        }
        if (m_equipSkillDataList.Count < 4)
        {
            for (int count = 4 - m_equipSkillDataList.Count, i = 0; i < count; i++)
            {
                m_equipSkillDataList.Add(null);
            }
        }
    }
}
