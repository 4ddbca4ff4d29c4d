/*
 * Enhance-panel material slot that swaps between a placeholder and the material view; the base
 * refresh runs only for a material.
 */
using UnityEngine;

public class MTLInEnhance : MTLSlot
{
	internal MTLSlotSelect selectSlot;
	public GameObject goNoMat;
	public GameObject goMat;
	public EqptSelectMatPanel pnlSelect;

	public override void Refresh(EquipMatItem it)
	{
		bool isNull = (it == null);
		goNoMat.SetActiveSafe(isNull);
		goMat.SetActiveSafe(!isNull);
		if (!isNull)
			base.Refresh(it);
	}
}
