/*
 * On the first Update, and after that whenever HeroSkillDataSource raises its dirty flag, clears
 * the flag and sends the result of CheckEquipSkillUpgrade to main menu message 19. This only
 * happens when awardSign is assigned.
 */
using UnityEngine;

public class UISkillButtonState : MonoBehaviour {

    public GameObject awardSign;
    
    private HeroSkillDataSource m_mng;

    private bool bUpdate = true;

    void Start()
    {
        m_mng = HeroSkillDataSource.instance;
        bUpdate = true;
    }

	void Update () {

        if (bUpdate || (m_mng != null && m_mng.bIsEquipSkillUpgradeStateDirty))
        {
            // Both flags are cleared before the check, so each dirty mark triggers exactly one
            // check.
            bUpdate = false;

            m_mng.bIsEquipSkillUpgradeStateDirty = false;

            if (awardSign != null)
            {
                bool show = m_mng.CheckEquipSkillUpgrade();
                MainMenuManager.instance.setNewMsg(19, show);        
            }
        }
	}
}
