/*
 * Builds a vertical column of hero skill cards from the data source and keeps them current. Init
 * registers for both HeroSkill and CurEquipSkill updates and stores the skill list and the
 * equipped-ID list. It then spawns one card per skill, each marked as equipped when its templateID
 * appears in the equipped list. Start then selects the first card, so that a skill is chosen as
 * soon as the view opens. DataUpdate ignores the type it receives and refreshes every card for
 * either kind of change.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillUpgradeHeroSkillController : MonoBehaviour , ISkillUpgradeDataListener
{
    private List<SkillItem> m_heroSkillDataList;

    private List<int> m_curEquipSkillList;
    
    private List<SkillUpgradeHeroSkillCard> m_heroSkillCardsList = new List<SkillUpgradeHeroSkillCard>();

    [SerializeField]
    private SkillUpgradeController m_skillUpgradeController;

    [SerializeField]
    private SkillUpgradeHeroSkillCard m_cardPrefab;

    [SerializeField]
    private UIGrid m_cardsParent;
    
    private void Start()
    {
        Init();

        // This guard is for an empty skill list, where there is no card to select.
        if (m_heroSkillCardsList.Count > 0)
        {
            // The toggle is turned on and the click is simulated, so the card looks selected and
            // the controller also receives the selection.
            UIToggle uitoggle = m_heroSkillCardsList[0].gameObject.GetComponent<UIToggle>();
            uitoggle.value = true;
            m_heroSkillCardsList[0].OnClick();
        }
    }

    private void Init()
    {
        m_skillUpgradeController.DataSource.RegisterListener(this, SkillUpgradeDataSource.SkillDataType.HeroSkill);
        m_skillUpgradeController.DataSource.RegisterListener(this, SkillUpgradeDataSource.SkillDataType.CurEquipSkill);
        m_heroSkillDataList = m_skillUpgradeController.DataSource.HeroSkillList;
        m_curEquipSkillList = m_skillUpgradeController.DataSource.CurEquipSkillList;
        
        InitSkillCards();
    }

    private void InitSkillCards()
    {
        SkillUpgradeHeroSkillCard tmpSkillCard = null;
        for (int i = 0; i < m_heroSkillDataList.Count; i++)
        {
            tmpSkillCard = PrefabManager.Instance().Spawn(m_cardPrefab.transform).gameObject.GetComponent<SkillUpgradeHeroSkillCard>();
            tmpSkillCard.transform.parent = m_cardsParent.transform;
            tmpSkillCard.transform.localScale = Vector3.one;
            // The cards stack downward 144 units apart; for example, the third card (i = 2) sits
            // at y = -288.
            tmpSkillCard.transform.localPosition = new Vector3(0, i * -144, 0);
            tmpSkillCard.SetManager(m_skillUpgradeController);
            tmpSkillCard.UpdateData(m_heroSkillDataList[i], m_curEquipSkillList.Contains(m_heroSkillDataList[i].templateID));
            m_heroSkillCardsList.Add(tmpSkillCard);
        }
    }

    public void DataUpdate(SkillUpgradeDataSource.SkillDataType type)
    {
        for (int i = 0; i < m_heroSkillCardsList.Count; i++)
        {
            // Card i is refilled from entry i, so the skill list must still hold at least as many
            // entries as there are cards.
            m_heroSkillCardsList[i].UpdateData(m_heroSkillDataList[i], m_curEquipSkillList.Contains(m_heroSkillDataList[i].templateID));
        }
    }
}
