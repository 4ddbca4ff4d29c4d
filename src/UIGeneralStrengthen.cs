/*
 * Runs a strengthen panel for one hero. SetHero loads the hero's saved property values and prices.
 * The two purchase handlers charge gold or diamonds, pass one reusable result dictionary per
 * strengthen to StrengthenDataManager.DoStrengthen, save, and then replay the stored results one
 * per second through ShowResult. m_orignal holds the base values, and each replayed result is
 * added into it, so every later result is shown over the running total. Show and Hide turn the
 * panel with a rotation tween, and OnDisable cancels a pending replay. MyInit must run before
 * Show, Hide or OnDisable, because they use the cached object and manager.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIGeneralStrengthen : MonoBehaviour 
{
	/// <summary>
	/// Number of strengthens bought by one diamond purchase, and also the number of result
	/// dictionaries kept in m_resultList.
	/// </summary>
	private const int DIAMOND_STRENGTHEN_COUNT = 10;
	
	[SerializeField] private UILabel curLimit;
	[SerializeField] private UILabel curLimitHp;
	[SerializeField] private UILabel hp;
	[SerializeField] private UILabel atk;
	[SerializeField] private UILabel def;
	[SerializeField] private UILabel pvpAtk;
	[SerializeField] private UILabel pvpDef;
	[SerializeField] private UIHeroHead mainHero;
    [SerializeField] private UISprite resultSpr;
	[SerializeField] private UILabel	goldPrice;
	[SerializeField] private UILabel 	diamondPrice;

	private Transform	m_transform;
	private GameObject 	m_gameObj;
	private UIGeneralManager	m_uiMng;
	private HeroData m_data;
	/// <summary>
	/// Guards Show and Hide, so repeated calls in the same state do nothing.
	/// </summary>
	private bool		bShown = false;
	/// <summary>
	/// Stored by Hide and run by OnHideAnimFinished once the hide tween ends.
	/// </summary>
	private EventDelegate.Callback	m_hideCallBack;

    /// <summary>
    /// Property key to value as saved before the current purchase; each replayed result is added
    /// into it, so the next result is compared with the updated base.
    /// </summary>
    private Dictionary<int, int> m_orignal = new Dictionary<int, int>();
    /// <summary>
    /// Ten reusable result dictionaries, created on the first GetOrignal and afterwards only
    /// cleared; entry i receives the i-th strengthen of a purchase.
    /// </summary>
    private List<Dictionary<int, int>> m_resultList = new List<Dictionary<int, int>>();
    /// <summary>
    /// How many entries of m_resultList the current purchase filled (1 for gold, 10 for diamonds);
    /// ShowResult stops rescheduling itself at this count.
    /// </summary>
    private int resultCount = 1;
    /// <summary>
    /// Index of the result the next ShowResult call displays.
    /// </summary>
    private int curResultIndex = 0;

	public void MyInit(UIGeneralManager mng)
	{
		m_transform = transform;
		m_gameObj = gameObject;
		m_uiMng = mng;
	}

	/// <summary>
	/// Does nothing if already shown. With bAnim the panel starts turned 90 degrees on Y and tweens
	/// back to zero over 0.2 seconds. Otherwise it is set upright at once, and any UITweener on the
	/// object is disabled so a leftover tween cannot move it.
	/// </summary>
	public void Show(bool bAnim = false)
	{		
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
			// Replaces any finish callback on the reused tween, so an OnHideAnimFinished left by
			// an earlier animated Hide does not deactivate the panel after it appears.
			rotTween.SetOnFinished(null);
		}
		else
		{
			// show directly.
			m_transform.rotation = Quaternion.Euler(Vector3.zero);
			SafeGameObject.SetActiveSafe(m_gameObj, true);
			UITweener comp = GetComponent<UITweener>();
			if(comp)
				comp.enabled = false;
		}
	}
	/// <summary>
	/// Runs whenever the panel is deactivated: touch is re-enabled, a pending ShowResult is
	/// cancelled so a ten-result replay stops while hidden, and the result sprite is hidden.
	/// </summary>
	void OnDisable()
	{
        m_uiMng.EnableTouch(true);

        CancelInvoke("ShowResult");
        SafeGameObject.SetActiveSafe(resultSpr.gameObject, false);
	}	
	
	/// <summary>
	/// Without a callback the panel is deactivated at once. With one, it rotates to 90 degrees over
	/// 0.2 seconds, and OnHideAnimFinished deactivates it and then runs the callback.
	/// </summary>
	public void Hide(EventDelegate.Callback callBack = null)
	{
		if (!bShown)
			return;
		
		bShown = false;
		
		m_hideCallBack = callBack;
		
		if(callBack == null)
		{
			UITweener comp = GetComponent<UITweener>();
			if(comp)
				comp.enabled = false;

			SafeGameObject.SetActiveSafe(m_gameObj, false);
		
		}else{
			Vector3 ro = Vector3.zero;
			ro.Set(0, 90, 0);
			
			Quaternion qua = Quaternion.Euler(ro);
			TweenRotation rotTween = TweenRotation.Begin(m_gameObj, 0.2f, qua);
			rotTween.SetOnFinished(this.OnHideAnimFinished);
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
	/// Loads the hero at idx, fills the limit and price labels, resets the base values and result
	/// slots, and shows the saved values. The HP limit is the general limit times the HP parameter;
	/// for example, limit 20 with parameter 10 shows 200.
	/// </summary>
	public void SetHero(int idx)
	{
		m_data = HeroManager.instance.getHero(idx);

		mainHero.SetHero(idx);

		int curMax = StrengthenDataManager.GetCurStrengthenMax();
		curLimit.text = string.Format(TextDataManager.GetText("UI_STRENGTHEN_LEVELMAX"), curMax);

		int hpMax = curMax * StrengthenDataManager.GetHpParam();
		curLimitHp.text = string.Format(TextDataManager.GetText("UI_STRENGTHEN_HPLEVELMAX"), hpMax);

		goldPrice.text = "" + StrengthenDataManager.GetCurGoldPrice();
		diamondPrice.text = "" + StrengthenDataManager.GetCurDiamondPrice();

		GetOrignal();
		RefreshStrengthen();
	}

    /// <summary>
    /// Copies the hero's saved property values into m_orignal, leaving it empty when the manager
    /// returns null, and resets curResultIndex. Clearing rather than recreating the result
    /// dictionaries keeps the list entries the same objects across purchases.
    /// </summary>
    private void GetOrignal()
    {
        SafeGameObject.SetActiveSafe(resultSpr.gameObject, false);

        // get orignal.
        m_orignal.Clear();
        var proDict = StrengthenDataManager.instance.GetProDictByGeneralUid(m_data.guid);
        if (proDict != null)
        {
            foreach (var item in proDict)
            {
                m_orignal.Add(item.Key, item.Value);
            }
        }

        curResultIndex = 0;
        // First call only: create the DIAMOND_STRENGTHEN_COUNT empty dictionaries.
        if (m_resultList.Count == 0)
        {
            for (var i = 0; i < DIAMOND_STRENGTHEN_COUNT; i++)
            {
                var ret = new Dictionary<int, int>();
                m_resultList.Add(ret);
            }
        }
        else
        {
            for (var i = 0; i < m_resultList.Count; i++)
            {
                m_resultList[i].Clear();
            }
        }
    }

    /// <summary>
    /// Writes one property label from the base value and this result's gain. For HP, the gain, base
    /// and cap are all multiplied by the HP parameter first. If the base has reached the cap, the
    /// label shows the base followed by fullStr. Otherwise a positive gain is appended in green
    /// (base 5 with gain 2 shows 5(+2)), and with no gain it shows just the base. The base checked
    /// here does not yet include this result.
    /// </summary>
    private void SetStrengthenValue(UILabel proLbl, string fullStr, int proKey, int max, Dictionary<int, int> curResult)
    {
        var increase = 0;
        if (curResult.ContainsKey(proKey))
        {
            increase = curResult[proKey];
        }

        var orignal = 0;
        if (m_orignal.ContainsKey(proKey))
        {
            orignal = m_orignal[proKey];
        }

        // hp.
        if (proKey == (int)GlobalDef.NewHeroProperty.PRO_HP)
        {
            increase = increase * StrengthenDataManager.GetHpParam();
            orignal = orignal * StrengthenDataManager.GetHpParam();
            max = max * StrengthenDataManager.GetHpParam();
        }
        
        if (orignal >= max)
        {
            proLbl.text = orignal + fullStr;
        }
        else if(increase > 0)
        {
            proLbl.text = orignal + UITools.AddColorToText(Color.green, "(+" + increase + ")");
        }
        else
        {
            proLbl.text = "" + orignal;
        }
    }

    /// <summary>
    /// Adds each value of dictAdd into dict, inserting any key that dict lacks; dictAdd itself is
    /// not changed.
    /// </summary>
    private void AddDict(Dictionary<int, int> dict, Dictionary<int, int> dictAdd)
    {
        foreach (var item in dictAdd)
        {
            if (dict.ContainsKey(item.Key))
            {
                dict[item.Key] += item.Value;
            }
            else
            {
                dict.Add(item.Key, item.Value);
            }
        }
    }

	/// <summary>
	/// With bResult, shows m_resultList[curResultIndex] against m_orignal for all five properties
	/// and then folds that result into m_orignal; an index past the list is ignored. Without
	/// bResult, each label shows the manager's saved value, followed by fullStr once that value
	/// reaches the current limit.
	/// </summary>
	private void RefreshStrengthen(bool bResult = false)
	{
        var curMax = StrengthenDataManager.GetCurStrengthenMax();
        var fullStr = UITools.AddColorToText(Color.green, "(" + TextDataManager.GetText("UI_STRENGTHEN_MAX") + ")");
        if (bResult)
        {
            if (curResultIndex < m_resultList.Count)
            {
                var curResult = m_resultList[curResultIndex];
                var proKey = (int)GlobalDef.NewHeroProperty.PRO_HP;
                SetStrengthenValue(hp, fullStr, proKey, curMax, curResult);

                proKey = (int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT;
                SetStrengthenValue(atk, fullStr, proKey, curMax, curResult);

                proKey = (int)GlobalDef.NewHeroProperty.PRO_DEF_INIT;
                SetStrengthenValue(def, fullStr, proKey, curMax, curResult);

                proKey = (int)GlobalDef.NewHeroProperty.PRO_PVP_ATK;
                SetStrengthenValue(pvpAtk, fullStr, proKey, curMax, curResult);

                proKey = (int)GlobalDef.NewHeroProperty.PRO_PVP_DEF;
                SetStrengthenValue(pvpDef, fullStr, proKey, curMax, curResult);

                // next time..
                AddDict(m_orignal, curResult);
            }
        }
        else
        {
            // hp.
            var value = StrengthenDataManager.instance.GetProValueByGeneralUid(m_data.guid, (int)GlobalDef.NewHeroProperty.PRO_HP);
            // HP is compared with the limit in raw units but displayed multiplied by the HP
            // parameter.
            var displayValue = value * StrengthenDataManager.GetHpParam();
            hp.text = value >= curMax ? displayValue + fullStr : "" + displayValue;

            // atk.
            value = StrengthenDataManager.instance.GetProValueByGeneralUid(m_data.guid, (int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT);
            atk.text = value >= curMax ? value + fullStr : "" + value;

            // def.
            value = StrengthenDataManager.instance.GetProValueByGeneralUid(m_data.guid, (int)GlobalDef.NewHeroProperty.PRO_DEF_INIT);
            def.text = value >= curMax ? value + fullStr : "" + value;

            // pvpAtk.
            value = StrengthenDataManager.instance.GetProValueByGeneralUid(m_data.guid, (int)GlobalDef.NewHeroProperty.PRO_PVP_ATK);
            pvpAtk.text = value >= curMax ? value + fullStr : "" + value;

            // pvpDef.
            value = StrengthenDataManager.instance.GetProValueByGeneralUid(m_data.guid, (int)GlobalDef.NewHeroProperty.PRO_PVP_DEF);
            pvpDef.text = value >= curMax ? value + fullStr : "" + value;
        }
	}

    /// <summary>
    /// Replays one stored result. It refreshes the labels, picks the result sprite by whether any
    /// property in this result rose above zero, and grows the sprite from scale 0 to 1 over 0.8
    /// seconds. It then advances curResultIndex and schedules itself one second later until
    /// resultCount results have been shown; a diamond purchase therefore shows results at 0, 1, ...
    /// 9 seconds.
    /// </summary>
    private void ShowResult()
    {
        // Drops any queued call, so a direct call never leaves a second replay pending.
        CancelInvoke("ShowResult");

        RefreshStrengthen(true);

        // Read before the index is advanced below, so this is the same result RefreshStrengthen
        // just displayed.
        var curResult = m_resultList[curResultIndex];
        var hasNew = false;
        foreach (var item in curResult)
        {
            if (item.Value > 0)
            {
                hasNew = true;
                break;
            }
        }

        SafeGameObject.SetActiveSafe(resultSpr.gameObject, true);
        resultSpr.spriteName = hasNew ? "general_10" : "fight_pve_25";
        resultSpr.transform.localScale = Vector3.zero;
        TweenScale.Begin(resultSpr.gameObject, 0.8f, Vector3.one);

        curResultIndex ++;
        if (curResultIndex < resultCount)
        {
            Invoke("ShowResult", 1);
        }
    }

	/// <summary>
	/// Shows a tip and stops if every property is maxed. Otherwise it resets the state; if gold
	/// covers the current gold price, it deducts the price, records it in statistics, runs one
	/// strengthen into m_resultList[0], saves, and replays that single result. GetOrignal runs
	/// before the money check, so even a refused purchase clears the old results.
	/// </summary>
	public void OnStrengthenOne()
	{
        if (StrengthenDataManager.instance.AllProMax(m_data.guid))
        {
            UITipManager.instance.ShowNormal("UI_STRENGTHEN_MAXLIMIT");
            
            return;
        }

        GetOrignal();
        curResultIndex = 0;

		var oneGoldPrice = StrengthenDataManager.GetCurGoldPrice();
        if (oneGoldPrice <= UserData.instance.gold)
        {
            UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_GOLD, oneGoldPrice);
            UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.GoldByStrengthen, oneGoldPrice);

            StrengthenDataManager.DoStrengthen(m_data.guid, m_resultList[0]);
            StrengthenDataManager.instance.SaveData();

            resultCount = 1;
            ShowResult();
        }
        else
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
        }
	}

	/// <summary>
	/// Same flow as OnStrengthenOne, but it pays the diamond price once and runs
	/// DIAMOND_STRENGTHEN_COUNT strengthens before a single save and a ten-step replay.
	/// </summary>
	public void OnStrengthenTen()
	{

        if (StrengthenDataManager.instance.AllProMax(m_data.guid))
        {
            UITipManager.instance.ShowNormal("UI_STRENGTHEN_MAXLIMIT");

            return;
        }

        GetOrignal();
        curResultIndex = 0;

        var tenDiamondPrice = StrengthenDataManager.GetCurDiamondPrice();
        if (tenDiamondPrice <= UserData.instance.diamond)
        {
            UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, tenDiamondPrice);
            UDStatistics.instance.AddGlobalData(UDStatistics.DataKey.GemByStrengthen, tenDiamondPrice);

            // Each strengthen writes into its own dictionary, so ShowResult can replay them one at
            // a time.
            for (var i = 0; i < DIAMOND_STRENGTHEN_COUNT; i ++)
            {
                StrengthenDataManager.DoStrengthen(m_data.guid, m_resultList[i]);
            }

            StrengthenDataManager.instance.SaveData();

            resultCount = DIAMOND_STRENGTHEN_COUNT;
            ShowResult();
        }
        else
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
        }
	}


	/////  Callbacks.
	// 点击某个头像.
	public void SelectHero(UIHeroHead sender)
	{
	}
}
