/*
 * Equipment detail panel. UpdateUI writes an EquipmentItem's name, level, description, base attack
 * and bonus stat into labels, sets the star row, and puts the item on the main hero's preview
 * model as a temporary weapon. SetCurrentEquip tracks which list row's highlight is active, so
 * choosing another row turns the previous highlight off.
 */
using UnityEngine;
using System;

public class UIEquipDesc : MonoBehaviour
{
	public UILabel LabelBase1;
	public UILabel LabelAttack;
	public UILabel LabelDefense;
	public UILabel LabelName;
	public UILabel LabelLevel;
	public UILabel LabelDesc;
	public UILabel BonusName;
	public UILabel BonusValue;
	public UISprite[] Stars;

	/// <summary>
	/// Indexed by data.base1 through GetBaseTypeName to get a localized base stat name, which is
	/// then followed by a colon.
	/// </summary>
	private string[] BaseTypes = new string[]
	{
		"NEW_HERO_PROPERTY_NAME_0",
		"NEW_HERO_PROPERTY_NAME_1",
		"NEW_HERO_PROPERTY_NAME_2",
	};

	private string GetBaseTypeName(int _idx)
	{
		return TextDataManager.GetText(BaseTypes[_idx]);
	}

	public Hero HeroModel;
	public Transform Char;
	private GameObject LastChosen;
	/// <summary>
	/// -1 means nothing is selected yet. UIEquipItem turns it into 0 so that the first list row
	/// gets selected.
	/// </summary>
	public int activeIndex = -1;

	private void Start()
	{
	}

	private void Update()
	{
	}
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Reset()
	{
		LabelAttack.text = string.Empty;
		LabelDefense.text = string.Empty;
		LabelName.text = string.Empty;
		LabelLevel.text = string.Empty;
		LabelDesc.text = string.Empty;

		SetStar(0);
		
		SafeGameObject.SetActiveSafe(LabelName.gameObject, false);
		SafeGameObject.SetActiveSafe(LabelLevel.transform.parent.gameObject, false);
		
		SafeGameObject.SetActiveSafe(LabelName.gameObject, false);
		SafeGameObject.SetActiveSafe(LabelAttack.transform.parent.gameObject, false);
	}
	public void UpdateUI(EquipmentItem data)
	{		
		SafeGameObject.SetActiveSafe(LabelName.gameObject, true);
		LabelName.text = data.name;
		SafeGameObject.SetActiveSafe(LabelLevel.transform.parent.gameObject, true);
		LabelLevel.text = "" + data.showLevel;
		SafeGameObject.SetActiveSafe(LabelDesc.gameObject, true);
		LabelDesc.text = data.description;
		
		SafeGameObject.SetActiveSafe(LabelName.gameObject, true);
		SafeGameObject.SetActiveSafe(LabelAttack.transform.parent.gameObject, true);
		LabelAttack.text = "+" + data.base_value1;
		LabelDefense.text = "" + 0;
		
		LabelBase1.text = GetBaseTypeName(data.base1) + ":";
		
		BonusName.text = GlobalFunc.GetNewHeroPropertyName(data.base2) + ":";
		GlobalDef.NewHeroProperty type= (GlobalDef.NewHeroProperty)data.base2;
		
		string str = data.base_value2.ToString();
		// These four properties are ratios shown as percentages. A base_value2 of 0.125 becomes
		// 12.5, passes through KMTools.RoundToDecimal with 1, and is shown with a leading + and a
		// trailing %. Other types show the raw value with no sign.
		if(type == GlobalDef.NewHeroProperty.PRO_HIT || 
			type == GlobalDef.NewHeroProperty.PRO_ENDURE ||
			type == GlobalDef.NewHeroProperty.PRO_CRIT ||
			type == GlobalDef.NewHeroProperty.PRO_DODGE)
		{
			float knum = data.base_value2 * 100;
			knum = KMTools.RoundToDecimal(knum, 1);
			str = "+" + knum.ToString() + "%";
		}
		
		BonusValue.text = str;
		
		SetStar(data.star);
		ChangeHeroWeapon(data);
	}
	
	public void ChangeHeroWeapon(EquipmentItem equip)
	{
		// Reuses PlayerUI's shared player model. Without a main hero nothing changes, including
		// Char's visibility.
		HeroModel = PlayerUI.Instance.myPlayer;
		
		HeroData data = HeroManager.instance.getMainHero();
		if(data != null)
		{
			SafeGameObject.SetActiveSafe(Char.gameObject, true);
			HeroModel.templateID = data.templateID;	
			HeroModel.setStandAni();
			HeroModel.SetTempWeapon(equip, (int)GlobalDef.EquipFightType.WEAPON_L);
			PlayerUI.Instance.hidePlatform();
		}
	}
	public void SetCurrentEquip(GameObject obj,int index)
	{
		// Choosing the same highlight again leaves it and activeIndex as they are. Choosing a
		// different one hides the previous highlight object.
		if(LastChosen == obj)
		{
			return;
		}
		if (LastChosen != null)
		{
			SafeGameObject.SetActiveSafe(LastChosen, false);
		}
		activeIndex = index;
		LastChosen = obj;
	}

    void SetStar(int star)
    {
        if (Stars == null) return;
        if (Stars.Length < 1) return;

        for (int i = 0; i < Stars.Length; ++i)
        {
            if (Stars[i] == null)
            {
                break;
            }

            if (i < star)
            {
                Stars[i].enabled = true;
            }
            else
            {
                Stars[i].enabled = false;
            }
        }

        if (!GlobalData.bOverseas)
        {
            Vector3 pos = Stars[0].transform.parent.localPosition;
            pos.x = 220;
            // Shifts the star row's parent to center the lit stars. width * (5 - star) / 2 is
            // integer math done before * 0.5f: width 40 with 3 stars gives 40 * 2 / 2 = 40, then
            // 20, so the row sits at x = 240.
            pos.x += Stars[0].width * (5-star) / 2 * 0.5f;
            Stars[0].transform.parent.localPosition = pos;
        }
    }
}
