using UnityEngine;

/// <summary>
/// A revive offer panel: its cost and the seconds left.
/// </summary>
public class UIReviveBase : MonoBehaviour
{
	public UILabel labCost;
	public UILabel labTime;

	public void Show(int cost)
	{
		if (labCost)
			labCost.text = cost.ToString();
	}

	public void ShowTime(int time)
	{
		if (labTime)
			labTime.text = time.ToString();
	}
}
