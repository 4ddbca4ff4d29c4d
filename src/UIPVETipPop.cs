/*
 * Fills the slot with a title and count, then plays the pop-up tween forward.
 */
using UnityEngine;

public class UIPVETipPop : MonoBehaviour
{
	public CommonSlot slot;

	public UIPlayTween twnPlay;

	public void ShowTip(string title, string count, string sprIconName)
	{
		this.slot.SetName(title);
		this.slot.SetNum(count);
		this.twnPlay.Play(true);
	}
}
