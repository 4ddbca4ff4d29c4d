/*
 * Every frame, shows total stars as "current/total" and shows a badge while any star-award
 * threshold is reached but not yet taken.
 */
using UnityEngine;


public class UIDungeonStarAwardButton : MonoBehaviour {
    [SerializeField]
    private UILabel starNum;

    [SerializeField]
    private GameObject newMsg;

    /// <summary>
    /// This fallback total is replaced in Start by allStarNum when the manager exists.
    /// </summary>
    private int m_total = 300;

    void Start()
    {
        if (DungeonDataManager.instance != null)
        {
            m_total = DungeonDataManager.allStarNum;
        }
    }
    
	void Update () {
        int nStar = DungeonDataManager.instance.GetTotalStar();

        starNum.text = nStar + "/" + m_total;

        bool bMsg = false;
        int nTotalIdx = StaticStar_award.Instance().num();
        // The loop stops at the first claimable threshold. With 40 stars and thresholds 30 and 60,
        // an untaken 30 shows the badge.
        for (int i = 0; i < nTotalIdx; i++)
        {
            int nStarIdx = StaticStar_award.Instance().allID[i];
            if (nStar >= nStarIdx && !DungeonDataManager.instance.HasStarAwardTaken(nStarIdx))
            {
                bMsg = true;
                break;
            }
        }

        if (newMsg)
        {
            SafeGameObject.SetActiveSafe(newMsg, bMsg);
        }
	}
}
