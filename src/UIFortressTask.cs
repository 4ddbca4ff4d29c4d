/*
 * Drives one row of the fortress task list. UpdateUI, called directly or from Update when
 * needUpdate is set, reads the task from FortressTaskManager and switches the row between a
 * countdown with expected gold, a finished state with a success or fail marker, or hidden. The two
 * detail panels are single objects shared by every row. ShowDetail and ShowDetailFinish reparent
 * the panel under the clicked row, reset the button of the row that held it before, scroll the
 * list and reposition the table. PlayEndTask slides the row out and then tells the manager to end
 * the task.
 */
using UnityEngine;
using AnimationOrTween;

public class UIFortressTask : MonoBehaviour
{
    public Transform GuideQuickSelect;
    public Transform GuideBegin;
    public Transform GuideClose;
    public UISprite TaskBack;

    public GameObject DetailWindow;
    public GameObject DetailFinishWindow;

    public UITable TaskTable;
    public UIScrollView TaskView;

    public UILabel LabelTitle;
    public UILabel LabelTime;

    public UISprite[] Rewards;
    public UILabel[] Emptys;

    public GameObject ViewReward;
    public GameObject ViewResult;
    public UILabel LabelFinish;

    public GameObject ViewSuccess;
    public GameObject ViewFail;

    public GameObject SuccessParticle;

    public UISprite SpriteButton;

    public UILabel LabelExpectCount;
    public GameObject ViewExpectGold;

    public int taskId { get; set; }

    bool _showResult = false;

    /// <summary>
    /// Set by UIDetailFinish and consumed by the next Success or Fail UpdateUI, which shows the
    /// result marker once and then clears it.
    /// </summary>
    public bool showResult { get { return _showResult; } set { _showResult = value; } }

    bool _needUpdate = false;
    /// <summary>
    /// Polled in Update, so a redraw requested by another component happens on this row's next
    /// frame, using the stored taskId.
    /// </summary>
    public bool needUpdate
    {
        get { return _needUpdate; }
        set { _needUpdate = value; }
    }

    /// <summary>
    /// Scroll offsets indexed by the task's show index; for example, index 2 moves the view by 145.
    /// Only indexes 0 to 5 exist.
    /// </summary>
    int[] moveRelatives = new int[] { 0, 65, 145, 221, 302, 356 };

    // Use this for initialization

    void Start()
    {
    }

    void Update()
    {
        if (needUpdate)
        {
            UpdateUI(taskId);

            needUpdate = false;
        }

        // Runs every frame whether or not a redraw was requested, but only acts while ViewSuccess
        // is active.
        UpdateSuccessParticle();
    }

    public void UpdateUI(int id)
    {
        taskId = id;

        FortressTask task = FortressTaskManager.instance.GetTask(id);

        // The background sprite name is built from the task type, so type 3 gives expedition_03.
        TaskBack.spriteName = "expedition_0" + task.type;

        SetLabelTitle(task.title);

        switch (task.currentStatus)
        {
            // New and InProgress rows show the countdown and expected gold; Success and Fail rows
            // show the finish label and flag the shared detail window to refresh.
            case FortressTaskStatus.New:

                SafeGameObject.SetActiveSafe(gameObject, true);

                SetRewards();
                SetLabelTime(task.SecondLeft);
                break;
            case FortressTaskStatus.InProgress:

                SafeGameObject.SetActiveSafe(gameObject, true);

                SetRewards();
                SetLabelTime(task.SecondLeft);
                break;
            case FortressTaskStatus.Success:

                SafeGameObject.SetActiveSafe(gameObject, true);

                SetLabelFinish();
                SetLabelResult();

                // Only a row flagged through showResult plays the success or fail marker, so plain
                // redraws keep the neutral result view.
                if (showResult)
                {
                    ShowResult();

                    showResult = false;
                }

                DetailWindow.GetComponent<UITaskDetail>().needUpdate = true;

                break;
            case FortressTaskStatus.Fail:

                SafeGameObject.SetActiveSafe(gameObject, true);

                SetLabelFinish();
                SetLabelResult();

                if (showResult)
                {
                    ShowResult();

                    showResult = false;
                }

                DetailWindow.GetComponent<UITaskDetail>().needUpdate = true;
                break;
            case FortressTaskStatus.END:

                SafeGameObject.SetActiveSafe(gameObject, false);
                SafeGameObject.SetActiveSafe(DetailFinishWindow, false);

                // An ended task is swapped for another while the saved change counter is above
                // zero, and the counter is stored one lower, so 3 becomes 2; with no key or a
                // count of 0 the row just stays hidden.
                if (PlayerPrefsX.hasKey(FortressTaskManager.changeTaskKey))
                {
                    int count = PlayerPrefsX.GetInt(FortressTaskManager.changeTaskKey);
                    Debug.Log("change left is " + count);
                    if (count > 0)
                    {
                        FortressTaskManager.instance.ChangeTask(taskId, false);
                        TaskTable.repositionNow = true;
                        PlayerPrefsX.SetInt(FortressTaskManager.changeTaskKey, (count - 1));
                    }
                }

                break;
            // Any other status also hides the row.
            default:
                SafeGameObject.SetActiveSafe(gameObject, false);
                break;
        }
    }

    public void SetLabelTitle(string text)
    {
        SafeGameObject.SetActiveSafe(LabelTitle.gameObject, true);

        LabelTitle.text = text;
    }

    /// <summary>
    /// Splits the seconds with integer division; 3725 gives h 1, m 2, s 5 and shows 1:02:05.
    /// Minutes and seconds get a leading zero but hours do not, so 360000 seconds shows as
    /// 100:00:00.
    /// </summary>
    public void SetLabelTime(int seconds)
    {
        SafeGameObject.SetActiveSafe(LabelTime.transform.parent.gameObject, true);
        SafeGameObject.SetActiveSafe(LabelFinish.gameObject, false);

        int s = seconds % 60;
        int m = seconds / 60;

        int h = m / 60;
        m = m % 60;

        string ss = ":" + s;
        string mm = ":" + m;
        string hh = "" + h;

        if (s < 10)
        {
            ss = ":0" + s;
        }

        if (m < 10)
        {
            mm = ":0" + m;
        }

        LabelTime.text = hh + mm + ss;
    }

    public void SetRewards()
    {
        SafeGameObject.SetActiveSafe(ViewExpectGold, true);
        SafeGameObject.SetActiveSafe(ViewResult, false);

        SafeGameObject.SetActiveSafe(ViewFail, false);
        SafeGameObject.SetActiveSafe(ViewSuccess, false);

        FortressTask task = FortressTaskManager.instance.GetTask(taskId);
        // The expected gold is read from the first award, so awards[0] must not be null for a New
        // or InProgress task.
        int gold = task.awards[0].awardCount;
        LabelExpectCount.text = "x" + gold;
    }

    /// <summary>
    /// Shows the neutral result view with both markers hidden; ShowResult replaces it with the
    /// success or fail marker.
    /// </summary>
    public void SetLabelResult()
    {
        SafeGameObject.SetActiveSafe(ViewExpectGold, false);
        SafeGameObject.SetActiveSafe(ViewResult, true);

        SafeGameObject.SetActiveSafe(ViewFail, false);
        SafeGameObject.SetActiveSafe(ViewSuccess, false);
    }

    public void ShowResult()
    {
        SafeGameObject.SetActiveSafe(ViewExpectGold, false);
        SafeGameObject.SetActiveSafe(ViewResult, false);

        FortressTask task = FortressTaskManager.instance.GetTask(taskId);
        if (task.currentStatus == FortressTaskStatus.Success)
        {
            SafeGameObject.SetActiveSafe(ViewSuccess, true);
        }
        else if (task.currentStatus == FortressTaskStatus.Fail)
        {
            SafeGameObject.SetActiveSafe(ViewFail, true);
        }
    }

    public void SetLabelFinish()
    {
        SafeGameObject.SetActiveSafe(LabelFinish.gameObject, true);
        SafeGameObject.SetActiveSafe(LabelTime.transform.parent.gameObject, false);
    }


    /// <summary>
    /// Stores this task as the manager's current task, then opens the plain detail panel for New or
    /// InProgress tasks and the finish panel for any other status. A second click on the same row
    /// closes the panel again.
    /// </summary>
    public void ClickDetail()
    {
        FortressTaskStatus status = FortressTaskManager.instance.GetTask(taskId).currentStatus;
        FortressTaskManager.instance.currentTaskId = taskId;

        TaskView.ResetPosition();

        if (status == FortressTaskStatus.New || status == FortressTaskStatus.InProgress)
        {
            ShowDetail();
        }
        else
        {
            ShowDetailFinish();
        }
    }

    /// <summary>
    /// Works like ClickDetail but lets the caller pass closeSelf; with false the panel always
    /// opens, even if this row already holds it.
    /// </summary>
    public void InitShowDetail(bool closeSelf)
    {
        FortressTaskStatus status = FortressTaskManager.instance.GetTask(taskId).currentStatus;
        FortressTaskManager.instance.currentTaskId = taskId;

        TaskView.ResetPosition();

        if (status == FortressTaskStatus.New || status == FortressTaskStatus.InProgress)
        {
            ShowDetail(closeSelf);
        }
        else
        {
            ShowDetailFinish(closeSelf);
        }
    }

    public void ShowDetail(bool closeSelf = true)
    {
        // reset
        if (DetailFinishWindow != null && DetailFinishWindow.activeSelf)
        {
            // Only one panel may be open at a time, so an open finish panel is closed first and
            // the button of the row that held it is turned back.
            SafeGameObject.SetActiveSafe(DetailFinishWindow, false);

            UIFortressTask parent = DetailFinishWindow.transform.parent.gameObject.GetComponent<UIFortressTask>();
            if (parent != null)
            {
                DetailFinishWindow.transform.parent.gameObject.GetComponent<UIFortressTask>().ResetDetailButton();
            }
        }

        if (DetailWindow != null)
        {
            // Clicking the row that already holds the open panel closes it, and the table
            // reposition closes the gap the panel leaves.
            if (closeSelf && DetailWindow.activeSelf && DetailWindow.transform.parent == transform)
            {
                SafeGameObject.SetActiveSafe(DetailWindow, false);
                SpriteButton.transform.localRotation = new Quaternion(0, 0, 0, 0);
                TaskTable.repositionNow = true;
            }
            else
            {
                // The panel's current parent is the previously selected row, if that is a task
                // row; its button is reset before the panel moves here.
                UIFortressTask parent = DetailWindow.transform.parent.gameObject.GetComponent<UIFortressTask>();
                if (parent != null)
                {
                    DetailWindow.transform.parent.gameObject.GetComponent<UIFortressTask>().ResetDetailButton();
                }

                DetailWindow.transform.parent = transform;
				SpriteButton.transform.localRotation = new Quaternion(0, 0, 180, 0);

                // GetShowIndex must return 0 to 5, the range of moveRelatives.
                TaskView.MoveRelative(new Vector3(0, moveRelatives[FortressTaskManager.instance.GetShowIndex(taskId)], 0));

                // The detail panel sits 219 units below the row's origin, while the finish panel
                // uses 39; the table reposition then makes room for it.
                DetailWindow.transform.localPosition = new Vector3(0, -219, 0);
                SafeGameObject.SetActiveSafe(DetailWindow, true);

                // Filled only after reparenting and activation, using this row's taskId.
                DetailWindow.GetComponent<UITaskDetail>().UpdateUI(taskId);

                TaskTable.repositionNow = true;
            }
        }
    }

    public void ShowDetailFinish(bool closeSelf = true)
    {
        // reset
        if (DetailWindow != null && DetailWindow.activeSelf)
        {
            // Mirrors ShowDetail: the plain detail panel is closed first and its owner's button is
            // reset.
            SafeGameObject.SetActiveSafe(DetailWindow, false);

			UIFortressTask parent = DetailWindow.transform.parent.gameObject.GetComponent<UIFortressTask>();
			if (parent != null)
			{
				DetailWindow.transform.parent.gameObject.GetComponent<UIFortressTask>().ResetDetailButton();
			}
        }

        if (DetailFinishWindow != null)
        {
            if (closeSelf && DetailFinishWindow.activeSelf && DetailFinishWindow.transform.parent == transform)
            {
                SafeGameObject.SetActiveSafe(DetailFinishWindow, false);
                TaskTable.repositionNow = true;
                SpriteButton.transform.localRotation = new Quaternion(0, 0, 0, 0);
            }
            else
            {
                UIFortressTask parent = DetailFinishWindow.transform.parent.gameObject.GetComponent<UIFortressTask>();
                if (parent != null)
                {
                    DetailFinishWindow.transform.parent.gameObject.GetComponent<UIFortressTask>().ResetDetailButton();
                }

				DetailFinishWindow.transform.parent = transform;
                SpriteButton.transform.localRotation = new Quaternion(0, 0, 180, 0);

                TaskView.MoveRelative(new Vector3(0, moveRelatives[FortressTaskManager.instance.GetShowIndex(taskId)], 0));

                DetailFinishWindow.transform.localPosition = new Vector3(0, -39, 0);
                SafeGameObject.SetActiveSafe(DetailFinishWindow, true);

                // Filling the finish panel also flags this row to redraw on its next Update,
                // through showResult and needUpdate.
                DetailFinishWindow.GetComponent<UIDetailFinish>().UpdateUI(taskId);

                TaskTable.repositionNow = true;

            }
        }
    }

    public void StartTask()
    {
    }

    public void ResetDetailButton()
    {
        SpriteButton.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }

    /// <summary>
    /// Starts from the row's current position and slides it 484 units to the right over 0.2
    /// seconds.
    /// </summary>
    public void PlayEndTask()
    {
        Debug.Log("cell play remove");

        ResetDetailButton();

        TweenPosition tween = gameObject.GetComponent<TweenPosition>();

        tween.from = transform.localPosition;
        tween.to = transform.localPosition + new Vector3(484, 0, 0);
        tween.duration = 0.2f;

        // PlayEnter is removed from the finish callbacks, and SetOnFinished then makes PlayFinish
        // the callback, so only PlayFinish runs when the slide ends.
        tween.RemoveOnFinished(new EventDelegate(PlayEnter));
        tween.SetOnFinished(PlayFinish);

        tween.ResetToBeginning();
        tween.Play();
    }

    public void PlayFinish()
    {
        Debug.Log("Cell Play finish");

        // The task is ended only after the slide finishes, so the row stays on screen during the
        // animation.
        FortressTaskManager.instance.EndTask(taskId);
    }

    public void PlayEnter()
    {
    }

    /// <summary>
    /// Works out where the row sits on screen from the scroll view and row background positions,
    /// and shows the particle only inside the open interval -200 to 200. With the row at y -500 and
    /// the view at 0, 436 - 500 = -64, so the particle shows; at y -700 the result is -264 and it
    /// hides.
    /// </summary>
    public void UpdateSuccessParticle()
    {
        if(ViewSuccess.activeSelf)
        {
            float scrollviewY = -TaskView.transform.localPosition.y;
            float backY = TaskBack.transform.localPosition.y;

            float screenY = 436;

            float successY = screenY + backY - scrollviewY;

            bool show = false;
            if (successY < 200 && successY > -200)
            {
                show = true;
            }

            // The particle's active state is changed only when it differs, so nothing is called on
            // frames where it already matches.
            if (SuccessParticle.activeSelf != show)
            {                
                SafeGameObject.SetActiveSafe(SuccessParticle, show);
            }
        }
    }

}
