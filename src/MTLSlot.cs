/*
 * Draws one enhancement material: icon, name, experience gain and owned count, with optional
 * graying and a mask when none are owned. A null material hides the icon and labels and leaves
 * item null. NGUI click messages are forwarded to eventOnClick with the slot itself.
 */
using UnityEngine;

//强化材料选择界块
public class MTLSlot : MonoBehaviour
{
	public EquipMatItem item;

	[SerializeField]
	private UIWidgetColorCtrl ctrlWidgets;
	[SerializeField]
	private bool isSetGrayWhenNotHave = false;
	[SerializeField]
	private UISprite sprIcon;
	[SerializeField]
	private UILabel labName;
	[SerializeField]
	private UILabel labExp;
	[SerializeField]
	private UILabel labCount;
	[SerializeField]
	private bool isShowZeroCount;
	[SerializeField]
	private UISprite sprMaskWhenNotHave; //沒有道具遮照
	[SerializeField]
	private UISprite sprMask; //遮照

	public DelOnSlotClick eventOnClick;

	public void SetShowZeroCount(bool isShow)
	{
		isShowZeroCount = isShow;
	}
	public virtual void Refresh(EquipMatItem it)
	{
		item = it;
		if (it != null)
		{
			if (sprIcon)
			{
				sprIcon.enabled = true;
				sprIcon.spriteName = item.icon;
			}

			if (labCount)
			{
				// A zero count is hidden unless isShowZeroCount is set.
				if (item.haveNum != 0)
				{
					labCount.enabled = true;
					labCount.text = item.haveNum.ToString();
				}
				else if (isShowZeroCount)
				{
					labCount.enabled = true;
					labCount.text = item.haveNum.ToString();
				}
				else
				{
					labCount.enabled = false;
				}
			}

			if (isSetGrayWhenNotHave && ctrlWidgets)
			{
				ctrlWidgets.SetColor(item.haveNum == 0);
			}

			if (labName)
			{
				labName.enabled = true;
				labName.text = item.name;
			}
			if (sprMaskWhenNotHave)
			{
				sprMaskWhenNotHave.enabled = (item.haveNum == 0);
			}
			if (labExp)
			{
				labExp.enabled = true;
				labExp.text = "+" + item.selfExp;
			}
		}
		else
		{
			if (sprIcon)
				sprIcon.enabled = false;
			if (labCount)
				labCount.enabled = false;
			if (labName)
				labName.enabled = false;
			if (labExp)
				labExp.enabled = false;
		}
	}

	protected virtual void OnClick()
	{
		if (eventOnClick != null)
			eventOnClick(this);
	}
	public void SetNum(int num)
	{
		if (labCount)
			labCount.text = num.ToString();
	}

	/// <summary>
	/// Appends a green multiplier; 3 and 2 give "3" followed by a green "x2".
	/// </summary>
	public void SetNumByActivity(int num, float doubleParam)
	{
		if (labCount)
			labCount.text = num + UITools.AddColorToText(UnityEngine.Color.green, "x" + doubleParam);
	}

	public delegate void DelOnSlotClick(MTLSlot slot);
}
