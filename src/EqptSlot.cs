/*
 * Draws one equipment item into optional NGUI widgets, and null-checks every widget reference so
 * the same script can drive slots that show only some of them. Refresh swaps the bound item and
 * moves the level, experience, refresh and step-level listeners from the old item to the new one.
 * Those listeners then keep the labels in step with later changes to the item. With no item bound,
 * the slot either shows a grey empty state or, with showNullItem off, is deactivated and
 * destroyed. An experience animation chains FloatLerp runs level by level from values captured by
 * ResetExpParams, and two tab buttons switch between the property page and the equipment set page.
 */
using System;
using System.Linq;
using UnityEngine;

public class EqptSlot : MonoBehaviour
{
	protected const string LightBGName = "common_06";
	protected const string GrayBGName = "common_06_3";
	protected const string FrameSetIcon = "common_07_1";
	protected const string FrameNormalIcon = "common_07";
	public const string ColorCodeForStepLevel = "[F904FF]";

	/// <summary>
	/// Bound item; null means the empty state. Set it through Refresh so the item listeners move
	/// with it.
	/// </summary>
	internal EquipmentItem item;
	public Transform posCenter; //显示中心点
	/// <summary>
	/// When false, binding null deactivates and then destroys the slot instead of drawing the empty
	/// state.
	/// </summary>
	public bool showNullItem = false; //是否显示空数据

	[SerializeField]
	protected UISprite sprIcon; //装备图标
	[SerializeField]
	protected UISprite sprIconFrame; //装备图標的框
	[SerializeField]
	protected UISprite sprEquipType;
	[SerializeField]
	protected UILabel labName; //装备名字
	[SerializeField]
	protected bool showStepLevelAfterName = false;
	[SerializeField]
	protected UILabel labStepLevel; //装备阶级
	[SerializeField]
	protected UILabel labLevel;//装备等级
	[SerializeField]
	protected UISprite sprQuality;//装备品质
	[SerializeField]
	protected UISprite[] sprsStar;//装备星级
	[SerializeField]
	protected UIGrid grdStars;
	[SerializeField]
	protected UILabel labEXP;//装备经验
	[SerializeField]
	protected UISlider sldEXP;//经验条
	[SerializeField]
	protected UIKeyNValue[] props;//装备属性
	[SerializeField]
	protected UITable tblProp;
	[SerializeField]
	protected UILabel labDesc;//装备描述
	[SerializeField]
	protected UILabel labGrowDesc;//装备成长描述
	/// <summary>
	/// Extra widgets that are enabled for a bound item and disabled in the empty state.
	/// </summary>
	[SerializeField]
	protected UIWidget[] widgets;

	[SerializeField]
	protected UISprite sprHeroEquiped;
	[SerializeField]
	protected UISprite sprWeaponIcon;
	[SerializeField]
	protected UISprite sprBG; //背景
	[SerializeField]
	protected UISprite sprSwitchIcon; //替换
	[SerializeField]
	protected UISprite sprRedPoint; //红点
	[SerializeField]
	protected EqptSet eqptSet;

	[SerializeField]
	protected UISprite sprPropertyType; //元素类型

	public DelOnEqptSlot eventOnClick;
	public DelOnEqptSlot eventOnDestroy;

	#region 强化动画参数
	/// <summary>
	/// formExp and efLevel track the experience and level currently drawn, toExp is the target of
	/// the running segment, efTime is the length of each segment and isUpgrade tells whether
	/// another level step remains.
	/// </summary>
	private float formExp = 0; //动态变化的经验
	private float toExp = 1; //目标经验
	private float efTime = 5; //当前过程的动画时间
	private int efLevel = 0; //动态变化的等级
	private bool isUpgrade = false; //升级动画状态
	#endregion

	#region 二级页签
	[SerializeField]
	private GameObject propertyRoot;
	[SerializeField]
	private UIButton btnProperty;
	[SerializeField]
	private UISprite sprSeledProperty;
	[SerializeField]
	private UIButton btnSetInfo;
	[SerializeField]
	private UISprite sprSeledSetInfo;
	/// <summary>
	/// True while the property tab is selected; read by UpdateButtonState.
	/// </summary>
	private bool bSelectProperty = true;
	#endregion

	/// <summary>
	/// NGUI sends this on click; it forwards the slot to eventOnClick when one is set.
	/// </summary>
	void OnClick()
	{
		if (eventOnClick != null)
			eventOnClick(this);
	}

	void OnEnable()
	{
		// On enable, re-lays the star grid and marks the stars dirty now and again 0.1 s later.
		// Invoke finds the method by its name string, so renaming SetSprsForStar silently breaks
		// the delayed call.
		if (item != null && grdStars)
		{
			grdStars.Reposition();
			SetSprsForStar();
			Invoke("SetSprsForStar", 0.1f);
		}
	}


	//释放时带入监听事件
	void OnDestroy()
	{
		// Unregisters from the bound item so the item no longer calls into a destroyed slot.
		LogoutEvents();
	}

	/// <summary>
	/// For the same item, no listeners change and only the empty state or the set page is redrawn.
	/// For a different item, the old listeners are removed, the new ones are added and the widgets
	/// are filled.
	/// </summary>
	public virtual void Refresh(EquipmentItem data)
	{
		if (item == data)
		{
			if (item == null)
				ShowNull();
			else if (eqptSet)
				eqptSet.Refresh(data);
			return;
		}

		//装备数据不同，去掉上个数据的监听，设置新监听
		if (item != null)
		{
			LogoutEvents();
			// Clearing a bound slot fires eventOnDestroy and deactivates it when showNullItem is
			// false; ShowNull then destroys it.
			if (data == null)
				DestroySlot();
		}
		item = data;
		if (item != null)
		{
			gameObject.name = ((GlobalDef.EquipmentTpye)item.equiptype).ToString() + "_" + item.templateID + "";
			// Listeners go on the new item here. This method never writes the name, level,
			// experience or property labels; those come from the callbacks.
			LoginEvents();

			if (sprEquipType)
				sprEquipType.enabled = false;

			// A nonzero set id selects the set frame; 0 means the item belongs to no set.
			bool setID = item.equipmentSetId != 0;
			if (sprIcon)
			{
				sprIcon.enabled = true;
				sprIcon.spriteName = item.icon;
			}
			if (sprIconFrame)
			{
				sprIconFrame.spriteName = setID ? FrameSetIcon : FrameNormalIcon;
			}
			if (labGrowDesc)
			{
				labGrowDesc.enabled = true;
				labGrowDesc.text = item.growDesc;
			}
			if (labDesc)
			{
				labDesc.enabled = true;
				labDesc.text = item.description;
			}
			if (sprQuality)
			{
				sprQuality.enabled = true;
				sprQuality.spriteName = GlobalFunc.GetSprNameByQuality(item.quality);
			}
			if (sprWeaponIcon)
			{
				if (item.e_Type == GlobalDef.EquipmentTpye.E_WEAPON)
				{
					sprWeaponIcon.enabled = true;
					sprWeaponIcon.spriteName = GlobalFunc.GetWeaponType(item.weaponType);
				}
				else
				{
					sprWeaponIcon.enabled = false;
				}
			}

			foreach (UIWidget widget in widgets)
			{
				if (widget == null)
					continue;

				widget.enabled = true;
			}

			if (sprBG)
			{
				sprBG.spriteName = LightBGName;
			}
			
			// Snapshots the item's experience and level as the start of any later EffectAddExp or
			// EffectSubExp.
			ResetExpParams();
			SetStar(item.star);

			if (eqptSet)
			{
				eqptSet.Refresh(data);
			}
			if (sprPropertyType)
			{
				if (item.equiptype == (byte)GlobalDef.EquipmentTpye.E_HERO)
				{
					sprPropertyType.enabled = true;
					sprPropertyType.spriteName = GetPropertySprName(item.typeProperty);
				}
				else
				{
					sprPropertyType.enabled = false;
				}
			}
		}
		else
		{
			ShowNull();
		}

		// Reached only when the bound item changed, including to null; resets the tabs to the
		// property page.
		OnBtnPropertyClick();
	}

	public bool isHeroEquip
	{
		get;
		private set;
	}
	public void SetHeroEquip(bool isActive)
	{
		if (sprHeroEquiped)
		{
			sprHeroEquiped.enabled = isActive;
		}
		isHeroEquip = isActive;
	}
	/// <summary>
	/// With showNullItem set, clears the slot to a grey placeholder that shows the type sprite,
	/// empty property rows, no stars and no badges. Otherwise it destroys the slot object.
	/// </summary>
	private void ShowNull()
	{
		if (showNullItem)
		{
			gameObject.name = "Slot_NULL";

			if (sprIcon)
				sprIcon.enabled = false;
			if (sprIconFrame)
				sprIconFrame.spriteName = FrameNormalIcon;
			if (labName != null)
				labName.enabled = false;
			if (sprQuality)
				sprQuality.enabled = false;
			if (labLevel)
				labLevel.enabled = false;
			if (sldEXP)
				sldEXP.gameObject.SetActiveSafe(false);
			if (labEXP)
				labEXP.enabled = false;
			if (labDesc)
				labDesc.enabled = false;
			if (sprEquipType)
				sprEquipType.enabled = true;
			if (sprWeaponIcon)
				sprWeaponIcon.enabled = false;

			if (sprBG)
			{
				sprBG.spriteName = GrayBGName;
			}

			if (labStepLevel)
			{
				labStepLevel.text = string.Empty;
			}

			foreach (UIWidget widget in widgets)
			{
				if (widget == null)
					continue;

				widget.enabled = false;
			}

			if (props != null)
			{
				for (int i = 0; i < props.Length; i++)
				{
					if (props[i] == null)
						continue;

					props[i].SetProp(string.Empty, string.Empty);
				}
			}

			SetStar(0);
			SetSwitchIcon(false);
			SetRedPoint(false);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Shows star sprites below index star and hides the rest, stopping at the first null entry.
	/// Without a grid, the first star's parent is shifted instead. For example, width 20 and star 3
	/// give 20*2 = 40, then 40/2 = 20 by integer division, then 20*0.5 = 10.
	/// </summary>
	private void SetStar(int star)
	{
		if (sprsStar == null)
			return;
		if (sprsStar.Length < 1)
			return;

		for (int i = 0; i < sprsStar.Length; i++)
		{
			if (sprsStar[i] == null)
				break;

			if (i < star)
				sprsStar[i].gameObject.SetActiveSafe(true);
			else
				sprsStar[i].gameObject.SetActiveSafe(false);
		}

		if (grdStars)
		{
			grdStars.Reposition();
		}
		else
		{
			Vector3 pos = sprsStar[0].transform.parent.localPosition;
			// x restarts from 0, so repeated calls don't stack offsets.
			pos.x = 0;
			pos.x += sprsStar[0].width * (5 - star) / 2 * 0.5f;
			sprsStar[0].transform.parent.localPosition = pos;
		}

		SetSprsForStar();
		Invoke("SetSprsForStar", 0.1f);
	}

	private void SetSprsForStar()
	{
		for (int i = 0; i < sprsStar.Length; i++)
		{
			if (sprsStar[i])
			{
				sprsStar[i].SetDirty();   /// 星级的显示自动进入层级队列重画
			}
		}
	}
	#region 数据显示同步装备数据
	/// <summary>
	/// Must be paired with LogoutEvents on the same item; Refresh and OnDestroy do the removal.
	/// </summary>
	void LoginEvents()
	{
		if (item != null)
		{
			item.LoginEventOnLevel(EventOnLevel);
			item.LoginEventOnEXP(EventOnExp);
			item.LoginEventRefresh(EventRefresh);
			item.LoginEventOnStepLevel(EventOnStepLevel);
		}
	}
	void LogoutEvents()
	{
		if (item != null)
		{
			item.LogoutEventOnLevel(EventOnLevel);
			item.LogoutEventOnExp(EventOnExp);
			item.LogoutEventRefresh(EventRefresh);
			item.LogoutEventOnStepLevel(EventOnStepLevel);
		}
	}
	void EventOnLevel(int level)
	{
		if (labLevel != null)
		{
			labLevel.enabled = true;
			labLevel.text = level.ToString();
		}
	}
	/// <summary>
	/// Step 0 clears the label; step 3 gives the step color code followed by "+3".
	/// </summary>
	void EventOnStepLevel(int level)
	{
		if (labStepLevel)
		{
			if (level == 0)
			{
				labStepLevel.text = string.Empty;
			}
			else
			{
				labStepLevel.text = ColorCodeForStepLevel + "+" + level;
			}
		}
	}
	/// <summary>
	/// Runs from the item's refresh event. Fills property rows from the combined base and enhance
	/// values in dictionary order. With 3 entries and 5 rows, rows 0-2 are filled and rows 3-4 are
	/// hidden.
	/// </summary>
	protected virtual void EventRefresh()
	{
		// 显示基础属性 + 强化属性
		if (props != null && props.Length > 0)
		{
			var propDic = item.proptys.baseNEnahceProp;
			int st = Mathf.Min(propDic.Count, props.Length);
			for (int i = 0; i < props.Length; i++)
			{
				if (props[i] == null)
					continue;

				bool actv = (i < st);
				props[i].gameObject.SetActiveSafe(actv);
				if (actv)
				{
					int key = propDic.ElementAt(i).Key;
					float value = (float)propDic.ElementAt(i).Value;
					// 数据处理
					// 百分比转换
					string v = ConvertValueToString((GlobalDef.NewHeroProperty)key, value);
					var stepPropDic = item.proptys.stepProp;
					// When GlobalData.bOverseas is false, a step bonus for the same property is
					// appended in the step color, and [-] closes the NGUI color tag.
					if (!GlobalData.bOverseas && stepPropDic.Count > 0 && stepPropDic.ContainsKey(key))
					{
						v += (ColorCodeForStepLevel + " +" + ConvertValueToString((GlobalDef.NewHeroProperty)key, (float)stepPropDic[key]))
							+ "[-]";
					}
					props[i].SetProp(GlobalFunc.GetNewHeroPropertyName(key) + "：", "+" + v);
				}
			}

			// Rows were shown or hidden, so the table lays out again.
			if (tblProp != null)
				tblProp.repositionNow = true;
		}

		// 装备名字显示
		if (labName != null)
		{
			bool setID = item.equipmentSetId != 0;
			labName.enabled = true;
			// Set items get a green name and other items a white one.
			var color = "[" + NGUIText.EncodeColor(setID ? UnityEngine.Color.green : UnityEngine.Color.white) + "]";
			labName.text = color + item.name + "[-]";
			// The step suffix goes on the name only when there is no separate step label, which
			// EventOnStepLevel fills otherwise.
			if (showStepLevelAfterName && item.stepLevel > 0 && labStepLevel == null)
			{
				labName.text += ColorCodeForStepLevel + " +" + item.stepLevel;
			}
			EventOnStepLevel(item.stepLevel);
		}
	}
	private string ConvertValueToString(GlobalDef.NewHeroProperty tp, float value)
	{
		return GlobalFunc.ConvertValueToString(tp, value);
	}
	#endregion
	#region 界面刷新相关
	/// <summary>
	/// Calls eventOnDestroy at most once, because it is cleared after the call, then deactivates
	/// the object; does nothing when showNullItem is set.
	/// </summary>
	void DestroySlot()
	{
		if (showNullItem == false)
		{
			if (eventOnDestroy != null)
			{
				eventOnDestroy(this);
				eventOnDestroy = null;
			}
			SafeGameObject.SetActiveSafe(gameObject, false);
		}
	}
	/// <summary>
	/// With no item bound, the icon is hidden whatever state is passed.
	/// </summary>
	public void SetSwitchIcon(bool state)
	{
		if (sprSwitchIcon)
		{
			if (item == null)
				sprSwitchIcon.enabled = false;
			else
				sprSwitchIcon.enabled = state;
		}
	}
	public void SetRedPoint(bool state)
	{
		if (sprRedPoint)
		{
			if (item == null)
				sprRedPoint.enabled = false;
			else
				sprRedPoint.enabled = state;
		}
	}
	#endregion
	#region 强化升级动画
	/// <summary>
	/// Requires a bound item; Refresh calls it for each new item.
	/// </summary>
	public void ResetExpParams()
	{
		formExp = (int)item.exp;
		efLevel = item.showLevel;
	}
	/// <summary>
	/// 开启动态经验增加
	/// </summary>
	/// <param name="time">动画总时间</param>
	public void EffectAddExp(float time = 2f)
	{
		if (sldEXP)
		{
			// 计算单次动画时间时长
			int subLv = item.showLevel - efLevel + 1;
			if (subLv <= 0)
				subLv = 5;
			efTime = time / subLv;

			if (labLevel)
			{
				labLevel.text = string.Empty + efLevel;
			}

			toExp = EquipIEItem.GetUpgradeExpByNextLv(efLevel - 1, item.star);
			if (efLevel == item.showLevel)
				toExp = (int)item.exp;
			// The bar starts at the snapshot experience as a fraction of the cap for the current
			// level.
			sldEXP.value = formExp * 1f / EquipIEItem.GetUpgradeExpByNextLv(efLevel - 1, item.star);
			sldEXP.gameObject.SetActiveSafe(true);

			isUpgrade = item.showLevel > efLevel;

			EventUpdateEXP(formExp, UnityEngine.Color.white);
			FloatLerp.instance.AddElement(
				new FloatLerp.Element(formExp, toExp, efTime, true, FloatLerp.LerpType.Once),
				EventUpdateEXP,
				EventLevelUp);
		}
	}

	/// <summary>
	/// 开启动态经验降低
	/// </summary>
	/// <param name="time">动画总时间</param>
	public void EffectSubExp(float time)
	{
		if (sldEXP)
		{
			int subLv = efLevel - item.showLevel + 1;
			if (subLv <= 0)
				subLv = 5;
			efTime = time / subLv;
			sldEXP.value = formExp * 1f / EquipIEItem.GetUpgradeExpByNextLv(efLevel - 1, item.star);
			sldEXP.gameObject.SetActiveSafe(true);
			if (labLevel)
			{
				labLevel.text = string.Empty + efLevel;
			}
			toExp = 0;
			if (efLevel == item.showLevel)
				toExp = (int)item.exp;

			isUpgrade = item.showLevel < efLevel;
			EventUpdateEXP(formExp, UnityEngine.Color.white);
			FloatLerp.instance.AddElement(
				new FloatLerp.Element(formExp, toExp, efTime, true, FloatLerp.LerpType.Once),
				EventUpdateEXP,
				EventLevelDown);
		}
	}

	/// <summary>
	/// Item experience listener. At max level it shows MAX and a full bar; otherwise cur 30 and max
	/// 120 give a bar of 0.25 and "30 / 120".
	/// </summary>
	void EventOnExp(int cur, int max)
	{
		if (item != null && item.IsMaxLevel())
		{
			if (labEXP)
			{
				labEXP.enabled = true;
				labEXP.text = "MAX";
			}
			if (sldEXP)
			{
				sldEXP.value = 1;
				sldEXP.gameObject.SetActiveSafe(true);
			}
		}
		else
		{
			if (sldEXP)
			{
				sldEXP.value = cur * 1f / max;
				sldEXP.gameObject.SetActiveSafe(true);
			}
			if (labEXP)
			{
				labEXP.enabled = true;
				labEXP.text = cur + " / " + max;
			}
		}
	}
	/// <summary>
	/// Per-value callback of the animation. It stores the value in formExp and draws it against the
	/// cap for efLevel, so efLevel must already match the segment that is playing.
	/// </summary>
	void EventUpdateEXP(float cur, UnityEngine.Color color)
	{
		int max = EquipIEItem.GetUpgradeExpByNextLv(efLevel - 1, item.star);
		if (sldEXP)
		{
			formExp = cur;
			float value = (float)formExp / max;
			sldEXP.value = value;
		}
		cur = Mathf.FloorToInt(cur);
		if (labEXP)
		{
			labEXP.enabled = true;
			int showcur = Mathf.FloorToInt(formExp);
			labEXP.text = showcur + " / " + max;
		}
	}
	/// <summary>
	/// Completion callback. While levels remain, it advances efLevel, restarts from 0 and queues
	/// the next segment with itself as completion. It stops once isUpgrade is false.
	/// </summary>
	void EventLevelUp()
	{
		if (isUpgrade)
		{
			efLevel++;
			isUpgrade = item.showLevel > efLevel;
			if (labLevel)
				labLevel.text = string.Empty + efLevel;
			formExp = 0;
			if (isUpgrade)
			{
				toExp = EquipIEItem.GetUpgradeExpByNextLv(efLevel - 1, item.star);
			}
			else
			{
				toExp = (int)item.exp;
			}
			EventUpdateEXP(formExp, UnityEngine.Color.white);
			FloatLerp.instance.AddElement(
				new FloatLerp.Element(formExp, toExp, efTime, true, FloatLerp.LerpType.Once),
				EventUpdateEXP,
				EventLevelUp);
		}
	}
	/// <summary>
	/// Same chaining as EventLevelUp in reverse: each new segment starts from the lower level's
	/// cap.
	/// </summary>
	void EventLevelDown()
	{
		if (isUpgrade)
		{
			efLevel--;
			isUpgrade = item.showLevel < efLevel;
			if (labLevel)
				labLevel.text = string.Empty + efLevel;
			formExp = EquipIEItem.GetUpgradeExpByNextLv(efLevel - 1, item.star);
			if (isUpgrade)
			{
				toExp = 0;
			}
			else
			{
				toExp = (int)item.exp;
			}
			EventUpdateEXP(formExp, UnityEngine.Color.white);
			FloatLerp.instance.AddElement(
				new FloatLerp.Element(formExp, toExp, efTime, true, FloatLerp.LerpType.Once),
				EventUpdateEXP,
				EventLevelDown);
		}
	}
	#endregion

	#region 界面事件
	/// <summary>
	/// The set page is the eqptSet object itself; null when none is assigned.
	/// </summary>
	GameObject setInfoRoot
	{
		get
		{
			if (eqptSet != null)
				return eqptSet.gameObject;
			return null;
		}
	}
	/// <summary>
	/// Shows the property page, hides the set page and moves both selection marks.
	/// </summary>
	public void OnBtnPropertyClick()
	{
		if (propertyRoot)
		{
			propertyRoot.SetActiveSafe(true);
		}

		if (setInfoRoot)
		{
			setInfoRoot.SetActiveSafe(false);
		}

		if (sprSeledProperty)
		{
			sprSeledProperty.enabled = true;
		}
		if (sprSeledSetInfo)
		{
			sprSeledSetInfo.enabled = false;
		}

		bSelectProperty = true;
		UpdateButtonState();
	}

	public void OnBtnSetInfoClick()
	{
		if (propertyRoot)
		{
			propertyRoot.SetActiveSafe(false);
		}

		if (setInfoRoot)
		{
			setInfoRoot.SetActiveSafe(true);
		}

		if (sprSeledProperty)
		{
			sprSeledProperty.enabled = false;
		}
		if (sprSeledSetInfo)
		{
			sprSeledSetInfo.enabled = true;
		}

		bSelectProperty = false;
		UpdateButtonState();
	}

	/// <summary>
	/// The selected tab's button is held Pressed and the other Normal.
	/// </summary>
	void UpdateButtonState()
	{
		if (btnProperty)
		{
			btnProperty.SetState(bSelectProperty ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
		}
		if (btnSetInfo)
		{
			btnSetInfo.SetState(!bSelectProperty ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal, true);
		}
	}
	#endregion

	#region 静态方法
	/// <summary>
	/// Maps an element property type to its icon sprite; unknown values return an empty string. The
	/// An type uses a separate sprite when the current language is TW.
	/// </summary>
	public static string GetPropertySprName(int tp)
	{
		string spr = string.Empty;
		switch (tp)
		{
			case (int)GlobalDef.PropertyType.Bing:
				{
					spr = "Icon_bing";
				}
				break;
			case (int)GlobalDef.PropertyType.Huo:
				{
					spr = "Icon_huo";
				}
				break;
			case (int)GlobalDef.PropertyType.Lei:
				{
					spr = "Icon_lei";
				}
				break;
			case (int)GlobalDef.PropertyType.An:
				{
					spr = "Icon_an";
					if (TextDataManager.IsCurrentLanguageTW())
						spr = "Icon_an_TW";
				}
				break;
		}
		return spr;
	}
	#endregion

	#region KM

	/// <summary>
	/// Raises the bound item's step level through its test method; does nothing without an item.
	/// </summary>
	void KMDebug()
	{
		if (item != null)
			item.TestAddStepLevel();
	}

	#endregion
}
