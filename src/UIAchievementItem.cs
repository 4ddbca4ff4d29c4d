/*
 * One row of the achievement list. SetData looks up the achievement's static data and fills the
 * texts, the cur/num_1 progress bar and two award slots. It then picks which of the claim button,
 * finished sign, mask and unfinished sign are visible. OnClickGet runs the achievement, shows the
 * reward window under UIParent and refreshes the same controls. It also sets
 * AchievementDataManager.isDirty, so UIAchievementManager rebuilds the list on its next Update,
 * and then fires onClickGet. GMFinishItem only acts while TestOn is set.
 */
using UnityEngine;

public class UIAchievementItem : MonoBehaviour {
	
	public delegate void OnClickEvent();
	
    
    public int id { get; set; }
    public UILabel achievementPoint;
    public UILabel name;
    public UILabel dec;
    public UIProgressBar progressBar;
    public UILabel progressNum;

    public UIAtlas heroAtlas;
    public UIAtlas iconAtlas;
    public UIAtlas equipAtlas;
    public GameObject award1;
    public UISprite award1Icon;
    public UILabel award1Num;
    public GameObject award2;
    public UISprite award2Icon;
    public UILabel award2Num;

    public GameObject btnGet;
    public GameObject labelGet;
    public GameObject finishedSign;
	public GameObject unfinishedSign;

    public UISprite bg;
    public GameObject Mask;
    public GameObject btnGM;

	public OnClickEvent onClickGet;
    /// <summary>
    /// Set by UIAchievementManager when the row is filled; used as the parent for the reward
    /// window.
    /// </summary>
    public GameObject UIParent { get; set; }

    public void OnClickGet(){
		Debug.Log("get on click");
		AchievementData achieve = AchievementDataManager.instance.GetStaticData(id);
		// Run comes first, so the controls below are set from achieve.finished as it stands after
		// the claim.
		achieve.Run();

		UIShowSuccessWindow.instance.Show(UIParent, achieve.GetShowItems(), null);

		SafeGameObject.SetActiveSafe(btnGet, !achieve.finished);
		SafeGameObject.SetActiveSafe(finishedSign, achieve.finished);

		SafeGameObject.SetActiveSafe(Mask, achieve.finished);
		
		AchievementDataManager.instance.isDirty = true;
		
		if(onClickGet != null)
            onClickGet();
    }

    public void Show()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, true);
    }
    public void Hide()
    {
        SafeGameObject.SetActiveSafe(this.gameObject, false);
    }

    public void SetData(int _id){
        id = _id;

        AchievementData achieve = AchievementDataManager.instance.GetStaticData(_id);
        achievementPoint.text = achieve.achievement_point.ToString();
        name.text = achieve.name;
        dec.text = achieve.describe;
		
        // Multiplying by 1.0f forces float division: cur 3 and num_1 4 give 0.75 rather than
        // integer 0.
        float v = (achieve.cur * 1.0f) / achieve.num_1;
		
        progressBar.value = v;
		
        UIProgressThumb thum = progressBar.GetComponent<UIProgressThumb>();
		if (thum != null)
		{
		    // The thumb is refreshed by hand after the value is assigned.
		    thum.OnValueChanged();
		}
		
		progressNum.text = string.Format("{0} / {1}", achieve.cur, achieve.num_1);

        if (achieve.awardtype1 != AchievementData.ITEM_TYPE.NULL)
        {
            SafeGameObject.SetActiveSafe(award1, true);
            // Equipment awards take their sprite from equipAtlas; every other non-null type uses
            // iconAtlas.
            award1Icon.atlas = (achieve.awardtype1 == AchievementData.ITEM_TYPE.EQUIP) ? equipAtlas : iconAtlas;
            award1Icon.spriteName = AchievementData.GetAwardSpriteNameByType((int)achieve.awardtype1, (int)achieve.awardid1);
            award1Num.text = achieve.awardcount1.ToString();
        }
        else
        {
            SafeGameObject.SetActiveSafe(award1, false);
        }

        // The second slot is always shown and displays the achievement points.
        SafeGameObject.SetActiveSafe(award2, true);
        award2Num.text = achieve.achievement_point.ToString();

        // Target reached: unclaimed rows show only the claim button, and claimed rows show the
        // finished sign and mask. For example, cur 5, num_1 5 and finished false shows the button.
        if (achieve.cur >= achieve.num_1)
        {
            SafeGameObject.SetActiveSafe(btnGet, !achieve.finished);

            SafeGameObject.SetActiveSafe(finishedSign, achieve.finished);
			
		    SafeGameObject.SetActiveSafe(Mask, achieve.finished);

			SafeGameObject.SetActiveSafe(unfinishedSign, false);
        }
        else
        {
			SafeGameObject.SetActiveSafe(btnGet, false);
			SafeGameObject.SetActiveSafe(finishedSign, false);
			
			SafeGameObject.SetActiveSafe(Mask, false);
			
			SafeGameObject.SetActiveSafe(unfinishedSign, true);
        }

        SafeGameObject.SetActiveSafe(btnGM, AchievementDataManager.instance.TestOn);
    }

    public void GMFinishItem()
    {
        if (AchievementDataManager.instance.TestOn)
        {
            AchievementData achieve = AchievementDataManager.instance.GetStaticData(id);
            // Records num_1 under the achievement's dataKey, the value that progress is measured
            // against.
            DataStatistics.instance.SetRecord(achieve.dataKey, (int)achieve.num_1, false, false);
        }
    }
}
