/*
 * Material slot with a selection highlight toggled by SetSelect.
 */
using UnityEngine;

//强化材料选择界块
public class MTLSlotSelect : MTLSlot
{
	[SerializeField]
	private UISprite sprSelected;

	public void SetSelect(bool state)
	{
		if (sprSelected)
			sprSelected.enabled = state;
	}
}
