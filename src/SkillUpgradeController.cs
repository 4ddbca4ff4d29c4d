/*
 * Coordinates a skill-upgrade screen around a detail card. Start hides the card and gives it this
 * controller, and a selection shows and fills it. The selected item is remembered only for hero
 * skills, so equip clicks can assign it to a slot through the data source. Upgrade clicks spend
 * gold and diamonds and raise the skill one level. Enabling hides the right currency bar and
 * dresses m_model as the main hero.
 */
using static GlobalDef.ItemDefine;
using UnityEngine;

public class SkillUpgradeController : MonoBehaviour
{
	[SerializeField]
	SkillUpgradeDetailCard m_detailCard;
	
	SkillItem m_curSelectHeroSkillItem;
	public Hero m_model;
	
	SkillUpgradeDataSource m_dataSource = new SkillUpgradeDataSource();
	
	public SkillUpgradeDataSource DataSource
	{
		get	{			return m_dataSource;		}
	}
	
	void Start()
	{
		Init();
	}
	
	void OnEnable()
	{
		UICurrencyManager.ShowRightVisble(false);
		if(m_model!=null)
		{
			HeroData data = MonoInstancePool.getInstance<HeroManager>().getMainHero();
			m_model.templateID = data.templateID;
			m_model.setStandAni();
			m_model.setWeapon(data, 8, true);
		}
	}

	void OnDisable()
	{
		UICurrencyManager.ShowRightVisble(true);
	}
	
	void Init()
	{
		SafeGameObject.SetActiveSafe(m_detailCard.gameObject, false);
		m_detailCard.SetSkillUpgradeController(this);
	}
	
	public void OnSkillSelected(SkillItem skillItem, SkillUpgradeDataSource.SkillDataType dataType)
	{
		if(dataType == SkillUpgradeDataSource.SkillDataType.HeroSkill)
		{
			m_curSelectHeroSkillItem = skillItem;
		}
		else
		{
			m_curSelectHeroSkillItem = null;
		}
		SafeGameObject.SetActiveSafe(m_detailCard.gameObject, true);
		m_detailCard.UpdateData(skillItem, dataType);
	}
	
	public void OnEquipSkillClick(int equipIndex)
	{
		// Equipping needs a selected hero skill of level 1 or more; otherwise the click does
		// nothing.
		if(m_curSelectHeroSkillItem == null || m_curSelectHeroSkillItem.level < 1)
			return;
		DataSource.ChangeEquipSkill(equipIndex, m_curSelectHeroSkillItem.templateID);
	}
	
	public void OnSkillUpgradeClick(SkillItem _skillItem, SkillUpgradeDataSource.SkillDataType dataType)
	{
		
		// Costs come from the skill level table row for the current level, and both must be
		// covered or nothing is spent. Gold is deducted before diamonds, then the level rises by
		// 1.
		int costGold = StaticSkilllevel.Instance().getInt(_skillItem.level, "money1");
		int costDiamond = StaticSkilllevel.Instance().getInt(_skillItem.level, "money2");
		
		int curHaveGold = UserData.instance.getMoney(ITEM_TYPE_MONEY);
		int curHaveDiamond = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
		if(curHaveGold >= costGold && curHaveDiamond >= costDiamond)
		{
			UserData.instance.subMoney(ITEM_TYPE_MONEY,costGold);
			UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND,costDiamond);
			DataSource.SkillLevelUp(_skillItem.templateID, dataType, 1);
		}
	}
}
