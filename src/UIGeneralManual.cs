/*
 * Shows a catalogue of hero templates from StaticHero, filtered by hero_type on the role tab or by
 * camp on the country tab, and reuses a pool of heads in a grid. The first Update after Start
 * builds the role list. Each tab click swaps the tab sprites, resets that filter value to 1 and
 * rebuilds the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGeneralManual : MonoBehaviour
{
	private enum SHOW_MODE
	{
		ROLE,
		COUNTRY
	}

	/// <summary>
	/// Sprite names swapped between the two tab buttons to mark the active one.
	/// </summary>
	private const string SELECT_IMG = "common_32";
	private const string UNSELECT_IMG = "common_31";

	public UIScrollView scrollView;
	public UIGrid grid;
	private GameObject gridObj;
	public UISprite typeIcon;
	public UILabel title;
	public UISprite roleBtn;
	public UISprite contryBtn;
	public UIGeneralManualHead m_prfbItem;

	private List<UIGeneralManualHead> headLst = new List<UIGeneralManualHead>();
	private int curRoleType;
	private int curContryType;
	/// <summary>
	/// False until the first Update builds the role list.
	/// </summary>
	private bool bCreate;
	private UIGeneralManual.SHOW_MODE curShowMode;

	private void OnEnable()
	{
		UIManager.HideRenderTextureCamera ();
		UIManager.HideMainCamera ();
		UICurrencyManager.ShowRightVisble (false);
	}


	void OnDisable()
	{
		// Restores the main screen only when the app is not quitting.
		if(!GlobalData.bAppQuit)
		{
			UICurrencyManager.ShowRightVisble(true);
							UIManager.ResumeMainCamera();
							MainMenuManager.Back2MainMenu ();
		}

	}
	// Use this for initialization
	void Start ()
	{
		bCreate = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		if (!bCreate) {
			bCreate = true;
			OnRoleButtonClick ();
								}
	}

	public void OnRoleButtonClick ()
	{
		roleBtn.spriteName = SELECT_IMG;
		contryBtn.spriteName = UNSELECT_IMG;
		curRoleType = 1;
		curShowMode = SHOW_MODE.ROLE;
		CreateList ();
	}

	public void OnContryButtonClick ()
	{
		roleBtn.spriteName = UNSELECT_IMG;
		contryBtn.spriteName = SELECT_IMG;
		curContryType = 1;
		curShowMode = SHOW_MODE.COUNTRY;
		CreateList ();
	}

	/// <summary>
	/// Hides every pooled head, then walks the template rows, parsing column 0 as the id. Matching
	/// templates fill slots from 0 upward through cur, so with three matches slots 0 to 2 are shown
	/// and the rest stay hidden.
	/// </summary>
	private void CreateList ()
	{
		int i = 0;
		for (i = 0; i < headLst.Count; i++) {
			headLst [i].Hide ();
		}
	
		gridObj = grid.gameObject;
		int cur = 0;
		int heroCount = 0;
		heroCount = StaticHero.Instance ().num ();
		string[,] heroDataArray = StaticHero.Instance ().getDataArray ();
		for (i = 0; i < heroCount; i++) {
			int id = int.Parse (heroDataArray [i, 0]);
			int heroType = StaticHero.Instance ().getInt (id, "hero_type");
			int heroCamp = StaticHero.Instance ().getInt (id, "camp");
			// This template id is always left out of the catalogue.
			if (id == 100001) {
				continue;
			}
			// role
			if ((curShowMode == SHOW_MODE.ROLE
			     && heroType == curRoleType)
			    || (curShowMode == SHOW_MODE.COUNTRY
			    && heroCamp == curContryType)) {
				CreateItem (cur, id);
				cur++;
			}
		}
		grid.repositionNow = true;

	}

	/// <summary>
	/// Reuses the pooled head at _idx, or adds a new one when the pool is too short; callers pass
	/// consecutive indices, so the pool grows by one at a time.
	/// </summary>
	UIGeneralManualHead CreateItem (int _idx, int _id)
	{
		UIGeneralManualHead item = null;
		if (_idx < headLst.Count) {
			item = headLst [_idx];
		} else {
			item = KMTools.AddChild<UIGeneralManualHead> (gridObj, m_prfbItem);
			headLst.Add (item);
		}
		item.SetData (_id);
		item.Show ();
		return item;
	}
	
}
