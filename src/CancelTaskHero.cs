/*
 * Cancels the task of hero heroId on click and flags the detail window to redraw.
 */
using UnityEngine;

public class CancelTaskHero : MonoBehaviour
{
	public int heroId { get; set; }
	
	public UITaskDetail DetailWindow;

	void Start()
	{
	}

	void Update()
	{
	}

	public void OnClick()
	{
		FortressTaskManager.instance.CancelCurrentTaskHero(heroId);
		DetailWindow.needUpdate = true;
	}
}
