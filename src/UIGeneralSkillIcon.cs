/*
 * Shows one skill slot on the hero panel. Type 0 is a passive with a fixed sprite and a coloured
 * caption read from StaticPassive, while any other type takes its sprite from StaticSkill and
 * hides the caption. Clicking passes the icon itself to the assigned UIGeneralManager, which can
 * read templateId and mySkillType.
 */
using UnityEngine;

public class UIGeneralSkillIcon : MonoBehaviour
{
	[SerializeField]
	private UISprite icon;

	[SerializeField]
	private GameObject select;

	[SerializeField]
	private UILabel text;

	public UIGeneralManager m_uiGeneralMng;

	private int m_templateId;

	private int m_skillType;

	public int templateId
	{
		get
		{
			return m_templateId;
		}
	}

	public int mySkillType
	{
		get
		{
			return m_skillType;
		}
	}

	private bool bPassive
	{
		get
		{
			return m_skillType == 0;
		}
	}

	private void Awake()
	{
	}

	private void OnClick()
	{
		if (m_uiGeneralMng != null)
		{
			m_uiGeneralMng.ShowSkillDetail(this);
		}
	}

	public void Show(int _id, int _skillType)
	{
		m_templateId = _id;
		m_skillType = _skillType;
		if (icon != null)
		{
			if (bPassive)
			{
				icon.spriteName = "icon_bskill_bao";
				if (text != null)
				{
					SafeGameObject.SetActiveSafe(text.gameObject, true);
					text.text = TextDataManager.GetStrFromStaticData(StaticPassive.Instance(), _id, "word_display");
					// Channels are stored as 0 to 255 and divided by 255 for Unity's Color, so 255
					// gives 1.0 and 128 about 0.5.
					float red = (float)StaticPassive.Instance().getInt(_id, "color_red") / 255f;
					float green = (float)StaticPassive.Instance().getInt(_id, "color_green") / 255f;
					float blue = (float)StaticPassive.Instance().getInt(_id, "color_blue") / 255f;
					text.color = new Color(red, green, blue);
				}
			}
			else
			{
				icon.spriteName = StaticSkill.Instance().getStr(_id, "icon");
				if (text != null)
				{
					SafeGameObject.SetActiveSafe(text.gameObject, false);
				}
			}
		}
		// The slot is activated even when no icon sprite is assigned; in that case only the stored
		// id and type change.
		SafeGameObject.SetActiveSafe(base.gameObject, true);
	}

	public void Hide()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, false);
	}

	public void SetSelect(bool bSel)
	{
		if ((bool)select)
		{
			SafeGameObject.SetActiveSafe(select, bSel);
		}
	}
}
