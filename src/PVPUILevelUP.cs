using UnityEngine;

/// <summary>
/// Result window after an arena fight: win or loss and the rank before and after. A score of 0 means
/// the server sent none, so the scores recorded at the start of the fight are shown.
/// </summary>
public class PVPUILevelUP : MonoBehaviour
{
    public static PVPUILevelUP _instance = null;

    public GameObject goWin;
    public GameObject goLose;
    public UILabel labOldScore;
    public UILabel labNewScore;

    void Awake()
    {
        _instance = this;
    }

    // Opened back in the city after an arena fight: the result goes to the server, whose reply calls init with the new ranks.
    void OnEnable()
    {
        if (PVPRankData._instance)
        {
            HttpMsgHandler.SendEndFightReq(PVPRankData._instance.isWin);
        }
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }

    public void init(bool bShow, int oldScore, int newScore)
    {
        SafeGameObject.SetActiveSafe(gameObject, bShow);
        if (!bShow)
        {
            return;
        }
        PVPRankData data = PVPRankData._instance;
        if (oldScore == 0)
        {
            oldScore = data.fightSelfScore;
        }
        if (newScore == 0)
        {
            newScore = data.selfScore;
        }
        SafeGameObject.SetActiveSafe(goWin, data.isWin);
        SafeGameObject.SetActiveSafe(goLose, !data.isWin);
        labOldScore.text = "" + oldScore;
        labNewScore.text = "" + newScore;
    }

    public void BtnClose()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
}
