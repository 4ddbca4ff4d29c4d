/*
 * Fills the finished-task panel for one task and runs its collect sequence. UpdateUI reads the
 * task's status from FortressTaskManager, records whether it failed, fills the two hero slots and
 * three award slots, and flags the parent UIFortressTask to redraw with its result. OnClickFinish
 * builds the reward list for the success window and hands it Action as the callback. Action plays
 * a scale tween. OnTweenFinish hides the panel and passes control to the parent row's PlayEndTask,
 * which slides the row out and ends the task.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDetailFinish : MonoBehaviour {

    public GameObject Hero1;
    public GameObject Hero2;

    public UILabel LabelFinish;

    public GameObject[] Rewards;

    public UITable TaskTable;

    public GameObject UIParent;
    
    /// <summary>
    /// Set by UpdateUI before UpdateAward and read again by OnClickFinish, so the shown payout and
    /// the granted payout follow the same fifth rule; New, InProgress and END leave it unchanged.
    /// </summary>
    bool isFail = false;

    public int taskId;

    // Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void UpdateUI(int id)
    {
        taskId = id;

        // The result is used without a null check, so id must name an existing task.
        FortressTask task = FortressTaskManager.instance.GetTask(id);
        switch (task.currentStatus)
        {
            case FortressTaskStatus.New:
            case FortressTaskStatus.InProgress:
                break;
            case FortressTaskStatus.Fail:
                // Must be set before UpdateAward, which passes it to each award slot.
                isFail = true;

                UpdateHero();
                UpdateAward();

                LabelFinish.text = TextDataManager.GetText("UI_TEXT_FINISH");
                break;
            case FortressTaskStatus.Success:
                isFail = false;
                UpdateHero();
                UpdateAward();

                LabelFinish.text = TextDataManager.GetText("UI_TEXT_TAKE_AWARD");
                break;
            // END hides this panel, but the parent row is still flagged below.
            case FortressTaskStatus.END:

                SafeGameObject.SetActiveSafe(gameObject, false);
                        
                break;
        }

        // Requires a parent object; when that parent is a task row, its next Update redraws it and
        // shows the success or fail marker once.
        UIFortressTask parentCell = transform.parent.gameObject.GetComponent<UIFortressTask>();
        if (parentCell != null)
        {
            parentCell.showResult = true;
            parentCell.needUpdate = true;
        }
    }

    void UpdateHero()
    {
        Debug.Log("Update Hero");

        FortressTask task = FortressTaskManager.instance.GetTask(taskId);

        int expAdd = task.GetExpAdd();

        if (task.currentStatus == FortressTaskStatus.Success)
        {
            // Both slots read activeHeroIds[0] and [1], so the task needs at least two entries; an
            // id with no matching hero shows an empty slot.
            Hero1.GetComponent<UIDetailHero>().UpdateUI(task.activeHeroIds[0], expAdd);
            Hero2.GetComponent<UIDetailHero>().UpdateUI(task.activeHeroIds[1], expAdd);
        }
        else if (task.currentStatus == FortressTaskStatus.Fail)
        {
            Hero1.GetComponent<UIDetailHero>().UpdateUI(task.activeHeroIds[0], expAdd);
            Hero2.GetComponent<UIDetailHero>().UpdateUI(task.activeHeroIds[1], expAdd);
        }
    }

    void UpdateAward()
    {
        Debug.Log("Update Award");

        FortressTask task = FortressTaskManager.instance.GetTask(taskId);

        // Fixed at three, so Rewards and task.awards each need at least three entries; a null
        // award shows the empty label.
        for (int i = 0; i < 3; ++i)
        {
            Rewards[i].GetComponent<UIDetailAward>().UpdateUI(task.awards[i], isFail);
        }    
    }

    public void OnClickFinish()
    {
        FortressTask task = FortressTaskManager.instance.GetTask(taskId);

        List<SuccessItem> items = new List<SuccessItem>();
        for (int i = 0; i < 3; ++i)
        {
            FortressAward award = task.awards[i];
            if (award != null)
            {
                int count = award.awardCount;
                if (isFail)
                {
                    // Failed tasks pay a fifth of the count, so 12 gives 2 and 4 gives 0
                    // (skipped), as the detail panel shows.
                    count = award.awardCount/5;
                }

                // Awards whose count works out to zero are left out of the list entirely.
                if (count > 0)
                {
                    SuccessItem.AtlasType atype = SuccessItem.AtlasType.normal;
                    if(GlobalData.bOverseas && award.awardType == FortressAwardType.SOUL)
                        atype = SuccessItem.AtlasType.dollar;
                    SuccessItem item = new SuccessItem(award.GetAwardIcon(), award.GetAwardName(),count, atype);
                    items.Add(item);

                    // With an experience activity multiplier k above 1, a second item pays count
                    // times (k - 1); for k = 3 and count 10 the list gets 10 and 20, 30 in all.
                    if(ActivityDataManager.getInstance().checkExprienceActivity() > 1)
                    {
                        int multiple = ActivityDataManager.getInstance().checkExprienceActivity() - 1;
                        SuccessItem extraItem = new SuccessItem(award.GetAwardIcon(), award.GetAwardName(),count * multiple, atype);
                        items.Add(extraItem);
                    }
                }
            }
        }

        UIShowSuccessWindow.instance.Show(UIParent, items.ToArray(), new UIShowSuccessWindow.TriggerOnPanelDisable(Action));
    }

    public void Action()
    {
        // Needs a TweenScale on this object; rewinding first lets the tween replay on every
        // collect.
        TweenScale scale = gameObject.GetComponent<TweenScale>();
        
        scale.ResetToBeginning();
        scale.duration = 0.3f;
        scale.Play();
    }

    public void OnTweenFinish()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);

        // Puts back the scale the tween changed, so the panel opens at full size the next time it
        // is shown.
        transform.localScale = Vector3.one;
        TaskTable.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

        // The parent must hold a UIFortressTask; its PlayEndTask slides the row out and then ends
        // the task.
        transform.parent.gameObject.GetComponent<UIFortressTask>().PlayEndTask();
    }
}
