/*
 * Lets the player feed up to five other heroes into the current hero for experience. Clicking a
 * hero head fills the first empty slot in otherHeroIdx, or clears the slot already holding that
 * hero, and each change redraws the experience and level preview. OnUpgrade checks gold and the
 * fed heroes' star levels, and CheckUpgradeExp checks the gain and whether the main hero's level
 * caps it. RealUpgrade then applies the data change and plays a timed effect chain that blocks
 * touch until ShowUpgradeSuccess. The preview fields newLvl, newExp, selfExp and activityExp are
 * shared, so ComputeExp and ComputeUpgrade must run before they are read.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJson;

public class UIGeneralUpgrade : MonoBehaviour 
{
	/// <summary>
	/// Number of feed slots; SelectHero scans exactly this many entries of otherHeroIdx.
	/// </summary>
	private const int	OTHER_COUNT = 5;
	public UIHeroHead mainHero;
	// 经验和金币.
	public UILabel costNum;
	public UISprite costIcon;

	/// <summary>
	/// Gold charged per upgrade, read from the global parameters in MyInit.
	/// </summary>
	private int cost = 0;
	public UILabel curTotalExp;
	public UILabel srcLevel;
	public UILabel desLevel;
	public UIProgressBar srcExp;
	public UIProgressBar desExp;

	public List<UISprite> otherLst = new List<UISprite>();
	public List<GameObject> otherEmpty = new List<GameObject>();
	/// <summary>
	/// Per slot, whether UpdateData consumed a hero there, so PlayUpgradeEffect spawns an effect
	/// only at used slots.
	/// </summary>
	public List<bool> otherEffect = new List<bool>();

	private Transform	m_transform;
	private GameObject 	m_gameObj;
	private UIGeneralManager	m_uiMng;

	/// <summary>
	/// Multiplier applied to fed experience, read in MyInit; it stays 1 until then.
	/// </summary>
	private float m_expFac = 1.0f;
	/// <summary>
	/// True while the upgrade effect chain runs. Hide refuses to hide while it is set, and
	/// OnDisable clears it.
	/// </summary>
	public bool bInEffect = false;

	/// <summary>
	/// Hero index to the head that selected it, so its highlight can be cleared and the head hidden
	/// once the hero is consumed.
	/// </summary>
	private Dictionary<int, UIHeroHead> otherHeroHead = new Dictionary<int, UIHeroHead>();
	private bool		bShown = false;
	private EventDelegate.Callback	m_hideCallBack;
	public EventDelegate.Callback onUpgradeSuccess;
	
	private List<int> otherHeroIdx = new List<int>();	// 经验卡片信息.
	private int newLvl = 1;		// 中间合成后的英雄等级.
	/// <summary>
	/// Experience within newLvl after the preview; written by ComputeUpgrade and used by
	/// RefreshExpBar and UpdateData.
	/// </summary>
	private int newExp = 0;
	private Color SELF_EXP_COLOR = new Color(90f/255, 254f/255, 21f/255);
	private Color ACTIVITY_EXP_COLOR = new Color(250f/255, 199f/255, 35f/255);
	private GameObject mainEffect1;
	private GameObject mainEffect2;

	/// <summary>
	/// Caches components and empties every slot visual. On the first call it fills otherHeroIdx
	/// with OTHER_COUNT entries of -1 and adds matching otherEffect flags; on later calls it resets
	/// the existing entries to -1. It also reads the gold cost and the experience factor.
	/// </summary>
	public void MyInit(UIGeneralManager mng)
	{
		m_transform = transform;
		m_gameObj = gameObject;
		m_uiMng = mng;
		
		int	 i = 0;
		int count = otherLst.Count;
		for (i = 0; i < count; ++i) 
		{
			SafeGameObject.SetActiveSafe(otherLst[i].gameObject, false);
			SafeGameObject.SetActiveSafe(otherEmpty[i], true);
		}

		otherHeroHead.Clear();
		count = otherHeroIdx.Count;
		if(count == 0)
		{
			for (i = 0; i < OTHER_COUNT;++i)
			{
				otherHeroIdx.Add(-1);
				otherEffect.Add(false);
			}
		}
		else
		{
			for (i = 0; i < count; ++i) 
			{
				otherHeroIdx[i] = -1;
			}
		}

        cost = StaticGlobal_parameter.Instance().getInt(850003, "parameter");
		costNum.text = cost.ToString();
		
		// get param factor.
		m_expFac = StaticGlobal_parameter.Instance().getFloat(850002, "parameter");
	}
	
	
	/// <summary>
	/// Queues MyReActie with zero delay on every call, even when already shown. On a first show it
	/// runs the same rotation entry as the strengthen panel, refreshes the preview, and hides
	/// leftover effect objects.
	/// </summary>
	public void Show(bool bAnim = false)
	{
		CancelInvoke("MyReActie");
		Invoke("MyReActie", 0);
		if (bShown)
			return;
		
		bShown = true;
		
		if(bAnim)
		{
			// show with animation.
			SafeGameObject.SetActiveSafe(m_gameObj, true);
			
			Vector3 ro = Vector3.zero;
			ro.Set(0, 90, 0);
			m_transform.rotation = Quaternion.Euler(ro);
			
			Vector3 vec = Vector3.zero;
			
			Quaternion qua = Quaternion.Euler(vec);
			TweenRotation rotTween = TweenRotation.Begin(m_gameObj, 0.2f, qua);
			rotTween.SetOnFinished(null);
		}
		else
		{
			// show directly.
			m_transform.rotation = Quaternion.Euler(Vector3.zero);
			SafeGameObject.SetActiveSafe(m_gameObj, true);
			UITweener comp = GetComponent<UITweener>();
			if(comp != null)
				comp.enabled = false;
		}

		RefreshExpBar();

		if(mainEffect1 != null)
		{
			SafeGameObject.SetActiveSafe(mainEffect1, false);
		}
		
		if(mainEffect2 != null)
		{
			SafeGameObject.SetActiveSafe(mainEffect2, false);
		}
	}
	/// <summary>
	/// Turning the object off and on runs OnDisable, which cancels pending effect calls, hides the
	/// effects, clears bInEffect and re-enables touch.
	/// </summary>
	private void MyReActie()
	{
		SafeGameObject.SetActiveSafe(gameObject, false);
		SafeGameObject.SetActiveSafe(gameObject, true);
	}
	/// <summary>
	/// Cancels a queued MyReActie, then returns if the panel is not shown or an upgrade effect is
	/// running. Otherwise it hides the panel at once or by tween, unselects every chosen head and
	/// clears all slots, so reopening starts with nothing selected.
	/// </summary>
	public void Hide(EventDelegate.Callback callBack = null)
	{
		CancelInvoke("MyReActie");
		if (!bShown || bInEffect)
			return;
		
		bShown = false;
		
		m_hideCallBack = callBack;

		// hide current.
		if(callBack == null)
		{
			UITweener comp = GetComponent<UITweener>();
			if(comp)
				comp.enabled = false;

			SafeGameObject.SetActiveSafe(m_gameObj, false);			
		}else{
			// hide with anim.
			Vector3 ro = Vector3.zero;
			ro.Set(0, 90, 0);
			Quaternion qua = Quaternion.Euler(ro);
			TweenRotation rotTween = TweenRotation.Begin(m_gameObj, 0.2f, qua);
			rotTween.SetOnFinished(this.OnHideAnimFinished);
		}

		foreach(var item in otherHeroHead)
		{
			item.Value.SetUpgradeSelect(false);
		}
		otherHeroHead.Clear();
	
		int count = 0;
		count = otherLst.Count;
		for (int i = 0; i < count; ++i) 
		{
			SafeGameObject.SetActiveSafe(otherLst[i].gameObject, false);
			SafeGameObject.SetActiveSafe(otherEmpty[i], true);
		}
		
		count = otherHeroIdx.Count;
		for (int i = 0; i < count; ++i) 
		{
			otherHeroIdx[i] = -1;
		}
	}
	
	public void OnHideAnimFinished()
	{
		SafeGameObject.SetActiveSafe(m_gameObj, false);
		if(m_hideCallBack != null)
		{
			m_hideCallBack();
		}
	}

	/// <summary>
	/// Stops the effect chain at whatever step it has reached and restores touch, so hiding
	/// mid-effect does not leave input blocked.
	/// </summary>
	void OnDisable()
	{
        CancelInvoke("ShowEffectLater");
        CancelInvoke("ShowUpgradeSuccess");

		if(mainEffect1)
		{
			SafeGameObject.SetActiveSafe(mainEffect1, false);
		}
		
		if(mainEffect2)
		{
			SafeGameObject.SetActiveSafe(mainEffect2, false);
		}

        bInEffect = false;
        m_uiMng.EnableTouch(true);
	}

	/// <summary>
	/// Shows idx as the main hero and clears every slot selection; if otherHeroIdx is still empty
	/// it is filled with OTHER_COUNT entries of -1.
	/// </summary>
	public void SetHero(int idx)
	{
		mainHero.SetHero(idx);

		int count = otherLst.Count;
	
		int i = 0;
		for (i = 0; i < count; ++i) 
		{
			SafeGameObject.SetActiveSafe(otherLst[i].gameObject, false);
			SafeGameObject.SetActiveSafe(otherEmpty[i], true);
		}
		
		foreach(var item in otherHeroHead)
		{
			item.Value.SetUpgradeSelect(false);
		}
		otherHeroHead.Clear();

		count = otherHeroIdx.Count;
		if(count == 0)
		{
			for (i = 0; i < OTHER_COUNT;++i)
			{
				otherHeroIdx.Add(-1);
			}
		}
		else
		{
			for (i = 0; i < count; ++i) 
			{
				otherHeroIdx[i] = -1;
			}
		}
	}

	// 刷新top bar上的信息.
	private void RefreshMainHero()
	{
		mainHero.SetHero(m_uiMng.curHeroIdx);
	}
	
	public void OnUpgrade()
	{
		// 新手
		var nguideModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
		// During guide modules 4, 13 and 14, the gold and star-level checks are skipped.
		if (nguideModule == 4 || nguideModule == 13 || nguideModule == 14)
		{
	        CheckUpgradeExp();
	        return;
		}

		int i = 0;
		
		int gold = (int)MonoInstancePool.getInstance<UserData>().gold;
		
		if(cost > gold)
		{
			UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
			return;
		}

		// Any chosen hero at star level 6 blocks the upgrade; otherwise any at star level 3 or
		// above requires confirmation first.
		bool bhaveme = false;
		HeroManager heromanager = MonoInstancePool.getInstance<HeroManager>();
		for (i = 0; i < otherHeroIdx.Count; ++i) 
		{
			var hero = otherHeroIdx[i];
			if(hero >= 0)
			{
				var heroData = heromanager.getHero(hero);
				if((int)heroData.starLevel == 6)
				{
					bhaveme = true;
					break;
				}
			}
		}
		if(bhaveme)
		{
			UITipManager.instance.ShowNormal("Tip_GeneralLevel4");
			return;
		}
		else
		{
			var hashigh = false;

			for (i = 0; i < otherHeroIdx.Count; ++i) 
			{
				var hero = otherHeroIdx[i];
				if(hero >= 0)
				{
					var heroData = heromanager.getHero(hero);
					if((int)heroData.starLevel >= 3)
					{
						hashigh = true;
						break;
					}
				}
			}
			if(hashigh)
			{
                UITipManager.instance.ShowAreYouSure(null, "Tip_GeneralLevel3", CheckUpgradeExp, null);
				return;
			}			
		}
		
		// check exp.
        CheckUpgradeExp();
	}

    // 检查当前升级后经验值能否升级, 不能升级给以相应提示, 否则进行升级操作.
    public void CheckUpgradeExp()
    {
        // A zero total, for example with every slot empty, is refused with a tip.
        var addExp = ComputeExp();
        if (addExp == 0)
        {
            UITipManager.instance.ShowNormal("Tip_AddGeneral");

            return;
        }

        var curData = GetCurGeneralData();
        // Fills newLvl and newExp, and reports whether the main hero's level cut the gain short.
        var overFlow = ComputeUpgrade(addExp);
        curData.bCurLevelUp = false;

        // 新手
        var nguideModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
        if (nguideModule == 4 || nguideModule == 13 || nguideModule == 14)
        {
            // Guide modules never show the overflow confirmation.
            overFlow = false;
        }

        // 溢出.
        if (overFlow)
        {
            // bLevelUp is set to true if the exp cause level up.
            var curLv = (int)newLvl > (int)curData.level ? true : false;
            curData.bCurLevelUp = curLv;
            // On overflow the player must confirm through ShowExpOverflow, whose confirm path is
            // UpgradeConfirm, then RealUpgrade.
            this.Invoke("ShowExpOverflow", 0.01f);
        }
        else
        {
            // bLevelUp is set to true if the exp cause level up.
            var curLv = (int)newLvl > (int)curData.level ? true : false;
            curData.bCurLevelUp = curLv;

            this.RealUpgrade();
        }
    }

	private void ShowExpOverflow()
	{
        UITipManager.instance.ShowAreYouSure(null, "Tip_GeneralLevel2", UpgradeConfirm, null);
	}

    public void UpgradeConfirm()
    {
        this.RealUpgrade();
    }

	// 开始升级.
    public void RealUpgrade()
	{
		// Data is changed before the effect starts, so the upgrade is saved even if the effect is
		// cut short by OnDisable.
		UpdateData();
		PlayUpgradeEffect();
	}

	// 实际升级部分.
	private void UpdateData()
	{
		// 扣钱.
		UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_GOLD, cost);
		// onPurchase reports this gold spend with a count of one.
		int purchaseCount = 1;
		AndroidScript.instance.onPurchase("副将升级", purchaseCount.ToString(), cost.ToString());
		
		// 删掉其它将领.
		HeroManager hm = HeroManager.instance;

		// 升级主英雄.
		HeroData mainData = GetCurGeneralData();
		// Applies the preview values from the last ComputeUpgrade, so the preview must be current
		// when this runs.
		mainData.LevelUp(newLvl, newExp);

		int i = 0;
		int cnt = 0;
		// Every slot is cleared and flagged for the effect; each consumed hero is removed from
		// HeroManager and its head hidden. The head lookup relies on every filled slot having an
		// otherHeroHead entry, which SelectHeroConfirm and CancelHero keep in step.
		for (i = 0; i < otherHeroIdx.Count;++i)
		{
			int curIdx = otherHeroIdx[i];
			otherHeroIdx[i] = -1;
			otherEffect[i] = (curIdx != -1);
			if(curIdx != -1)
			{
				++cnt;
				hm.removeHero(curIdx);
				otherHeroHead[curIdx].Hide();
			}
		}

        JsonObject obj1 = new JsonObject();
        obj1.Add("number", (object)(cnt));
        AndroidScript.instance.LogEvent("assistant", obj1.ToString());

        int idx = m_uiMng.curHeroIdx;
		// The index handed back through the out parameter replaces the manager's current hero
		// index, so GetCurGeneralData and RefreshMainHero use it from now on.
		hm.RemoveEmptyGeneral(idx, out idx, true);			
        m_uiMng.curHeroIdx = idx;

        otherHeroHead.Clear();

		LocalData.instance().SaveBaseData();
		hm.saveGeneralHero();
	}
	
	/// <summary>
	/// Blocks touch, sets bInEffect, empties all slot visuals, and spawns an effect at each used
	/// slot plus a first effect on the main hero. ShowEffectLater follows 1.5 seconds later, and
	/// ShowUpgradeSuccess 0.8 seconds after that, 2.3 seconds in total.
	/// </summary>
	private void PlayUpgradeEffect()
	{
		m_uiMng.EnableTouch(false);
		bInEffect = true;
		
		for(int i = 0; i < otherLst.Count; ++i)
		{
			SafeGameObject.SetActiveSafe(otherLst[i].gameObject, false);
			SafeGameObject.SetActiveSafe(otherEmpty[i], true);
			
			bool bUsed = otherEffect[i];
			if(bUsed)
			{
                Transform tside = PrefabManager.Instance().Spawn("ef_UI_zhuangbeishengji01_1");
                tside.position = otherLst[i].transform.position;
			}
		}
		
		Transform effect1 = PrefabManager.Instance().Spawn("ef_UI_fujiangtunshi01");
		effect1.position = mainHero.transform.position;
	    // Kept so that Show and OnDisable can deactivate it later.
	    mainEffect1 = effect1.gameObject;

        this.Invoke("ShowEffectLater", 1.5f);
	}

    private void ShowEffectLater()
    {
        Transform effect1 = PrefabManager.Instance().Spawn("ef_UI_fujiangtunshi02");
        effect1.position = mainHero.transform.position;
        mainEffect2 = effect1.gameObject;

        Invoke("ShowUpgradeSuccess", 0.8f);
    }

	/// <summary>
	/// Ends the effect chain: touch is unblocked, onUpgradeSuccess runs, and the main head is
	/// redrawn with the index UpdateData wrote back.
	/// </summary>
	private void ShowUpgradeSuccess()
	{
		m_uiMng.EnableTouch(true);
		bInEffect = false;
		if(onUpgradeSuccess != null)
		{
			onUpgradeSuccess();
		}

		RefreshMainHero();
	}

	/////  Callbacks.
	// 点击某个头像.
	public void SelectHero(UIHeroHead sender)
	{
		int selectIdx = sender.heroIdx;
		HeroManager hm = HeroManager.instance;

		// The current main hero, HeroManager's curGeneralIdx and heroes on expedition cannot be
		// chosen as feed.
		if(selectIdx != m_uiMng.curHeroIdx && selectIdx != hm.curGeneralIdx && !sender.IsExpedition)
		{
			int emptyIdx = -1;
			// One pass finds the first empty slot and checks whether this hero is already chosen;
			// if it is, the click deselects it instead. When no slot is empty, the click only
			// refreshes the bar.
			for (int i = 0; i < OTHER_COUNT; i++) 
			{
				int idx = otherHeroIdx[i];
				if(idx == -1 && emptyIdx == -1)
					emptyIdx = i;

				if(selectIdx == idx)
				{
					CancelHero(i);
					return;
				}
			}

			
			if(emptyIdx >= 0)
			{
				HeroData data = HeroManager.instance.getHero(selectIdx);
                // The chosen slot and head are handed to SelectHeroConfirm through the fields
                // below.
                tmpFirstEmpty = emptyIdx;
                tmpSelUI = sender;
                SelectHeroConfirm();
			}
		}

		RefreshExpBar();
	}

	private int tmpFirstEmpty;
	private UIHeroHead tmpSelUI;
	/// <summary>
	/// Stores the hero in slot tmpFirstEmpty, shows its icon, marks the head selected and records
	/// it in otherHeroHead. Dictionary.Add throws on a repeated key, which SelectHero avoids by
	/// deselecting a hero that is already in a slot.
	/// </summary>
	public void SelectHeroConfirm()
	{
		int selectIdx = tmpSelUI.heroIdx;
		HeroData data = HeroManager.instance.getHero(selectIdx);
		
		otherHeroIdx[tmpFirstEmpty] = selectIdx;

		otherLst[tmpFirstEmpty].spriteName = data.icon;

		SafeGameObject.SetActiveSafe(otherLst[tmpFirstEmpty].gameObject, true);
		SafeGameObject.SetActiveSafe(otherEmpty[tmpFirstEmpty], false);

		tmpSelUI.SetUpgradeSelect(true);

		otherHeroHead.Add(selectIdx, tmpSelUI);
		
		
		// 修改当前经验数据
		RefreshExpBar();
	}

	// 取消将领.
	public void CancelHero(int iconIdx)
	{
		// Does nothing when the slot is empty, since -1 is never a key, or when its hero has no
		// recorded head.
		int heroIdx = otherHeroIdx[iconIdx];
		
		if(otherHeroHead.ContainsKey(heroIdx))
		{
			// 取消选中状态.
			otherHeroHead[heroIdx].SetUpgradeSelect(false);
			otherHeroHead.Remove(heroIdx);
			otherHeroIdx[iconIdx] = -1;
			
			SafeGameObject.SetActiveSafe(otherLst[iconIdx].gameObject, false);
			SafeGameObject.SetActiveSafe(otherEmpty[iconIdx], true);
			
			RefreshExpBar();
		}
	}
		
	/// <summary>
	/// For each filled slot, adds the hero's exp plus the sum for its level, raised to baseExp when
	/// smaller. The total is then scaled by m_expFac and by the activity bonus percent. For
	/// example, 200 and 300 with a factor of 0.5 give selfExp 250, and a 20 percent bonus makes
	/// 300, so activityExp is 50.
	/// </summary>
	private int	ComputeExp()
	{
		HeroManager hm = HeroManager.instance;
		int ret = 0;
		int cnt = otherHeroIdx.Count;
		
		for (int i = 0; i < cnt; ++i) 
		{
			int idx = otherHeroIdx[i];
			if(idx >= 0)
			{
				HeroData data = hm.getHero(idx);
				int addExp = (int)data.exp + data.GetLevelSumExp((int)data.level);
				if(addExp < (int)data.baseExp)
				{
					addExp = (int)data.baseExp;
				}
				ret += addExp;
			}
		}

		// 叠加因子.
		ret = (int)(ret * m_expFac);

		selfExp = ret;

		// 加入培训中心的补正.
		float trainFac = ActivityDataManager.getInstance().checkTrainAssistantActivity();
		ret = (int)(ret * (1 + trainFac / 100));

		activityExp = ret - selfExp;

		return ret;
	}

	/// <summary>
	/// Written by ComputeExp for RefreshExpBar: experience after m_expFac, and the extra added by
	/// the activity bonus.
	/// </summary>
	int selfExp = 0;
	int activityExp = 0;
	// 计算某个武将提供了多少经验.
	private int GetExp(int idx)
	{
		// Experience the single hero at idx would give, using the same factors as ComputeExp. An
		// unknown index gives 0, and a hero with zero experience gives its baseExp. It leaves
		// selfExp and activityExp unchanged.
		HeroManager hm = HeroManager.instance;
		int ret = 0;
		
		HeroData data = hm.getHero(idx);
		if(data == null)
		{
			return 0;
		}

		int addExp = (int)data.exp + data.GetLevelSumExp((int)data.level);
		if(addExp == 0)
		{
			addExp = (int)data.baseExp;
		}
		ret += addExp;

		// 叠加因子.
		ret = (int)(ret * m_expFac);

		// 加入培训中心的补正.
		float trainFac = ActivityDataManager.getInstance().checkTrainAssistantActivity();
		ret = (int)(ret * (1 + trainFac / 100));
		
		return ret;
	}

	/// <summary>
	/// Previews adding hero addIdx to the current choice and returns whether the main hero's level
	/// would cap the gain. As a side effect it overwrites newLvl, newExp, selfExp and activityExp.
	/// </summary>
	public bool IsExpOverFlow(int addIdx)
	{
		bool bOverFlow = false;
		int addExp = GetExp(addIdx);
		int curTotalExp = ComputeExp();		// 当前经验
		
		curTotalExp += addExp;
		
		bOverFlow = ComputeUpgrade(curTotalExp);

		return bOverFlow;
	}
	
	// 计算是否会升级, 返回是否溢出部分. level和exp中保存相应的值.
	private bool ComputeUpgrade(int addExp)
	{
		// Zero gain keeps the hero's level and exp. Otherwise HeroData.ComputeLevelUp gives the
		// new level and exp. If that level exceeds the main hero's level, it is clamped to it,
		// newExp becomes GetLevelExp of that level, bCurLevelUp is set, and true is returned. For
		// example, a level-8 hero whose gain would reach 12 under a level-10 main hero stops at 10
		// and reports overflow.
		bool bOverFlow = false;	// 溢出.
		HeroData currData = GetCurGeneralData();
		if(addExp == 0)
		{
			newLvl = (int)currData.level;
			newExp = (int)currData.exp;
			return bOverFlow;
		}
		
		currData.ComputeLevelUp(addExp, out newLvl, out newExp);

        HeroData mainData = HeroManager.instance.getMainHero();
        int curMainLv = (int)mainData.level;
        if (newLvl > curMainLv)
        {
            newLvl = curMainLv;

            var curLv = (int)newLvl > (int)currData.level ? true : false;
            currData.bCurLevelUp = curLv;

            newExp = currData.GetLevelExp(newLvl);
            
            bOverFlow = true;
        }

		return bOverFlow;
	}

	// 刷新经验条.
	private void RefreshExpBar()
	{
		// Shows self experience in green and, when positive, the activity extra in a second
		// colour. The preview then shows either the current level label and bar, when the level
		// does not change, or the target level label. desExp always shows newExp against the
		// maximum for newLvl.
		int addExp = ComputeExp();

		if(curTotalExp != null)
		{
			curTotalExp.color = Color.white;
			curTotalExp.text = UITools.AddColorToText(SELF_EXP_COLOR, "+" + selfExp);
            if (activityExp > 0)
            {
                curTotalExp.text += UITools.AddColorToText(ACTIVITY_EXP_COLOR, "(+" + activityExp + ")");
            }
		}

		ComputeUpgrade(addExp);

		HeroData currData = GetCurGeneralData();

            bool bShowLv = newLvl == (int)(currData.level);
            
            if (srcLevel)
            {
                SafeGameObject.SetActiveSafe(srcLevel.gameObject, bShowLv);
                srcLevel.text = string.Format("Lv{0}", currData.level);
            }
            
            if (desLevel)
            {
                SafeGameObject.SetActiveSafe(desLevel.gameObject, !bShowLv);
                desLevel.text = string.Format("Lv{0}", newLvl);
            }
            
            if(srcExp)
            {
                SafeGameObject.SetActiveSafe(srcExp.gameObject, bShowLv);
                float maxSrc = currData.GetMaxEXPForLevel((int)currData.level);
                // The int exp divided by the float maximum gives the fractional fill of the bar.
                srcExp.value = (int)currData.exp / maxSrc;
            }
            
            if(desExp)
            {
                float maxDes = currData.GetMaxEXPForLevel(newLvl);
                desExp.value = newExp / maxDes;
            }
	}
	
	// 返回当前英雄的数据.
	private HeroData GetCurGeneralData()
	{
		// Looked up through the manager's current index on each call, so it follows the index that
		// UpdateData writes back.
		HeroData ret = HeroManager.instance.getHero(m_uiMng.curHeroIdx);
		return ret;
	}
	
}
