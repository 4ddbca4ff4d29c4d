using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sorts higher star level first, then activated before not activated.
/// </summary>
internal class CustomComparer1 : IComparer<HeroData>
{
	public static CustomComparer1 Default = new CustomComparer1();

	public int Compare(HeroData p1, HeroData p2)
	{
		int activateResult = Comparer.Default.Compare(p2.activate, p1.activate);
		int starResult = Comparer.Default.Compare(p2.starLevel, p1.starLevel);

		// Any nonzero result is passed through, so a pair where p1 ranks lower yields a
		// positive value; the order is symmetric.
		if (starResult != 0)
		{
			return starResult;
		}

		if (activateResult != 0)
		{
			return activateResult;
		}

		return 0;
	}
}

internal class CustomComparer2 : IComparer<EquipmentItem>
{
	public static CustomComparer2 Default = new CustomComparer2();

	public int Compare(EquipmentItem p1, EquipmentItem p2)
	{
		int fighting1 = p1.CalcEquipFighting();
		int fighting2 = p2.CalcEquipFighting();
		// Arguments are swapped so equipment sorts by fighting value, highest first.
		int result = Comparer.Default.Compare(fighting2, fighting1);
		return result;
	}
}
