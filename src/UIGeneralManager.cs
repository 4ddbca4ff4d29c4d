/*
 * Runs the hero list screen. When HeroManager marks its general data dirty, it rebuilds a pooled
 * grid of hero heads, listing non-expedition heroes first, then expedition ones, then a roll
 * button. It switches between a property panel and an upgrade or strengthen panel. m_curState
 * records which panel is active, while m_bOnSwitch and a touch blocker lock input until the hide
 * callback of a panel transition runs. Head selection, fight assignment and skill popups all share
 * m_curHeroIdx, m_curHero, m_curFightHero and curSelSkillIcon. Start registers this object with
 * HeroManager and sets m_heroMng, which Update needs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIGeneralManager : MonoBehaviour
{
	/// <summary>
	/// The panel currently shown on the right: ShowUpgrade and ShowStrengthen set UPDATE or
	/// STRENGTHEN, and FinishedHideOtherCallback returns to PROPERTY.
	/// </summary>
	private enum CURRENT_SHOW_STATE
	{
		PROPERTY,
		UPDATE,
		STRENGTHEN
	}

	public Transform GuideSetFight;
	public Transform GuideCloseBtn;
	public Transform GuideLevelUpBtn;
	public Transform GuideConfimLevelUpBtn;
	public Transform upgradeWnd;

	private HeroManager m_heroMng;
	public UIHeroHead m_prbHeroHead;
	public Transform m_prbBtnLottery;
	/// <summary>
	/// Reused head items, where entry i is the i-th displayed slot and not hero index i; when the
	/// list shrinks, extra items are hidden but kept.
	/// </summary>
	private List<UIHeroHead> m_heroPool = new List<UIHeroHead>();
	public UIGrid m_heroLstGrid;
	private GameObject m_gridGameObj;
	public UIScrollView m_scrollView;
	public UIGeneralProperty m_property;
	public UIGeneralUpgrade m_upgrade;
	public UIGeneralUpgradeSuc m_upgradeSuc;
	public UIGeneralSkillDetail m_skillDetail;
	public UIExpeditionSkillInfo m_expeditionSkillInfo;
	public UIGeneralStrengthen m_strengthen;
	public GameObject m_touchCtrl;

	private CURRENT_SHOW_STATE m_curState;
	/// <summary>
	/// True while a panel hide transition waits for its callback; SelectHero ignores clicks while
	/// it is set.
	/// </summary>
	private bool m_bOnSwitch;
	private GameObject btnLottery = null;

	/// <summary>
	/// Frames left before HeroManager.finishCreateList is invoked. CreateHeroList sets 3 inside
	/// Update, and the same Update decrements it to 2, so the callback fires two frames after the
	/// rebuild frame.
	/// </summary>
	private int callBackCountdown = 0;

	/// <summary>
	/// Resolves through HeroManager.uiGeneralMng, which Start assigns, so calls made before Start
	/// get whatever HeroManager held.
	/// </summary>
	public static UIGeneralManager Instance()
	{
		return MonoInstancePool.getInstance<HeroManager>().uiGeneralMng;
	}
	// Use this for initialization
	void Start ()
	{
		// Deactivates each preplaced grid child before Destroy, because Destroy only takes effect
		// at the end of the frame.
		foreach (Transform child in m_heroLstGrid.transform)
		{
			SafeGameObject.SetActiveSafe (child.gameObject, false);
			Destroy (child.gameObject);
		}
		m_property.MyInit (this);
		m_property.onBtnFightClick = new UIGeneralProperty.OnBtnClickDel (SetFightHero);
		m_property.onBtnUpgradeClick = new UIGeneralProperty.OnBtnClickDel (ShowUpgrade);
		m_property.onBtnStrengthenClick = new UIGeneralProperty.OnBtnClickDel (ShowStrengthen);
		
		m_upgrade.MyInit (this);
		m_upgrade.onUpgradeSuccess = new EventDelegate.Callback (ShowUpgradeSuccess);
		m_strengthen.MyInit (this);

		m_upgradeSuc.MyInit (this);
		m_skillDetail.MyInit ();

		// Registering here is what lets Instance() and HeroManager reach this manager.
		m_heroMng = MonoInstancePool.getInstance<HeroManager> ();
		m_heroMng.uiGeneralMng = this;
	}



	// Update is called once per frame
	void Update ()
	{
		// Rebuilds only when flagged and then clears the flag; SetFightHero raises the flag so the
		// list is rebuilt on the next frame.
		if (m_heroMng.isGeneralDirty)
		{
			CreateHeroList ();
			m_heroMng.isGeneralDirty = false;
		}
		UpdateRollRedDot ();
		if (callBackCountdown > 0) {
			callBackCountdown --;
			if ((callBackCountdown <= 0)
			    && (m_heroMng.finishCreateList != null)) {
				m_heroMng.finishCreateList();
				m_heroMng.finishCreateList = null;
			}
		}
	}

	void OnEnable ()
	{
		// Each opening resets to the property panel with the other panels hidden and no skill icon
		// selected.
		UIManager.HideRenderTextureCamera ();
		UIManager.HideMainCamera ();
		UICurrencyManager.ShowRightVisble (false);
		RefreshUIHeroList ();
		// set default state to PROPERTY
		m_curState = CURRENT_SHOW_STATE.PROPERTY;
		m_bOnSwitch = false;
		// hide upgrade UI
		m_upgrade.Hide (null);
		m_property.Refresh ();
		m_property.Show (false);
		m_upgradeSuc.Hide ();
		m_skillDetail.Hide (false);
		m_strengthen.Hide (null);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}
		EnableTouch (true);
		HeroManager.instance.isGeneralUIShown = true;
		// Setting 100 makes the next UpdateRollRedDot call (101 >= 100) refresh the red dot at
		// once.
		tmpTick = 100;
		HeroManager.instance.SetHasNewGeneral(false);
		HeroManager.instance.bIsFightGeneralLevelStateDirty = true;
	}

	void OnDisable()
	{
		// Restores the main screen only when the app is not quitting.
		if(!GlobalData.bAppQuit)
		{
			UICurrencyManager.ShowRightVisble(true);
			UIManager.ResumeMainCamera();
			MainMenuManager.Back2MainMenu ();
			if(HeroManager.instance != null)
			{
				HeroManager.instance.isGeneralUIShown = false;
			}
			// Drops any pending list callback so it cannot fire after the screen is reopened.
			callBackCountdown = 0;
			m_heroMng.finishCreateList = null;
			m_upgrade.Hide(null);
			m_strengthen.Hide(null);
			m_property.Show(false);
		}
	}

	private void CreateHeroList ()
	{
		m_gridGameObj = m_heroLstGrid.gameObject;

		// Hides every pooled head; GetHeroItem shows again those reused below.
		for (int i = 0; i < m_heroPool.Count; i++) {
			// hide all items
			m_heroPool [i].Hide ();
		}
		
		// The roll button is destroyed on each rebuild and added again after all the heads.
		if (btnLottery != null) {
			SafeGameObject.SetActiveSafe(btnLottery, false);
			Destroy (btnLottery);
			btnLottery = null;
		}
		HeroManager mng = MonoInstancePool.getInstance<HeroManager> ();
		// Passes the current index in and takes back an updated one through out, so m_curHeroIdx
		// matches the sorted order used below.
		mng.SortGeneralDict2 (m_curHeroIdx, out m_curHeroIdx);
		int totalCount = mng.getGeneralCount ();
		Transform tm = transform;
		// generals
		int itemIdx = 0;
		// Two passes fill the slots. With heroes 0 to 3 where hero 1 is on expedition, slots 0, 1
		// and 2 get heroes 0, 2 and 3, and slot 3 gets hero 1.
		for (int general = 0; general < totalCount; general++) {
			HeroData singleHero = HeroManager.instance.getHero (general);
			if (singleHero.isExpedition) {
				continue;
			}
			UIHeroHead item = GetHeroItem (itemIdx++);
			if(item == null)
			{
				continue;
			}
			SetHeroItemData (item, general);
		}
		// expediton generals
		for (int i = 0; i < totalCount; i++) {
			HeroData singleHero = HeroManager.instance.getHero (i);
			if (singleHero.isExpedition) {
				UIHeroHead item = GetHeroItem (itemIdx++);
				if(item == null)
				{
					continue;
				}
				SetHeroItemData (item, i);
			}
		}

		// Selects the shown head whose hero index matches the current hero index.
		for (int i = 0; i < m_heroPool.Count; i++) {
			if (m_heroPool [i].gameObject.activeSelf && m_heroPool [i].heroIdx == m_curHeroIdx) {
				SelectHero (m_heroPool [i]);
				break;
			}
		}

		// roll buttons
		btnLottery = KMTools.AddChild<Transform> (m_gridGameObj, m_prbBtnLottery).gameObject;
		if (btnLottery != null) {
			UIRollButton btn = btnLottery.GetComponent<UIRollButton> ();
			if (btn != null) {
				btn.parentScrollView = m_scrollView;
				btn.parentGrid = m_heroLstGrid;
			}
		}

		m_heroLstGrid.repositionNow = true;
		// Starts the countdown that Update uses to call finishCreateList.
		callBackCountdown = 3;
	}
	
	/// <summary>
	/// Marks the head as selected or fighting and records it in m_curHero or m_curFightHero, which
	/// SelectHero and SetFightHero later clear.
	/// </summary>
	private void SetHeroItemData (UIHeroHead item, int idx)
	{
		HeroManager mng = HeroManager.instance;
		item.SetHero (idx);
		item.SetSelect (m_curHeroIdx == idx);
		if (m_curHeroIdx == idx) {
			m_curHero = item;
		}
		item.SetFight (idx == mng.curGeneralIdx);
		if (idx == mng.curGeneralIdx) {
			m_curFightHero = item;
		}
	}
	
	/// <summary>
	/// Returns pooled item idx, or creates one at the end of the pool. Only new items get the click
	/// handler and drag-scroll component, so reuse never adds them twice.
	/// </summary>
	private UIHeroHead GetHeroItem (int idx)
	{
		UIHeroHead heroItem = null;
		if (idx < m_heroPool.Count) {
			heroItem = m_heroPool [idx];
		} else {
			heroItem = KMTools.AddChild<UIHeroHead> (m_gridGameObj, m_prbHeroHead);
			m_heroPool.Add(heroItem);
			heroItem.eventOnClick = new UIHeroHead.OnClickDelegate (SelectHero);
			UIDragScrollView scrollCs = heroItem.gameObject.AddComponent<UIDragScrollView> ();
			scrollCs.scrollView = m_scrollView;
		}
		if (heroItem) {
			heroItem.Show ();
		}
		return heroItem;
	}
	#region upgrade function
	/// <summary>
	/// Closes skill popups, loads the hero into the upgrade panel and starts hiding the property
	/// panel. The upgrade panel appears in FinishedHidePropertyCallback, and touch stays blocked
	/// until then.
	/// </summary>
	public void ShowUpgrade ()
	{
		m_expeditionSkillInfo.Hide ();
		m_skillDetail.Hide (false);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}

		m_upgrade.SetHero (m_curHeroIdx);
		// transform the UI state
		m_property.Hide (FinishedHidePropertyCallback);
		m_curState = CURRENT_SHOW_STATE.UPDATE;
		m_bOnSwitch = true;
		EnableTouch (false);
	}
	#endregion

	#region strengthen function
	public void ShowStrengthen ()
	{
		m_expeditionSkillInfo.Hide ();
		m_skillDetail.Hide (false);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}
			
		m_strengthen.SetHero (m_curHeroIdx);
		// transform the UI state
		m_property.Hide (FinishedHidePropertyCallback);
		m_curState = CURRENT_SHOW_STATE.STRENGTHEN;
		m_bOnSwitch = true;
		EnableTouch (false);
	}
	#endregion

	bool CheckUpgrade(int _heroIdx)
	{
		bool bRet = true;
		HeroManager mng = MonoInstancePool.getInstance<HeroManager>();
		HeroData theHero = mng.getHero(_heroIdx);
		int maxLvl = 0, curReachExp = 0;
		theHero.ComputeLevelUp(1, out maxLvl, out curReachExp);
		HeroData mainHero = mng.getMainHero();
		bRet = maxLvl <= mainHero.level;
		
		return bRet;
	}
	/// <summary>
	/// Any state other than UPDATE shows the strengthen panel.
	/// </summary>
	public void FinishedHidePropertyCallback ()
	{
		if (m_curState == CURRENT_SHOW_STATE.UPDATE) {
			m_upgrade.Show (true);
		} else {
			m_strengthen.Show (true);
		}

		m_bOnSwitch = false;
		EnableTouch (true);
	}

	private int m_curHeroIdx;
	private UIHeroHead m_curHero;
	private UIHeroHead m_curFightHero;
	private UIGeneralSkillIcon curSelSkillIcon;
	public int curHeroIdx {
		get {
			return m_curHeroIdx;
		}
		set {
			m_curHeroIdx = value;
		}
	}

	/// <summary>
	/// Treats idx as a pool slot and ignores it when out of range; the PROPERTY and STRENGTHEN
	/// branches then overwrite m_curHeroIdx with the head's heroIdx.
	/// </summary>
	public void SelectHero (int idx)
	{
		if (idx < m_heroPool.Count) {
			m_curHeroIdx = idx;
			SelectHero (m_heroPool [idx]);
		}
	}

	public void SelectHero (UIHeroHead sender)
	{
		if (!m_bOnSwitch
						&& sender != null) {
			// In upgrade mode the click goes to the upgrade panel, and the selected head here
			// stays unchanged.
			if (m_curState == CURRENT_SHOW_STATE.UPDATE) {
				m_upgrade.SelectHero (sender);
			} else if (m_curState == CURRENT_SHOW_STATE.STRENGTHEN) {
				if (m_curHero != null) {
					m_curHero.SetSelect (false);
				}
				m_curHero = sender;
				sender.SetSelect (true);
				m_curHeroIdx = sender.heroIdx;
				
				// Refreshes the property panel for the new hero, then leaves strengthen through
				// Back2Property, whose callback shows the property panel again.
				m_property.Show (false);
				ShowProperty ();
				
				m_property.Hide (null);
				Back2Property ();
			} else {
				if (m_curHero != null) {
					m_curHero.SetSelect (false);
				}
				m_curHero = sender;
				sender.SetSelect (true);
				m_curHeroIdx = sender.heroIdx;
				
				// In property mode both other panels are hidden without callbacks, so the switch
				// flag is cleared directly.
				m_upgrade.Hide (null);
				m_strengthen.Hide (null);
				m_curState = CURRENT_SHOW_STATE.PROPERTY;
				m_bOnSwitch = false;

				m_property.Show (false);
				ShowProperty ();
			}
		}
	}

	/// <summary>
	/// Loads the current hero into the property panel and closes any open skill popup.
	/// </summary>
	public void ShowProperty ()
	{
		m_property.SetHeroData (m_curHeroIdx);
		m_expeditionSkillInfo.Hide ();
		m_skillDetail.Hide (false);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}
	}

	/// <summary>
	/// Hides the active upgrade or strengthen panel and locks input until FinishedHideOtherCallback
	/// shows the property panel.
	/// </summary>
	public void Back2Property ()
	{
		ShowProperty();
		if (m_curState == CURRENT_SHOW_STATE.UPDATE) {
			m_upgrade.Hide (FinishedHideOtherCallback);
		} else {
			m_strengthen.Hide (FinishedHideOtherCallback);
		}
		m_bOnSwitch = true;
		EnableTouch (false);
	}

	public void FinishedHideOtherCallback ()
	{
		m_property.Show (true);
		m_curState = CURRENT_SHOW_STATE.PROPERTY;
		m_bOnSwitch = false;
		EnableTouch (true);
	}

	/// <summary>
	/// Moves the fight marker from the old head to the selected one. It then sets isGeneralDirty so
	/// the next Update rebuilds the list, and SetHeroItemData re-derives the fight flags from
	/// curGeneralIdx.
	/// </summary>
	public void SetFightHero ()
	{
		m_expeditionSkillInfo.Hide ();
		m_skillDetail.Hide (false);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}

		if (m_curFightHero != null) {
			m_curFightHero.SetFight (false);
		}
		m_curFightHero = m_curHero;
		if (m_curHero != null) {
			m_curHero.SetFight (true);
		}
		HeroManager mng = MonoInstancePool.getInstance<HeroManager> ();
		mng.SetFightGeneral (m_curHeroIdx, true);
		mng.isGeneralDirty = true;
	
		m_property.RefreshFight (m_curHeroIdx);
		m_property.PlayOnFightEffect ();
	}

	public void ShowExpeditionSkillInfo(UIExpeditionSkillIcon icon)
	{
		m_skillDetail.Hide (false);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}
	}

	/// <summary>
	/// Only one skill icon is selected at a time: the previous one is cleared before the new one is
	/// marked and its detail is shown for the current hero.
	/// </summary>
	public void ShowSkillDetail(UIGeneralSkillIcon icon)
	{
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}
			
		curSelSkillIcon = icon;
		curSelSkillIcon.SetSelect(true);
		m_expeditionSkillInfo.Hide();
		HeroData data = MonoInstancePool.getInstance<HeroManager>().getHero(m_curHeroIdx);

		m_skillDetail.Show(data, icon.mySkillType, true);
	}

	/// <summary>
	/// Closes both skill popups and clears the icon selection.
	/// </summary>
	public void OnClick()
	{
		m_expeditionSkillInfo.Hide();
		m_skillDetail.Hide(false);
		if(curSelSkillIcon != null)
		{
			curSelSkillIcon.SetSelect(false);
			curSelSkillIcon = null;
		}
	}
	public void ShowUpgradeSuccess()
	{
		HeroData theHero = MonoInstancePool.getInstance<HeroManager>().getHero(m_curHeroIdx);
		m_upgradeSuc.Show(theHero, false);
	}

	/// <summary>
	/// idx is a pool slot index; an out-of-range value returns null.
	/// </summary>
	public Transform GetGeneralTransform(int idx = 1)
	{
		Transform retT = null;
		if(idx >= 0 && idx < m_heroPool.Count)
		{
			retT = m_heroPool[idx].transform;
		}
		
		return retT;
	}

	/// <summary>
	/// Refuses to close while the upgrade panel is playing its effect.
	/// </summary>
	public void Hide()
	{
		if (m_curState == CURRENT_SHOW_STATE.UPDATE 
				&& m_upgrade.bInEffect)
		{
			return;
		}
		SafeGameObject.SetActiveSafe(gameObject, false);
	}

	/// <summary>
	/// m_touchCtrl is active exactly when touch is disabled, so it acts as an input blocker.
	/// </summary>
	public void EnableTouch(bool bEnabled)
	{
		if (m_touchCtrl != null) {
			SafeGameObject.SetActiveSafe(m_touchCtrl, !bEnabled);
		}
	}

	/// <summary>
	/// Refreshes only visible heads; hidden pool items keep stale data until they are reused.
	/// </summary>
	public void RefreshUIHeroList()
	{
		for (int i = 0; i < m_heroPool.Count; i++) {
			UIHeroHead heroItem = m_heroPool[i];
			if(heroItem.gameObject.activeSelf)
			{
				heroItem.Refresh();
			}
		}
		UpdateRollRedDot();
	}
	int tmpTick = 100;
	/// <summary>
	/// Throttles red-dot updates: after a refresh resets tmpTick to 0, the next 99 calls return
	/// early and the 100th refreshes.
	/// </summary>
	private void UpdateRollRedDot()
	{
		tmpTick ++;
		if(tmpTick < 100)
		{
			return;
		}
		tmpTick = 0;
		if (btnLottery != null)
		{
			UIRollButton btn = btnLottery.GetComponent<UIRollButton>();
			if(btn != null)
			{
				btn.UpdateRedDot();
			}
		}
	}
	/// <summary>
	/// Hides the upgrade window and, during guide modules 13 or 14, advances the current guide
	/// step.
	/// </summary>
	public void closeUpgradeWnd()
	{
		if (upgradeWnd != null) {
			SafeGameObject.SetActiveSafe (upgradeWnd.gameObject, false);
		}
		// for guide
		int guideCurModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
		if (guideCurModule == 13 || guideCurModule == 14) {
			GuideManager guideMng = (GuideManager)FindObjectOfType(typeof(GuideManager));
			GuiModuleBase guideModule = guideMng.getCurEvent();
			guideModule.next();	
		}
	}
	
	public Transform GetMaxStarGeneral ()
	{
		HeroData theMaxStarHeroData = HeroManager.instance.GetMaxStarGeneral();
		if (theMaxStarHeroData == null) {
			return null;
		}
		else {
			// generalIdx is passed on as a pool slot index to GetGeneralTransform.
			return GetGeneralTransform(theMaxStarHeroData.generalIdx);
		}
	}
	
	public bool IsExpOverFlow(int addIdx)
	{
		return m_upgrade.IsExpOverFlow(addIdx);
	}
}
