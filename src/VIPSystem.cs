/*
 * Drives the VIP level page. Each enable hides the right-side currency display and arms a one-shot
 * Update that centers the scroll view on the player's VIP level and then refreshes. refresh fills
 * the current and next level icons, the experience bar and the remaining-experience text, then
 * updates the page buttons. Paging left or right scrolls the view and refreshes again.
 */
using UnityEngine;

public class VIPSystem : MonoBehaviour {
	public UISprite curLevelIcon;
	public UISprite curLevelName;
	public UISprite nextLevelIcon;
	public UISprite nextLevelName;
	public UIProgressBar levelBar;
	public UILabel levelBarValue;
	public UILabel describeNum;
	public UILabel describeLabel;
	public ScrollViewList_Pro vipScroll;
	public UIButton leftBtn;
	public UIButton rightBtn;
	public GameObject leftBtnBack;
	public GameObject rightBtnBack;
	public UILabel DesLabel;
	public GameObject NextLevel;
	private bool first = true;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Runs once per enable; OnEnable resets the flag, so reopening the page re-centers it.
		if(first == true)
		{
			first = false;
			int viplevel = MonoInstancePool.getInstance<UserData>(true).vipLevel;
			if (vipScroll.curShowLevel != viplevel) {
				// Level 0 is centered on page 1, the lowest page the buttons allow.
				if(viplevel <= 0)
					viplevel = 1;
				vipScroll.centerAtLevel(viplevel);
			}
			
			refresh();
		}
	}

	void OnEnable(){
		UICurrencyManager.ShowRightVisble(false);
		first = true;
	}

	void OnDisable()
	{
		UICurrencyManager.ShowRightVisble(true);
	}

	public void refresh()
	{
		int viplevel = MonoInstancePool.getInstance<UserData>(true).vipLevel;
		int vipExp = MonoInstancePool.getInstance<UserData>(true).vipExp;
		int nextLevel = 0;
		// Level 8 is the top, so next stays 8. Otherwise the target is the viewed page if it is
		// above the player's level, or else level plus one: at level 3, viewing page 5 targets 5,
		// and viewing page 2 targets 4.
		if(viplevel == 8){
			nextLevel = viplevel;
		}else{
			//当前显示级别
			if(vipScroll.curShowLevel> viplevel)
			    nextLevel = vipScroll.curShowLevel;
			else
				nextLevel = viplevel+1;
		}
		//升级所需要的值
		int needExp = VipDataManager.staticData.getInt(nextLevel,"exp");
		setLevelIcon(viplevel,nextLevel);
		levelBar.value = 0;
		// Experience is capped at the target's requirement, so the bar never exceeds full and the
		// remaining amount never goes negative.
		if(vipExp >needExp)
			vipExp = needExp;
		levelBar.value = (float)vipExp/(float)needExp ;

		levelBarValue.text = ""+vipExp+"/"+needExp;

		describeLabel.text = string.Format(TextDataManager.GetText("UI_EXCHANGE_VIP"), needExp-vipExp);

		leftRightBtn();

		// At the top level the bar is forced full, and the remaining text and next-level block are
		// hidden.
		if(viplevel == 8)
		{
			SafeGameObject.SetActiveSafe(curLevelIcon.gameObject,true);
			SafeGameObject.SetActiveSafe(describeLabel.gameObject,false);
			levelBar.value = 1;

			SafeGameObject.SetActiveSafe(NextLevel,false);
		}
		else
		{
			SafeGameObject.SetActiveSafe(curLevelIcon.gameObject,true);
			SafeGameObject.SetActiveSafe(describeLabel.gameObject,true);
		}
	}

	public void FreshWhenScroll()
	{

	}

	public void leftPage()
	{
		vipScroll.scrollLeft();
		refresh();
	}

	public void rightPage()
	{
		vipScroll.scrollRight();
		refresh();
	}

	/// <summary>
	/// Left is disabled at page 1 or below and right at page 8 or above; each back object mirrors
	/// its button's enabled state.
	/// </summary>
	private void leftRightBtn()
	{
		if(vipScroll.curShowLevel <= 1)
		{
			leftBtn.isEnabled = false;
			rightBtn.isEnabled = true;
		}
		else if(vipScroll.curShowLevel >= 8)
		{
			leftBtn.isEnabled = true;
			rightBtn.isEnabled = false;
		}
		else
		{
			leftBtn.isEnabled = true;
			rightBtn.isEnabled = true;
		}

		SafeGameObject.SetActiveSafe(leftBtnBack,leftBtn.isEnabled);
		SafeGameObject.SetActiveSafe(rightBtnBack,rightBtn.isEnabled);
	}
	private void setLevelIcon(int level,int nextLevel)
	{
		curLevelIcon.spriteName = GlobalFunc.GetVipNumSpriteName(level);
		curLevelName.spriteName = GlobalFunc.GetVipNameSpriteName(level);
		nextLevelIcon.spriteName = GlobalFunc.GetVipNumSpriteName(nextLevel);
		nextLevelName.spriteName = GlobalFunc.GetVipNameSpriteName(nextLevel);
		
		curLevelIcon.MakePixelPerfect();
		curLevelName.MakePixelPerfect();
		nextLevelIcon.MakePixelPerfect();
		nextLevelName.MakePixelPerfect();

		// Name sprites are hidden when GlobalData.bOverseas is set; the number icons stay visible.
		SafeGameObject.SetActiveSafe(curLevelName.gameObject,!GlobalData.bOverseas);
		SafeGameObject.SetActiveSafe(nextLevelName.gameObject,!GlobalData.bOverseas);
	}
}
