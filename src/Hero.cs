using UnityEngine;

/// <summary>
/// The hero model: hand mount points, the weapon in the right hand ("wp") and, for double
/// weapons, the left ("wp2"), and the stand clips shown in menus.
/// </summary>
public class Hero : MonoBehaviour
{
	public int templateID;
	public Transform m_rightHand;
	public Transform m_leftHand;
	public MonWeapon m_weapon;
	private Transform m_transform;
	private int m_layer;

	public Transform myTransform
	{
		get
		{
			if (m_transform == null)
			{
				m_transform = transform;
			}
			return m_transform;
		}
	}

	public Vector3 GetRightHandWorlPos()
	{
		// Falls back to the model's root position when there is no hand mount.
		return m_rightHand != null ? m_rightHand.position : myTransform.position;
	}

	public Vector3 GetLeftHandWorlPos()
	{
		return m_leftHand != null ? m_leftHand.position : myTransform.position;
	}

	public bool AddWeaponToHero(HeroData data)
	{
		// The weapon hangs under the right hand, so without it nothing is built.
		if (data == null || m_rightHand == null)
		{
			return false;
		}
		templateID = data.templateID;
		SetWeaponModel(data.equipmentId);
		return true;
	}

	public void SetTempWeapon(EquipmentItem item, int layer)
	{
		// Stored first, because SetWeaponModel puts the new weapon on m_layer; a null item keeps
		// the current weapon.
		m_layer = layer;
		if (item != null)
		{
			SetWeaponModel(item.templateID);
		}
	}

	// layer: 界面模型所在层, bNeedAtt: 显示属性特效
	public void setWeapon(HeroData data, int layer, bool bNeedAtt)
	{
		// Layer is set before the weapon is built so the new model takes it.
		m_layer = layer;
		if (AddWeaponToHero(data) && bNeedAtt)
		{
			RefreshAttributeEffect(data, true);
		}
	}

	//武器属性特效 (按属性攻击类型)
	public void RefreshAttributeEffect(HeroData data, bool bShow)
	{
		Transform wp = m_rightHand != null ? m_rightHand.Find("wp") : null;
		if (wp == null)
		{
			return;
		}
		Transform old = wp.Find("attribute");
		if (old != null)
		{
			Destroy(old.gameObject);
		}
		// Any old effect is removed first; hiding only removes it.
		if (bShow && data.GetAttributeData().Count > 0)
		{
			GameObject fx = new GameObject("attribute");
			fx.transform.parent = wp;
			fx.transform.localPosition = Vector3.zero;
		}
	}

	//收刀: 武器回到手上的原位
	public void ReturnBlade()
	{
		Transform wp = m_rightHand != null ? m_rightHand.Find("wp") : null;
		if (wp != null)
		{
			wp.localPosition = Vector3.zero;
			wp.localRotation = Quaternion.identity;
		}
	}

	private void SetWeaponModel(int equipId)
	{
		Transform old = m_rightHand.Find("wp");
		if (old != null)
		{
			Destroy(old.gameObject);
		}
		string res = StaticEquipment.Instance().getStr(equipId, "resname");
		GameObject wp = new GameObject("wp");
		// "-1" means no model, so an empty "wp" object stands in for the weapon.
		if (res != "-1")
		{
			Object model = Resources.Load("Prefab/Weapon/" + res);
			if (model is GameObject)
			{
				wp = (GameObject)Instantiate(model);
				wp.name = "wp";
			}
		}
		// Only the root's layer is set; child objects keep their own.
		wp.layer = m_layer;
		m_weapon = wp.GetComponent<MonWeapon>();
		if (m_weapon == null)
		{
			m_weapon = wp.AddComponent<MonWeapon>();
		}
		if (m_weapon.current_blade == null)
		{
			// Without a set blade, the weapon root serves as the blade.
			m_weapon.current_blade = wp.transform;
		}
		wp.transform.parent = m_rightHand;
		wp.transform.localPosition = Vector3.zero;
		wp.transform.localRotation = Quaternion.identity;
	}

	public void setStandAni()
	{
		Play("stand");
	}

	public void setStandFreeAni()
	{
		Play("standfree");
	}

	public void setStandFreeAni2()
	{
		Play("standfree2");
	}

	private void Play(string name)
	{
		// A missing clip or Animation component plays nothing.
		if (animation != null && animation[name] != null)
		{
			animation.CrossFade(name);
		}
	}
}
