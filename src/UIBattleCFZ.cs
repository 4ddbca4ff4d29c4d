/*
 * Restarts a tween and sets a widget's alpha to zero on request. The last instance to wake is kept
 * in a static field, so the static Play can reach it without a reference.
 */
using UnityEngine;

public class UIBattleCFZ : MonoBehaviour
{
	public UIPlayTween twnPlay;

	public UIWidget widget;

	private static UIBattleCFZ self;

	private void Awake()
	{
		UIBattleCFZ.self = this;
	}

	private void Start()
	{
	}

	private void EventPlay()
	{
		if (this.twnPlay)
		{
			this.twnPlay.resetOnPlay = true;
			this.twnPlay.Play(true);
		}
		if (this.widget)
		{
			this.widget.alpha = 0f;
		}
	}

	public void TestMothed()
	{
		this.EventPlay();
	}

	public static void Play()
	{
		if (UIBattleCFZ.self)
		{
			UIBattleCFZ.self.EventPlay();
		}
	}
}
