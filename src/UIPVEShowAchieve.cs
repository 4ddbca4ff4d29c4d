/*
 * Each enable reinitialises the first three achieves entries with their index, so the array needs
 * at least three set.
 */
using UnityEngine;

public class UIPVEShowAchieve : MonoBehaviour
{
	public UILevelAchievem[] achieves = new UILevelAchievem[3];

	private void OnEnable()
	{
		for (int i = 0; i < 3; i++)
		{
			this.achieves[i].Init(i, 0);
			this.achieves[i].SetToUIDesc(true);
		}
	}
}
