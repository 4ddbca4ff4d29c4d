/*
 * Window that lists star-count award tiers from StaticStar_award, lets the player claim a tier's
 * awards or jump to the map. Update watches DungeonDataManager's dirty flag and, when it is set,
 * CreateList refreshes pooled rows and picks m_perfectItem. The scroll view is then moved so that
 * this row sits at the top. Enabling hides the currency bar, main menu and main camera, and
 * disabling restores them unless the app is quitting. bEnable gates both claiming and going to the
 * map, so once a goto is scheduled further taps are ignored until Show or OnEnable sets it again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIDungeonStarAwardSysWnd : MonoBehaviour {
	[SerializeField] private UIDungeonStarAwardItem m_prfbItem;
	[SerializeField] private UIScrollView m_scrollView;
	[SerializeField] private UIGrid m_grid;
	[SerializeField] private UILabel m_curStar;
	[SerializeField] private Transform m_cursor;

	private List<UIDungeonStarAwardItem> m_itemPool = new List<UIDungeonStarAwardItem>();
	private bool bEnable = true;
	
	private void Update() {
		// The flag is cleared before rebuilding so one change causes one rebuild; SetCursor(-1)
		// hides the cursor.
		if (DungeonDataManager.instance.isStarAwardDirty) {
			DungeonDataManager.instance.isStarAwardDirty = false;
			CreateList();
			SetCursor(-1);
			ShowPerfectItem();
		}
	}
	
	private void OnEnable() {
		bEnable = true;
		// Uses the row picked by the last CreateList; before any build it is null and nothing
		// scrolls.
		ShowPerfectItem();

		UICurrencyManager.Hide();

		// Hide MainMenu
		MainMenuManager.instance.MoveOutofCamera();
		UIManager.HideMainCamera();
	}
	
	private void OnDisable() {
		if (!GlobalData.bAppQuit) {
			UIManager.ResumeMainCamera();
			
			// Recover MainMenu
			MainMenuManager.Back2MainMenu();

			UICurrencyManager.Show();
		}
	}

	public void Show() {
		SafeGameObject.SetActiveSafe(gameObject, true);
		bEnable = true;
	}
	
	public void Hide() {
		SafeGameObject.SetActiveSafe(gameObject, false);
	}
	
	private void CreateList() {
		int i = 0;
		// Every pooled row is hidden first and CreateItem shows only the rows it reuses, so
		// leftovers from a longer earlier list stay hidden.
		for (i = 0; i < m_itemPool.Count; i++) {
			m_itemPool[i].Hide();
		}

		m_perfectItem = null;
		int totalStar = DungeonDataManager.instance.GetTotalStar();
		Transform someNextCanTakeAwardItem = null;
		int myTotalStar = DungeonDataManager.instance.GetTotalStar();
		int prevStarValue = -1;
		int totalStarAwardNum = StaticStar_award.Instance().num();
		for (i = 0; i < totalStarAwardNum; i++) {
			int nStar = StaticStar_award.Instance().allID[i];
            
            int lastTotalStar = -1;
            // Only the tier whose range (previous ID, this ID] holds the player's stars, or the
            // last tier when stars exceed it, gets the star count. Example with tiers 10, 20, 30:
            // 15 stars go to tier 20, 0 stars to tier 10, 35 stars to tier 30; all others get -1.
            if ((myTotalStar <= nStar && myTotalStar > prevStarValue) ||
                (i == totalStarAwardNum - 1 && myTotalStar > nStar)) {
                lastTotalStar = myTotalStar;
            }            
            
            prevStarValue = nStar;
            UIDungeonStarAwardItem item = CreateItem(i, nStar, lastTotalStar);
            
            // The first reached but unclaimed tier wins, and checking stops once it is found.
            // Failing that, the first tier above the player's stars is used, and failing both, the
            // first row.
            if (m_perfectItem == null) {
                bool hasStarAwardTaken = DungeonDataManager.instance.HasStarAwardTaken(nStar);
                if (totalStar >= nStar && hasStarAwardTaken == false) {
                    m_perfectItem = item.transform;
                }
                
                if (someNextCanTakeAwardItem == null && totalStar < nStar) {
                    someNextCanTakeAwardItem = item.transform;
                }
            }
		}
		
		if (m_perfectItem == null) {
			m_perfectItem = someNextCanTakeAwardItem;
		}
		
		if (m_perfectItem == null) {
			m_perfectItem = m_itemPool[0].transform;
		}
		
		m_grid.Reposition();
	}
	
	/// <summary>
	/// Rows are reused by index and created only past the pool's end. New rows get their drag
	/// handler tied to this scroll view so dragging a row scrolls the list. Data and both callbacks
	/// are set again on every call.
	/// </summary>
	private UIDungeonStarAwardItem CreateItem(int idx, int nStar, int totalStar = -1) {
		UIDungeonStarAwardItem item = null;

		if (idx < m_itemPool.Count) {
			item = m_itemPool[idx];
		}
		else {
			item = KMTools.AddChild<UIDungeonStarAwardItem>(m_grid.gameObject, m_prfbItem);
			m_itemPool.Add(item);
			UIDragScrollView uidsv = item.gameObject.GetComponent<UIDragScrollView>();
			if( uidsv!=null )
			{
				uidsv.scrollView = m_scrollView;
			}
		}
		
		if (item != null) {
			item.SetData(nStar, totalStar);
			item.takeEvent = OnTakeAward;
			item.gotoEvent = OnGotoDelay;
			item.Show();
		}
		
		return item;
	}

	/// <summary>
	/// Marks the tier as taken and turns award columns 1 and 2 into popup entries. Any gold or
	/// diamond award is reported to AndroidScript with "1" for gold or "2" for diamond. Nothing
	/// happens while a goto is pending.
	/// </summary>
	public void OnTakeAward(int nStar) {
		
		if (bEnable) {
			DungeonDataManager.instance.TakeStarAward(nStar);
			
			List<SuccessItem> hasTakenAward = new List<SuccessItem>();
			
			// Award Item 1
			int awardType1 = StaticStar_award.Instance().getInt(nStar, "awardtype1");
			int awardid1 = StaticStar_award.Instance().getInt(nStar, "awardid1");
			int awardCount1 = StaticStar_award.Instance().getInt(nStar, "awardcount1");
			GetSuccessItem(hasTakenAward, awardType1, awardid1, awardCount1);

			// Award Item 2
			int awardType2 = StaticStar_award.Instance().getInt(nStar, "awardtype2");
			int awardid2 = StaticStar_award.Instance().getInt(nStar, "awardid2");
			int awardCount2 = StaticStar_award.Instance().getInt(nStar, "awardcount2");
			GetSuccessItem(hasTakenAward, awardType2, awardid2, awardCount2);
			
			// Times Report
			if (awardType1 == (int)GlobalDef.AwardType.PT_GOLD) {
				AndroidScript.instance.onReward(awardCount1.ToString(), GlobalDef.RewordType.STAR_REWORD, "1");
			}
			if (awardType1 == (int)GlobalDef.AwardType.PT_DIAMOND) {
				AndroidScript.instance.onReward(awardCount1.ToString(), GlobalDef.RewordType.STAR_REWORD, "2");
			}
			if (awardType2 == (int)GlobalDef.AwardType.PT_GOLD) {
				AndroidScript.instance.onReward(awardCount2.ToString(), GlobalDef.RewordType.STAR_REWORD, "1");
			}
			if (awardType2 == (int)GlobalDef.AwardType.PT_DIAMOND) {
				AndroidScript.instance.onReward(awardCount2.ToString(), GlobalDef.RewordType.STAR_REWORD, "2");
			}

			// PopupWindow HasTakenAwards
			UIShowSuccessWindow.instance.Show(this.gameObject, hasTakenAward.ToArray());
		}
	}
	
	/// <summary>
	/// Equipment needs only a positive id; materials and heroes need a positive id and count;
	/// diamond, gold and exp need a positive count; rune, skill-point and unknown types add
	/// nothing.
	/// </summary>
	private void GetSuccessItem(List<SuccessItem> _list, int _type, int _id, int _num) {
		switch ((GlobalDef.AwardType)_type) {
		case GlobalDef.AwardType.PT_EQUIP:
			if (_id > 0) {
				string icon = StaticEquipment.Instance().getStr(_id, "icon");
				string name = TextDataManager.GetStrFromStaticData(StaticEquipment.Instance(), _id, "name");
				_list.Add(new SuccessItem(icon, name, _num, SuccessItem.AtlasType.Equipment));
			}
			break;
		case GlobalDef.AwardType.PT_ENFORCE:
			if (_id > 0 && _num > 0) {
				string icon = StaticMaterial.Instance().getStr(_id, "icon");
                string name = EquipMatItem.GetName(_id);
				_list.Add(new SuccessItem(icon, name, _num));
			}
			break;
		case GlobalDef.AwardType.PT_RUNE:
			break;
		case GlobalDef.AwardType.PT_DIAMOND:
			if (_num > 0) {
				_list.Add(new SuccessItem("ui_mon_yuanbao1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_DIAMOND"), _num));
			}
			break;
		case GlobalDef.AwardType.PT_HERO:
			if (_id > 0 && _num > 0) {
				string icon = StaticHero.Instance().getStr(_id, "icon");
				string name = TextDataManager.GetStrFromStaticData(StaticHero.Instance(), _id, "name");
				_list.Add(new SuccessItem(icon, name, _num, SuccessItem.AtlasType.Hero));
			}
			break;
		case GlobalDef.AwardType.PT_GOLD:
			if (_num > 0) {
				_list.Add(new SuccessItem("ui_mon_yinliang1", TextDataManager.GetText("UI_TEXT_ITEM_NAME_GOLD"), _num));
			}
			break;
		case GlobalDef.AwardType.PT_SPOINT:
			break;
		case GlobalDef.AwardType.PT_EXP:
			if (_num > 0) {
                SuccessItem.AtlasType atlasType = GlobalData.bOverseas ? SuccessItem.AtlasType.HerorBigFace : SuccessItem.AtlasType.Default;
				_list.Add(new SuccessItem("item_exp_c6", TextDataManager.GetText("UI_TEXT_ITEM_NAME_EXP"), _num, atlasType));
			}
			break;
		default :
			break;
		}
	}

	/// <summary>
	/// Clears bEnable and calls OnGoto by name after 0.2 seconds, so repeated taps or claims in
	/// between are ignored; bEnable stays false until Show or OnEnable.
	/// </summary>
	public void OnGotoDelay(int nStar) {
		if (bEnable) {
			bEnable = false;
			Invoke("OnGoto", 0.2f);
		}
	}

	public void OnGoto() {
		UIManager.instance.hideAll();
		MainMenuManager.instance.showMap();
		DungeonDataManager.instance.uiMng.ShowLast();
	}
	
	/// <summary>
	/// A negative value hides the cursor. Otherwise it is placed at y = -totalLen * current / max,
	/// using the field totalStar (not CreateList's local), lazily set to the largest tier. Example:
	/// 30 of 60 stars gives y = -220.
	/// </summary>
	private void SetCursor(int nCurStar) {
		if (nCurStar < 0) {
			SafeGameObject.SetActiveSafe(m_cursor.gameObject, false);
		}
		else {
			SafeGameObject.SetActiveSafe(m_cursor.gameObject, true);

			if (m_curStar) {
				m_curStar.text = "x" + nCurStar;
			}
			
			if (totalStar == 0) {
				totalStar = GetMaxStar();
			}
			
			if (m_cursor) {
				Vector3 pos = m_cursor.localPosition;
				pos.y = -totalLen * ((float)nCurStar / (float)totalStar);
				m_cursor.localPosition = pos;
			}
		}
	}
	
	/// <summary>
	/// Largest star ID in the table, or 0 when it is empty.
	/// </summary>
	private int GetMaxStar() {
		int ret = 0;
		int totalStarItem = StaticStar_award.Instance().num();
		for (int i = 0; i < totalStarItem; i++) {
			int nStar = StaticStar_award.Instance().allID[i];
			
			if (nStar > ret) {
				ret = nStar;
			}
		}
		
		return ret;
	}
	
	// PerfectItem
	private int totalLen = 440;
	private int totalStar = 0;
	private Transform m_perfectItem = null;

	private void ShowPerfectItem() {
		ShowItemInViewTop(m_perfectItem);
	}
	
	/// <summary>
	/// The offset is the clip top minus the item's y, truncated to int. Example: clip top 0 and
	/// item at -300 move the content up by 300. Bounds are clamped afterwards, so rows near the end
	/// may stop short of the top.
	/// </summary>
	private void ShowItemInViewTop(Transform itemTransform) {
		if (itemTransform != null) {
			int nOffsetDistance = 0;
			float scrollViewTopY = m_scrollView.panel.clipOffset.y;
			Vector3 itemPos = itemTransform.localPosition;
			nOffsetDistance = (int)(scrollViewTopY - itemPos.y);
			if (nOffsetDistance != 0) {
				Vector3 someOffset = new Vector3(0, nOffsetDistance, 0);
				m_scrollView.DisableSpring();
				m_scrollView.MoveRelative(someOffset);
				m_scrollView.RestrictWithinBounds(true, m_scrollView.canMoveHorizontally, m_scrollView.canMoveVertically);
			}
		}
	}
	
	private void MakeSureItemInView(Transform itemTransform) {
		if (itemTransform != null) {
			int nOffsetDistance = 0;
			float scrollViewTopY = m_scrollView.panel.clipOffset.y;
			float scrollViewVisibleHeight = m_scrollView.panel.finalClipRegion.w;
			Vector3 itemPos = itemTransform.localPosition;
			// Above the top edge, the row is scrolled down to the top. Below the visible area less
			// one cell height, it is scrolled just far enough to show it. Otherwise nothing moves.
			if (itemPos.y > scrollViewTopY) {
				nOffsetDistance = (int)(scrollViewTopY - itemPos.y);
			}
			else if (itemPos.y + scrollViewVisibleHeight - m_grid.cellHeight < scrollViewTopY) {
				nOffsetDistance = (int)(scrollViewTopY - (itemPos.y + scrollViewVisibleHeight - m_grid.cellHeight));
			}
			
			if (nOffsetDistance != 0) {
				Vector3 offsetPos = new Vector3(0, nOffsetDistance, 0);
				m_scrollView.DisableSpring();
				m_scrollView.MoveRelative(offsetPos);
				m_scrollView.RestrictWithinBounds(true, m_scrollView.canMoveHorizontally, m_scrollView.canMoveVertically);
			}
		}
	}
}
