/*
 * Builds one button per special-skill entry from the shared data source and keeps the buttons in
 * step when that source reports a change. Init registers this object as a listener for the
 * SpecialSkill type, stores the list the source returns, and then spawns the buttons under the
 * grid. DataUpdate pushes fresh data into the existing buttons and never adds or removes any.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUpgradeGestureSkillController : MonoBehaviour , ISkillUpgradeDataListener
{
    private List<SkillItem> m_gestureSkillDataList;

    private List<SkillUpgradeGestureSkillBtn> m_gestureSkillBtnList = new List<SkillUpgradeGestureSkillBtn>();

    [SerializeField]
    private SkillUpgradeController m_skillUpgradeController;

    [SerializeField]
    private SkillUpgradeGestureSkillBtn m_gestureSkillBtnPrefab;

    [SerializeField]
    private UIGrid m_gestureSkillParent;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        m_skillUpgradeController.DataSource.RegisterListener(this, SkillUpgradeDataSource.SkillDataType.SpecialSkill);
        m_gestureSkillDataList = m_skillUpgradeController.DataSource.SpecialSkillList;
        InitGestureSkill();
    }

    private void InitGestureSkill()
    {
        SkillUpgradeGestureSkillBtn tmpSkillBtn = null;

        for (int i = 0; i < m_gestureSkillDataList.Count; i++)
        {
            tmpSkillBtn = PrefabManager.Instance().Spawn(m_gestureSkillBtnPrefab.transform).gameObject.GetComponent<SkillUpgradeGestureSkillBtn>();
            tmpSkillBtn.transform.parent = m_gestureSkillParent.transform;
            tmpSkillBtn.transform.localScale = Vector3.one;
            // Lays the buttons out in one row 120 units apart; for example, the third button (i =
            // 2) sits at x = 240.
            tmpSkillBtn.transform.localPosition = new Vector3(i * 120, 0, 0);
            tmpSkillBtn.SetManager(m_skillUpgradeController);
            tmpSkillBtn.SkillItemData = m_gestureSkillDataList[i];
            m_gestureSkillBtnList.Add(tmpSkillBtn);
        }
    }

    public void DataUpdate(SkillUpgradeDataSource.SkillDataType type)
    {
        for (int i = 0; i < m_gestureSkillBtnList.Count; i++)
        {
            // Button i is always refilled from entry i of the stored list, so that list must keep
            // at least as many entries as buttons were spawned.
            m_gestureSkillBtnList[i].SkillItemData = m_gestureSkillDataList[i];
        }
    }
}
