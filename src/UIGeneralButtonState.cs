/*
 * Polls HeroManager every frame. On the first frame, or whenever its fight-general dirty flag is
 * set, it clears the flag and, if awardSign is assigned, sets main-menu new-message slot 14 when a
 * new general exists and a fight general can upgrade.
 */
using UnityEngine;

public class UIGeneralButtonState : MonoBehaviour {

    public GameObject awardSign;

    HeroManager m_mng;

    bool bUpdate = true;

	// Use this for initialization
	void Start () {
        m_mng = HeroManager.instance;
        bUpdate = true;
	}

	// Update is called once per frame
	void Update () {
	    if(bUpdate || m_mng.bIsFightGeneralLevelStateDirty)
        {
            bUpdate = false;
            m_mng.bIsFightGeneralLevelStateDirty = false;

            if (awardSign != null)
            {
                bool bNew = m_mng.bHasNewGeneral && m_mng.CheckFightGeneralCanUpgrade();
                MainMenuManager.instance.setNewMsg(14, bNew);
            } 
        }
	}
}
