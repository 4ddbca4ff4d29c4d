/*
 * Fills a hero detail panel from the hero stored at a given index in HeroManager, and manages the
 * panel's visibility and buttons. MyInit must run first, because Show and Hide use the transform
 * and game object it caches. SetHeroData writes the icon, stars, labels, experience bar and stats,
 * then hands the expedition skills, active skills and fight state to SetExSkill, SetSkill and
 * RefreshFight. Refresh repeats that for the last stored index. Show and Hide share the bShown
 * flag so repeated calls are ignored, and either can animate a flip around Y. Button clicks are
 * forwarded to public delegates that an owner assigns.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGeneralProperty : MonoBehaviour
{
	public UISprite icon;

	public UIGrid starGrid;

	public List<GameObject> starLst = new List<GameObject>();

	public UILabel name;

	public UISprite country;

	public UISprite sex;

	public UISprite weapon;

	public UILabel level;

	public UILabel expNum;

	public GameObject expFull;

	public UIProgressBar expBar;

	public UILabel baseHp;

	public UILabel baseAtk;

	public UILabel baseHit;

	public UILabel baseDef;

	public UILabel baseDodge;

	public UILabel baseCritical;

	[SerializeField]
	private UILabel pvpAtk;

	[SerializeField]
	private UILabel pvpDef;

	public GameObject fightSign;

	public GameObject expeditionSign;

	[SerializeField]
	private UIButton fightBtn;

	[SerializeField]
	private UILabel fightBtnTxt;

	public GameObject upgradeBtn;

	public GameObject upgradeRedDot;

	[SerializeField]
	private UIButton strengthenBtn;

	public List<UIExpeditionSkillIcon> expedition_skill = new List<UIExpeditionSkillIcon>();

	public List<UIGeneralSkillIcon> skillLst = new List<UIGeneralSkillIcon>();

	public GameObject skillObj;

	public GameObject noneObj;

	public GameObject DetailTip;

	private string FIGHT_IMG = "general_06";

	private string EXPEDITION_IMG = "general_06_1";

	private Transform m_transform;

	private GameObject m_gameObj;

	private UIGeneralManager m_uiMng;

	private int m_heroIdx;

	private EventDelegate.Callback m_hideCallBack;

	/// <summary>
	/// Starts true, so a Show before any Hide only schedules the reactivation, and the first Hide
	/// always takes effect.
	/// </summary>
	private bool bShown = true;

	public delegate void OnBtnClickDel();

	/// <summary>
	/// Invoked by OnUpgrade, OnFight and OnStrengthen; when left null, the matching click does
	/// nothing.
	/// </summary>
	public OnBtnClickDel onBtnUpgradeClick;

	public OnBtnClickDel onBtnFightClick;

	public OnBtnClickDel onBtnStrengthenClick;

	public void MyInit(UIGeneralManager mng)
	{
		m_transform = base.transform;
		m_gameObj = base.gameObject;
		m_uiMng = mng;
	}

	public void SetHeroData(int idx)
	{
		// Stored before the lookup, so Refresh can retry this index even when the hero is missing
		// and nothing else gets drawn.
		m_heroIdx = idx;
		HeroData hero = MonoInstancePool.getInstance<HeroManager>().getHero(idx);
		if (hero != null)
		{
			icon.spriteName = hero.icon;
			SetStar((int)hero.starLevel);
			name.text = string.Format(TextDataManager.GetText("GENERAL_NAME"), hero.name);
			if (country != null)
			{
				country.spriteName = GlobalFunc.GetIconByCamp((GlobalDef.CampType)hero.camp);
			}
			if (sex != null)
			{
				sex.spriteName = GlobalFunc.GetSexFileName(hero.sex);
			}
			if (weapon != null)
			{
				weapon.spriteName = GlobalFunc.GetIconByHeroType((GlobalDef.HeroType)hero.heroType);
			}
			level.text = string.Format("Lv{0}", hero.level);
			int expByNextLv = (int)hero.expByNextLv;
			int exp = (int)hero.exp;
			// The full-experience marker replaces the number label only when exp exactly equals
			// the amount needed; both paths still write the label text and the bar.
			if (exp == expByNextLv)
			{
				SafeGameObject.SetActiveSafe(expFull, true);
				SafeGameObject.SetActiveSafe(expNum.gameObject, false);
			}
			else
			{
				SafeGameObject.SetActiveSafe(expFull, false);
				SafeGameObject.SetActiveSafe(expNum.gameObject, true);
			}
			expNum.text = string.Format("{0} / {1}", exp, expByNextLv);
			// Fraction of the way to the next level; for example, 150 of 300 gives 0.5.
			expBar.value = (float)exp / (float)expByNextLv;
			Color color = new Color(0f, 1f, 0f);
			int maxHp = (int)hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP);
			int hpBonus = StrengthenDataManager.instance.GetProValueByGeneralUid(hero.guid, (int)GlobalDef.NewHeroProperty.PRO_HP);
			if (hpBonus > 0)
			{
				// Only the HP bonus is scaled by GetHpParam before display, so a bonus of 5 with a
				// parameter of 10 would show the maximum followed by a green +50. A zero or
				// negative bonus shows the plain value.
				hpBonus *= StrengthenDataManager.GetHpParam();
				baseHp.text = maxHp + UITools.AddColorToText(color, "+" + hpBonus);
			}
			else
			{
				baseHp.text = maxHp.ToString();
			}
			int attack = (int)hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT) + 100;
			int atkBonus = StrengthenDataManager.instance.GetProValueByGeneralUid(hero.guid, (int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT);
			if (atkBonus > 0)
			{
				baseAtk.text = attack + UITools.AddColorToText(color, "+" + atkBonus);
			}
			else
			{
				baseAtk.text = attack.ToString();
			}
			// Hit, dodge and crit are fractions shown as truncated whole percentages, so 0.857
			// becomes 85%.
			int hitPercent = (int)(hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_HIT) * 100f);
			baseHit.text = hitPercent + "%";
			int defence = (int)hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_DEF_INIT) + 100;
			int defBonus = StrengthenDataManager.instance.GetProValueByGeneralUid(hero.guid, (int)GlobalDef.NewHeroProperty.PRO_DEF_INIT);
			if (defBonus > 0)
			{
				baseDef.text = defence + UITools.AddColorToText(color, "+" + defBonus);
			}
			else
			{
				baseDef.text = defence.ToString();
			}
			int dodgePercent = (int)(hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_DODGE) * 100f);
			baseDodge.text = dodgePercent + "%";
			int critPercent = (int)(hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_CRIT) * 100f);
			baseCritical.text = critPercent + "%";
			// The PvP labels show only the strengthening bonus, and they are optional serialized
			// fields, so each is checked before writing.
			int pvpAtkBonus = StrengthenDataManager.instance.GetProValueByGeneralUid(hero.guid, (int)GlobalDef.NewHeroProperty.PRO_PVP_ATK);
			if ((bool)pvpAtk)
			{
				pvpAtk.text = pvpAtkBonus.ToString();
			}
			int pvpDefBonus = StrengthenDataManager.instance.GetProValueByGeneralUid(hero.guid, (int)GlobalDef.NewHeroProperty.PRO_PVP_DEF);
			if ((bool)pvpDef)
			{
				pvpDef.text = pvpDefBonus.ToString();
			}
			SetExSkill(hero);
			SetSkill(hero);
			RefreshFight(idx);
			if (strengthenBtn != null)
			{
				SafeGameObject.SetActiveSafe(strengthenBtn.gameObject, true);
				// The button is shown for every loaded hero but is enabled only when the star
				// level allows strengthening.
				strengthenBtn.isEnabled = StrengthenDataManager.CanGeneralStrengthen((int)hero.starLevel);
			}
		}
	}

	public void RefreshFight(int idx)
	{
		HeroManager instance = HeroManager.instance;
		// inBattle means this index is the hero currently set for battle. The fight button is
		// enabled only when the hero is neither in battle nor on expedition, and the label prefers
		// the in-battle text when both apply.
		bool inBattle = instance.curGeneralIdx == idx;
		HeroData hero = instance.getGeneralHeroByIdx(idx);
		bool onExpedition = hero.isExpedition;
		if (fightSign != null)
		{
			SafeGameObject.SetActiveSafe(fightSign, inBattle);
		}
		if ((bool)fightBtn)
		{
			SafeGameObject.SetActiveSafe(fightBtn.gameObject, true);
			fightBtn.isEnabled = (!inBattle && !onExpedition);
		}
		if ((bool)fightBtnTxt)
		{
			if (inBattle)
			{
				fightBtnTxt.text = TextDataManager.GetText("BTN_ON_BATTLE");
			}
			else if (onExpedition)
			{
				fightBtnTxt.text = TextDataManager.GetText("UI_GENERAL_EXPEDITION");
			}
			else
			{
				fightBtnTxt.text = TextDataManager.GetText("BTN_SET_BATTLE");
			}
		}
		if (expeditionSign != null)
		{
			SafeGameObject.SetActiveSafe(expeditionSign, onExpedition);
		}
		if ((bool)upgradeRedDot)
		{
			// The red dot appears only on the in-battle hero's panel, and only when the manager
			// reports that the fighting hero can upgrade.
			bool visible = instance.CheckFightGeneralCanUpgrade();
			SafeGameObject.SetActiveSafe(upgradeRedDot, inBattle && visible);
		}
	}

	public void PlayOnFightEffect()
	{
		if ((bool)fightSign)
		{
			// Expects fightSign to carry a UIPlayTween; Play(true) runs it forward.
			UIPlayTween component = fightSign.GetComponent<UIPlayTween>();
			component.Play(true);
		}
	}

	private void SetStar(int nStar)
	{
		// Shows the first nStar stars and hides the rest; with five stars and nStar 3, indexes 0
		// to 2 stay active. The grid is repositioned after the visibility change, and each sprite
		// is then marked dirty so it redraws.
		for (int i = 0; i < starLst.Count; i++)
		{
			SafeGameObject.SetActiveSafe(starLst[i], i < nStar);
		}
		starGrid.Reposition();
		for (int j = 0; j < starLst.Count; j++)
		{
			starLst[j].GetComponent<UISprite>().SetDirty();
		}
	}

	private void SetExSkill(HeroData data)
	{
		int exSkillCount = data.GetExSkillCount();
		// Slots beyond the hero's expedition skill count are hidden, so icons left from a
		// previously shown hero do not remain.
		for (int i = 0; i < expedition_skill.Count; i++)
		{
			UIExpeditionSkillIcon exSkillIcon = expedition_skill[i];
			if (i < exSkillCount)
			{
				int exSkillId = data.GetExSkillIdByIdx(i);
				exSkillIcon.Show(exSkillId);
			}
			else
			{
				exSkillIcon.Hide();
			}
		}
	}

	private void SetSkill(HeroData data)
	{
		int shown = 0;
		// A trainid above zero takes the first slot as a passive (type 0). The remaining slots
		// take skills in order, the first as type 1 and later ones as type 2. For example, with
		// trainid set, two skills and four slots: slot 0 is the passive, slot 1 is type 1, slot 2
		// is type 2 and slot 3 is hidden.
		if (data.trainid > 0)
		{
			skillLst[shown].Show(data.trainid, 0);
			shown++;
		}
		int skillCount = data.GetSkillCount();
		int skillIdx = 0;
		for (int i = shown; i < skillLst.Count; i++)
		{
			UIGeneralSkillIcon skillIcon = skillLst[i];
			if (skillIdx < skillCount)
			{
				SkillItem skill = data.getSkillByIdx(skillIdx);
				int skillType = (skillIdx != 0) ? 2 : 1;
				skillIcon.Show(skill.templateID, skillType);
				shown++;
				skillIdx++;
			}
			else
			{
				skillIcon.Hide();
			}
		}
		// shown counts every shown icon, passive included, so the empty state appears only with no
		// skills at all.
		SafeGameObject.SetActiveSafe(noneObj, shown == 0);
		SafeGameObject.SetActiveSafe(skillObj, shown > 0);
	}

	public void Show(bool bAnim = false)
	{
		// MyReActie is scheduled through Invoke rather than called directly, and any pending call
		// is cancelled first so repeated Shows leave only one; it runs whether or not the panel
		// was already shown.
		CancelInvoke("MyReActie");
		Invoke("MyReActie", 0f);
		if (!bShown)
		{
			bShown = true;
			if (bAnim)
			{
				SafeGameObject.SetActiveSafe(m_gameObj, true);
				Vector3 zero = Vector3.zero;
				zero.Set(0f, 90f, 0f);
				m_transform.rotation = Quaternion.Euler(zero);
				Quaternion quaternion = Quaternion.Euler(Vector3.zero);
				TweenRotation tweenRotation = TweenRotation.Begin(m_gameObj, 0.2f, quaternion);
				// Clears the finish handler a previous animated Hide may have left on the same
				// tween, which would otherwise deactivate the panel when this flip ends.
				tweenRotation.SetOnFinished(null);
			}
			else
			{
				m_transform.rotation = Quaternion.Euler(Vector3.zero);
				SafeGameObject.SetActiveSafe(m_gameObj, true);
				// Disabling any tweener stops an unfinished flip from rotating the panel after it
				// was reset to zero.
				UITweener tweener = GetComponent<UITweener>();
				if ((bool)tweener)
				{
					tweener.enabled = false;
				}
			}
		}
	}

	private void MyReActie()
	{
		// Toggling the object off and on again re-runs the enable and disable handlers on it and
		// its children.
		SafeGameObject.SetActiveSafe(base.gameObject, false);
		SafeGameObject.SetActiveSafe(base.gameObject, true);
	}

	public void Hide(EventDelegate.Callback callBack = null)
	{
		// Cancels a pending reactivation from Show, which would otherwise turn the hidden panel
		// back on.
		CancelInvoke("MyReActie");
		if (bShown)
		{
			bShown = false;
			m_hideCallBack = callBack;
			// Without a callback the panel hides at once. With one, it flips to 90 degrees over
			// 0.2 seconds, and OnHideAnimFinished then deactivates it and runs the callback stored
			// in m_hideCallBack.
			if (callBack == null)
			{
				UITweener tweener = GetComponent<UITweener>();
				if ((bool)tweener)
				{
					tweener.enabled = false;
				}
				SafeGameObject.SetActiveSafe(m_gameObj, false);
			}
			else
			{
				Vector3 zero = Vector3.zero;
				zero.Set(0f, 90f, 0f);
				Quaternion quaternion = Quaternion.Euler(zero);
				TweenRotation tweenRotation = TweenRotation.Begin(m_gameObj, 0.2f, quaternion);
				tweenRotation.SetOnFinished(OnHideAnimFinished);
			}
		}
	}

	public void OnHideAnimFinished()
	{
		SafeGameObject.SetActiveSafe(m_gameObj, false);
		if (m_hideCallBack != null)
		{
			m_hideCallBack();
		}
	}

	public void OnUpgrade()
	{
		if (onBtnUpgradeClick != null)
		{
			onBtnUpgradeClick();
		}
	}

	public void OnFight()
	{
		if (onBtnFightClick != null)
		{
			onBtnFightClick();
		}
	}

	public void OnStrengthen()
	{
		if (onBtnStrengthenClick != null)
		{
			onBtnStrengthenClick();
		}
	}

	public void HideAllButton()
	{
		// Only assigned controls are touched. A later RefreshFight or SetHeroData turns the fight
		// and strengthen buttons back on and sets the fight sign again.
		if (fightBtn != null)
		{
			SafeGameObject.SetActiveSafe(fightBtn.gameObject, false);
		}
		if (strengthenBtn != null)
		{
			SafeGameObject.SetActiveSafe(strengthenBtn.gameObject, false);
		}
		if (upgradeBtn != null)
		{
			SafeGameObject.SetActiveSafe(upgradeBtn, false);
		}
		if (fightSign != null)
		{
			SafeGameObject.SetActiveSafe(fightSign.gameObject, false);
		}
		if (DetailTip != null)
		{
			SafeGameObject.SetActiveSafe(DetailTip, false);
		}
	}

	public void Refresh()
	{
		// Uses the index stored by the last SetHeroData, which is 0 before any call.
		SetHeroData(m_heroIdx);
	}
}
