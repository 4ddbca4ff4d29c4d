/*
 * Plays a story by id one entry at a time. Init parses the story into storyItem, resets curIdx and
 * calls Play, which hands entry curIdx to pnlDialog; DialogPlay calls CurDialogFinish and then
 * Play to advance. When no entry is left, or Skip is pressed, Finish runs the callback once,
 * notifies DialogEvent and hides the object. Update also calls Play whenever waitTime passes.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour
{

    private static DialogManager mInstance;

    #region Field
    //after what time to skip dialog
    [SerializeField]
    private float waitTime = 100.0f;
    
    /// <summary>
    /// Countdown in seconds toward the next automatic Play; Play resets it to waitTime.
    /// </summary>
    private float timeParam = 100;

    public DialogPlay pnlDialog;

    public GameObject goSkip;

    /// <summary>
    /// 统计用，添加点击，暂时
    /// </summary>
    private bool BICount;
    private string BIStr = "start";
    /// <summary>
    /// 临时记录，以免倒退
    /// </summary>
    private bool BIRecord;

    #endregion

    public delegate void DelFinish();
    StoryItem storyItem = new StoryItem();
    private int curIdx = 0;

    /// <summary>
    /// Holds a single callback; Init replaces it only when given a non-null method.
    /// </summary>
    private event DelFinish eventFinish;
    private bool isFinished = false;

    #region Singleton
    public static DialogManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(DialogManager)) as DialogManager;
            }
            if (mInstance == null)
            {
                // With no instance in the scene, the prefab is loaded from Resources and placed
                // under the UI camera at zero offset and unit scale.
                GameObject obj = (GameObject)Instantiate(Resources.Load("Prefab/StorySystem/DialogManager"));
                mInstance = obj.GetComponent<DialogManager>();
                UICamera uiCamera = ObjectManager.uiCamera;
                mInstance.transform.parent = uiCamera.transform;
                mInstance.transform.localPosition = Vector3.zero;
                mInstance.transform.localScale = Vector3.one;
            }

            return mInstance;
        }
    }
    /// <summary>
    /// True once any instance has been assigned, whether or not it is active.
    /// </summary>
    public static bool showed()
    {
        if (mInstance == null)
        {
            return false;
        }

        return true;
    }
    #endregion

    public void Init(int tempId, DelFinish method , bool isBI = false, string strBI = "")
    {
        storyItem.parseData(tempId);
        BICount = isBI;
        BIStr = strBI;
        
        if (method != null)
        {
            eventFinish = method;
        }

        curIdx = 0;
        SafeGameObject.SetActiveSafe(gameObject, true);
        // isFinished is reset before Play, so a story with no entries still reaches Finish.
        isFinished = false;
        Play();
    }

	public void Init(int temId, bool isHideSkip, DelFinish method)
	{
		Init(temId, method);
		// 是否隐藏跳过按钮
		if(goSkip)
		{
			// Only this overload touches goSkip, so a hidden skip button stays hidden for later
			// Init calls.
			SafeGameObject.SetActiveSafe(goSkip, !isHideSkip);
		}
	}

    void Awake()
    {
        /// Singleton
        if (mInstance == null)
        {
            mInstance = this;
        }
    }

    void Update()
    {
        // In DemoMainScene the countdown uses scaled game time; elsewhere it uses
        // RealTime.deltaTime.
        if (string.Compare(Application.loadedLevelName, "DemoMainScene") == 0)
        {
            timeParam -= Time.deltaTime;
        }
        else
        {
            timeParam -= RealTime.deltaTime;
        }

        if (timeParam < 0.0f)
        {
            Play();
        }
    }

    public void Play()
    {
        timeParam = waitTime;
        StroyStruct data = storyItem.GetDataByIdx(curIdx);
        if (data != null)
        {
            SafeGameObject.SetActiveSafe(pnlDialog.gameObject, true);
            pnlDialog.Play(data);
            if (BICount && !BIRecord)
            {
                BIRecord = true;
                AddBI(curIdx.ToString());
            }
        }
        else
		{
			Finish();
        }
    }

    public void Skip()
    {
        if (BICount)
        {
            AddBI("skip");
        }
        Finish();
    }

    public void CurDialogFinish()
    {
        curIdx++;
        BIRecord = false;
    }

    /// <summary>
    /// isFinished turns repeat calls, such as Skip after the last entry, into no-ops. The callback
    /// is cleared after it runs, while DialogEvent is notified once per story.
    /// </summary>
    private void Finish()
    {
        if (!isFinished)
        {
            isFinished = true;

            if (eventFinish != null)
            {
                eventFinish();
                eventFinish = null;
            }

            DialogEvent.Finished();

			SafeGameObject.SetActiveSafe(gameObject, false);
        }
    }

    /// <summary>
    /// For the single dungeon id in test, unlocked means star above 0; any other dungeon counts as
    /// unlocked when its id is below lastDungeonID.
    /// </summary>
    bool IsUnlockLevel()
    {
        int test = 360100;
        if (LevelData.curDungeonId == test)
        {
            if (DungeonDataManager.GetStaticData(LevelData.curDungeonId).star > 0)
            {
                return true;
            }
            return false;
        }

        return (LevelData.curDungeonId < DungeonDataManager.instance.lastDungeonID);
    }

    public void ShowDungeonOPDialog(DelFinish method)
    {
        if (IsUnlockLevel())
        {
            if (method != null)
                method();
            return;
        }

        // An unlocked dungeon skips the dialog and runs method at once; a gamebegin_dialog of 0
        // means there is no dialog.
        int dialogID = DungeonItem.GetData(LevelData.curDungeonId).gamebegin_dialog;
        if (dialogID == 0) method();
        else Init(dialogID, method, true, "start");
    }

    public void ShowDungeonENDialog(DelFinish method)
    {
        if (IsUnlockLevel())
        {
            if (method != null)
                method();
            return;
        }

        int dialogID = DungeonItem.GetData(LevelData.curDungeonId).gameover_dialog;
        if (dialogID == 0) method();
        else Init(dialogID, method, true, "end");
    }

    private void AddBI(string str)
    {
        // The step text is id offset, phase tag and detail: dungeon 360005 with BIStr "start" at
        // index 0 logs "5-start-0".
        int a = LevelData.curDungeonId - 360000;
        string temp = "" + a + "-" + BIStr + "-" + str;
        SimpleJson.JsonObject jsonStr = new SimpleJson.JsonObject();
        jsonStr.Add("step", temp);
        AndroidScript.instance.LogEvent("dialog", jsonStr.ToString());
    }
}
