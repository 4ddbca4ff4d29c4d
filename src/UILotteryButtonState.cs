/*
 * Keeps the general-lottery new-message flag up to date. Update refreshes it on the first frame
 * and whenever UserData raises its dirty flag, and clears both flags before refreshing. When no
 * free draw is available yet but free draws remain, UpdateNewMsg schedules itself to run again
 * when the wait ends.
 */
using UnityEngine;

public class UILotteryButtonState : MonoBehaviour {

    UserData m_mng;
    public GameObject awardSign;
    bool bUpdate = true;
	void Start () {
        m_mng = UserData.instance;
        bUpdate = true;
	}

    // Update is called once per frame
    void Update()
    {
        if (bUpdate || m_mng.bIsGeneralLotteryFreeStateDirty)
        {
            bUpdate = false;
            m_mng.bIsGeneralLotteryFreeStateDirty = false;

            UpdateNewMsg();
        }

    }

    void UpdateNewMsg()
    {
        // awardSign only gates the check; the flag set on the main menu is what shows the state.
        if(awardSign != null)
        {
            bool isFreeLottery = m_mng.CheckGeneralLotteryCanFree();
            MainMenuManager.instance.setNewMsg( (int)SysConditions.NewSysId.GENERAL_LOTTERY, isFreeLottery);
            if (isFreeLottery == false && m_mng.CheckGeneralLotteryFreeCount())
            {
                long now = GlobalFunc.getNowTimestamp();
                long lastTime = m_mng.lotteryOneFreeTime;
                int needTime = m_mng.GetLotteryNeedFreeTime();
                // Time left before the next free draw. For example, needTime 600 with 450 seconds
                // elapsed re-checks in 150 seconds, and no re-check is scheduled if the wait has
                // already run out.
                float delayTime = needTime - (now - lastTime);
                if (delayTime > 0)
                {
                    Invoke("UpdateNewMsg", delayTime);
                }
            }
        }
    }

}
