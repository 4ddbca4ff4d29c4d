/*
 * Shows one skill of one hero and lets the player buy its next level. Show passes the hero and
 * type to SetData, which picks the SkillItem for normal types and calls Refresh; Refresh then
 * draws either the passive layout from the passive table or the normal layout from the SkillItem.
 * OnUpgrade sends the type to one of three upgrade methods. Each one reads the cost for the
 * current level, takes gold or diamonds, raises a level, saves through LocalData and HeroManager,
 * and repaints. MyInit must run before any animated Show, because ShowAnim uses the cached
 * transform, object and slide positions.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Detail panel for one skill of a hero. Type 0 is the passive, 1 the first normal skill, 2 the
/// second.
/// </summary>
public class UIGeneralSkillDetail : MonoBehaviour
{
	public UISprite icon;

	public UILabel text;

	public UILabel name;

	public UILabel level;

	public UILabel normalDescribe;

	public UILabel passiveDescribe;

	public GameObject NormalDetail;

	public GameObject PassiveDetail;

	public UILabel coinNum;

	public UISprite coinIcon;

	public GameObject levelUpgrade;

	public GameObject levelLock;

	public UILabel levelLockText;

	public GameObject levelMax;

	public List<GameObject> soulList = new List<GameObject>();

	private Transform m_transform;

	private GameObject m_gameObj;

	/// <summary>
	/// Show compares this by reference, so only a different hero object or type causes a repaint;
	/// Hide without animation sets it to null.
	/// </summary>
	private HeroData m_data;

	/// <summary>
	/// 0, 1 or 2. Refresh sends every non-zero value to the normal layout; OnUpgrade ignores values
	/// outside 0 to 2.
	/// </summary>
	private int m_skillType;

	/// <summary>
	/// Holds the hero's skill at index 0 for type 1 and index 1 for type 2. For type 0 it keeps
	/// whatever an earlier SetData left.
	/// </summary>
	private SkillItem m_skill;

	/// <summary>
	/// Both positions stay at zero until MyInit fills them.
	/// </summary>
	private Vector3 from = Vector3.zero;

	private Vector3 to = Vector3.zero;

	private bool bPassive
	{
		get
		{
			return m_skillType == 0;
		}
	}

	public void MyInit()
	{
		m_gameObj = base.gameObject;
		m_transform = base.transform;
		// The position is read when MyInit runs, so the panel must already sit at its rest spot.
		// For example, a rest position of (200, 0, 0) gives a start position of (300, 0, 0).
		to = m_transform.localPosition;
		// The slide-in starts 100 units right of the laid-out position and ends at it.
		from.Set(to.x + 100f, to.y, to.z);
	}

	/// <summary>
	/// Reshows only when hero or type changes. Hide without animation clears m_data so the same
	/// skill can be shown again.
	/// </summary>
	public void Show(HeroData _data, int _skillType, bool bAnim = false)
	{
		// Showing the same hero object and type again skips both SetData and ShowAnim.
		if (m_data != _data || m_skillType != _skillType)
		{
			SetData(_data, _skillType);
			ShowAnim(bAnim);
		}
	}

	private void SetData(HeroData data, int _skillType)
	{
		// With null data nothing is stored. Show still calls ShowAnim, so the panel activates with
		// its earlier contents.
		if (data != null)
		{
			m_data = data;
			m_skillType = _skillType;
			// Type 0 and unknown types leave m_skill as it was.
			switch (_skillType)
			{
			case 1:
				m_skill = m_data.getSkillByIdx(0);
				break;
			case 2:
				m_skill = m_data.getSkillByIdx(1);
				break;
			}
			// Runs after the fields are stored, because Refresh reads all of them.
			Refresh();
		}
	}

	/// <summary>
	/// Shows the first cost entries of soulList; a cost above the list size shows them all.
	/// </summary>
	private void SetSoul(int cost)
	{
		// With five entries, a cost of 2 shows the first two; a cost of zero or less hides them
		// all.
		int count = soulList.Count;
		for (int j = 0; j < count; j++)
		{
			GameObject soul = soulList[j];
			SafeGameObject.SetActiveSafe(soul, j < cost);
		}
	}

	private void ShowAnim(bool bAnim)
	{
		SafeGameObject.SetActiveSafe(m_gameObj, true);
		if (bAnim)
		{
			// The panel jumps to the start position first so the tween moves it back to rest.
			// Without bAnim the position is left unchanged.
			m_transform.localPosition = from;
			TweenPosition.Begin(m_gameObj, 0.2f, to);
			// The fade runs only when the object has a UIRect; alpha starts at 0 and tweens to 1.
			UIRect rect = m_transform.GetComponent<UIRect>();
			if (rect != null)
			{
				rect.alpha = 0f;
				TweenAlpha.Begin(m_gameObj, 0.2f, 1f);
			}
		}
	}

	public void Hide(bool bAnim = false)
	{
		// Hide(true) changes nothing here; FinishedHideAnim is the separate entry that deactivates
		// the panel.
		if (!bAnim)
		{
			m_data = null;
			SafeGameObject.SetActiveSafe(base.gameObject, false);
		}
	}

	/// <summary>
	/// Deactivates the panel but keeps m_data, so a later Show with the same hero and type will not
	/// reactivate it.
	/// </summary>
	public void FinishedHideAnim()
	{
		SafeGameObject.SetActiveSafe(m_gameObj, false);
	}

	public void OnUpgrade()
	{
		switch (m_skillType)
		{
		case 0:
			UpgradePassive();
			break;
		case 1:
			UpgradeNormal();
			break;
		case 2:
			UpgradeTop();
			break;
		}
	}

	/// <summary>
	/// A positive gold price is charged in gold; otherwise the diamond price applies, even when it
	/// is zero. Money is taken and the level raised before both saves, then the panel repaints with
	/// the next level's cost.
	/// </summary>
	private void UpgradePassive()
	{
		// The cost is looked up for the current passive level. After the level-up, Refresh looks
		// up the following level, so the price shown is the next one.
		CostParam cost = SkillUpgradeCostData.GetData(m_data.trainid, (int)m_data.passiveLevel, false);
		int goldCost = cost.money1;
		int diamondCost = cost.money2;
		UserData userData = MonoInstancePool.getInstance<UserData>();
		if (goldCost > 0)
		{
			if ((int)userData.gold >= goldCost)
			{
				userData.subMoney(GlobalDef.MoneyType.MONEY_GOLD, goldCost);
				// The second argument is 1 for gold and 2 for diamonds.
				AndroidScript.instance.onPurchase("\u5347\u7ea7\u6280\u80fd", ((int)GlobalDef.MoneyType.MONEY_GOLD).ToString(), goldCost.ToString());
				m_data.OnPassiveLevelUp();
				LocalData.instance().SaveBaseData();
				MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
				Refresh();
			}
			else
			{
				UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
			}
		}
		else if ((int)userData.diamond >= diamondCost)
		{
			userData.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, diamondCost);
			AndroidScript.instance.onPurchase("\u5347\u7ea7\u6280\u80fd", ((int)GlobalDef.MoneyType.MONEY_DIAMOND).ToString(), diamondCost.ToString());
			m_data.OnPassiveLevelUp();
			LocalData.instance().SaveBaseData();
			MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
			Refresh();
		}
		else
		{
			UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
		}
	}

	private void UpgradeNormal()
	{
		// Uses the level of m_skill and raises skill index 0, the same index SetData loads for
		// type 1.
		CostParam cost = SkillUpgradeCostData.GetData(m_skill.templateID, m_skill.level, false);
		int goldCost = cost.money1;
		int diamondCost = cost.money2;
		UserData userData = MonoInstancePool.getInstance<UserData>();
		if (goldCost > 0)
		{
			if ((int)userData.gold >= goldCost)
			{
				userData.subMoney(GlobalDef.MoneyType.MONEY_GOLD, goldCost);
				AndroidScript.instance.onPurchase("\u5347\u7ea7\u6280\u80fd", ((int)GlobalDef.MoneyType.MONEY_GOLD).ToString(), goldCost.ToString());
				m_data.SkillLevelUp(0);
				LocalData.instance().SaveBaseData();
				MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
				Refresh();
			}
			else
			{
				UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
			}
		}
		else if ((int)userData.diamond >= diamondCost)
		{
			userData.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, diamondCost);
			AndroidScript.instance.onPurchase("\u5347\u7ea7\u6280\u80fd", ((int)GlobalDef.MoneyType.MONEY_DIAMOND).ToString(), diamondCost.ToString());
			m_data.SkillLevelUp(0);
			LocalData.instance().SaveBaseData();
			MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
			Refresh();
		}
		else
		{
			UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
		}
	}

	private void UpgradeTop()
	{
		// Type 2 reads m_skill, which is skill index 1, and SkillLevelUp(1) raises that same
		// index.
		CostParam cost = SkillUpgradeCostData.GetData(m_skill.templateID, m_skill.level, false);
		int goldCost = cost.money1;
		int diamondCost = cost.money2;
		UserData userData = MonoInstancePool.getInstance<UserData>();
		if (goldCost > 0)
		{
			if ((int)userData.gold >= goldCost)
			{
				userData.subMoney(GlobalDef.MoneyType.MONEY_GOLD, goldCost);
				AndroidScript.instance.onPurchase("\u5347\u7ea7\u6280\u80fd", ((int)GlobalDef.MoneyType.MONEY_GOLD).ToString(), goldCost.ToString());
				m_data.SkillLevelUp(1);
				// Raises topskilllevel in addition to the skill-level increase.
				m_data.topskilllevel++;
				LocalData.instance().SaveBaseData();
				MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
				Refresh();
			}
			else
			{
				UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD);
			}
		}
		else if ((int)userData.diamond >= diamondCost)
		{
			userData.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, diamondCost);
			AndroidScript.instance.onPurchase("\u5347\u7ea7\u6280\u80fd", ((int)GlobalDef.MoneyType.MONEY_DIAMOND).ToString(), diamondCost.ToString());
			m_data.SkillLevelUp(1);
			m_data.topskilllevel++;
			LocalData.instance().SaveBaseData();
			MonoInstancePool.getInstance<HeroManager>().saveGeneralHero();
			Refresh();
		}
		else
		{
			UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
		}
	}

	/// <summary>
	/// Sends type 0 to the passive layout and every other type to RefreshNormal.
	/// </summary>
	private void Refresh()
	{
		if (bPassive)
		{
			RefreshPassive();
		}
		else
		{
			RefreshNormal();
		}
	}

	private void RefreshPassive()
	{
		int trainid = m_data.trainid;
		// Every passive uses the same icon sprite; the passive table supplies the label text and
		// its colour.
		icon.spriteName = "icon_bskill_bao";
		if (text != null)
		{
			SafeGameObject.SetActiveSafe(text.gameObject, true);
			text.text = TextDataManager.GetStrFromStaticData(StaticPassive.Instance(), m_data.trainid, "word_display");
			// Table colour channels are 0-255, scaled to Unity's 0-1 range, e.g. 255 becomes 1.0.
			float red = (float)StaticPassive.Instance().getInt(trainid, "color_red") / 255f;
			float green = (float)StaticPassive.Instance().getInt(trainid, "color_green") / 255f;
			float blue = (float)StaticPassive.Instance().getInt(trainid, "color_blue") / 255f;
			text.color = new Color(red, green, blue);
		}
		name.text = TextDataManager.GetStrFromStaticData(StaticPassive.Instance(), m_data.trainid, "name");
		// The level comes from the hero's passiveLevel, not from a SkillItem.
		level.text = m_data.passiveLevel.ToString();
		SafeGameObject.SetActiveSafe(NormalDetail, false);
		SafeGameObject.SetActiveSafe(PassiveDetail, true);
		passiveDescribe.text = TextDataManager.GetStrFromStaticData(StaticPassive.Instance(), m_data.trainid, "describe");
		CostParam cost = SkillUpgradeCostData.GetData(m_data.trainid, (int)m_data.passiveLevel, false);
		// A money1 of -1 marks the maximum level. It is tested before the unlock level, so a maxed
		// skill never shows the lock.
		if (cost.money1 == -1)
		{
			SafeGameObject.SetActiveSafe(levelMax, true);
			SafeGameObject.SetActiveSafe(levelLock, false);
			SafeGameObject.SetActiveSafe(levelUpgrade, false);
		}
		else if ((int)m_data.level < cost.unlockLevel)
		{
			SafeGameObject.SetActiveSafe(levelMax, false);
			SafeGameObject.SetActiveSafe(levelLock, true);
			levelLockText.text = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UPGRADE_LEVEL"), cost.unlockLevel);
			SafeGameObject.SetActiveSafe(levelUpgrade, false);
		}
		else
		{
			SafeGameObject.SetActiveSafe(levelMax, false);
			SafeGameObject.SetActiveSafe(levelLock, false);
			SafeGameObject.SetActiveSafe(levelUpgrade, true);
			int goldCost = cost.money1;
			int diamondCost = cost.money2;
			// Picks the currency the same way the upgrade methods do: a positive gold price first,
			// otherwise the diamond price.
			if (goldCost > 0)
			{
				coinNum.text = goldCost.ToString();
				coinIcon.spriteName = "ui_mon_yinliang1";
			}
			else
			{
				coinNum.text = diamondCost.ToString();
				coinIcon.spriteName = "ui_mon_yuanbao1";
			}
		}
	}

	private void RefreshNormal()
	{
		SafeGameObject.SetActiveSafe(PassiveDetail, false);
		SafeGameObject.SetActiveSafe(NormalDetail, true);
		// Needs m_skill, which SetData fills only for types 1 and 2.
		SkillData data = m_skill.data;
		icon.spriteName = data.icon;
		if (text != null)
		{
			// Normal skills have no word display, so the label is hidden instead of keeping text
			// from a passive.
			SafeGameObject.SetActiveSafe(text.gameObject, false);
		}
		name.text = data.name;
		level.text = m_skill.level.ToString();
		// The number of soul markers follows the skill's costSkillStone value.
		SetSoul(data.costSkillStone);
		normalDescribe.text = data.describe;
		CostParam cost = SkillUpgradeCostData.GetData(m_skill.templateID, m_skill.level, false);
		// In each branch exactly one of levelMax, levelLock and levelUpgrade ends up active.
		if (cost.money1 == -1)
		{
			SafeGameObject.SetActiveSafe(levelMax, true);
			SafeGameObject.SetActiveSafe(levelLock, false);
			SafeGameObject.SetActiveSafe(levelUpgrade, false);
		}
		else if ((int)m_data.level < cost.unlockLevel)
		{
			SafeGameObject.SetActiveSafe(levelMax, false);
			SafeGameObject.SetActiveSafe(levelLock, true);
			levelLockText.text = string.Format(TextDataManager.GetText("UI_TEXT_NEED_UPGRADE_LEVEL"), cost.unlockLevel);
			SafeGameObject.SetActiveSafe(levelUpgrade, false);
		}
		else
		{
			SafeGameObject.SetActiveSafe(levelMax, false);
			SafeGameObject.SetActiveSafe(levelLock, false);
			SafeGameObject.SetActiveSafe(levelUpgrade, true);
			int goldCost = cost.money1;
			int diamondCost = cost.money2;
			if (goldCost > 0)
			{
				coinNum.text = goldCost.ToString();
				coinIcon.spriteName = "ui_mon_yinliang1";
			}
			else
			{
				coinNum.text = diamondCost.ToString();
				coinIcon.spriteName = "ui_mon_yuanbao1";
			}
		}
	}
}
