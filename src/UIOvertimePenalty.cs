/*
 * Shows the penalty countdown fed by LevelFlowCtrl's eventPenaltyTimeForUI. Each update rounds the
 * time up to whole seconds, decides whether the timer label should be visible, and starts a colour
 * blink once the count drops below timerChangeColor. ShowTime and HideTime drive the label through
 * an optional tween. TweenFinished disables the label after a reverse tween unless a new show has
 * begun.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIOvertimePenalty : MonoBehaviour
{
	[SerializeField]
	private UILabel labTimer;

	[SerializeField]
	private UIPlayTween twnPlay;

	[SerializeField]
	private int timerChangeColor = 10;

	[SerializeField]
	private Color timerColor;

	[SerializeField]
	private float timeSwitchColor = 0.5f;

	[SerializeField]
	private List<int> showTimes = new List<int>();

	[SerializeField]
	private int timeByShow = 5;

	[SerializeField]
	private int curTime;

	private int endShowTime;

	private bool isEnableEffect;

	private Color oldColor;

	private bool isInit;

	private bool isShowing;

	private void Start()
	{
		// Without a label the component never subscribes and isInit stays false, so it does
		// nothing.
		if (this.labTimer == null)
		{
			return;
		}
		this.oldColor = this.labTimer.color;
		this.labTimer.enabled = false;
		LevelFlowCtrl.instance.eventPenaltyTimeForUI += new LevelFlowCtrl.Timing(this.EventCountTime);
		this.isInit = true;
	}

	private void Update()
	{
	}

	private void EventCountTime(float time)
	{
		if (!this.isInit)
		{
			return;
		}
		// Rounding up makes 4.2 seconds display as 5; a value of -1 hides the timer.
		this.curTime = Mathf.CeilToInt(time);
		if (this.curTime == -1)
		{
			this.HideTime();
			return;
		}
		if (!this.isEnableEffect && this.curTime < this.timerChangeColor)
		{
			this.labTimer.color = this.timerColor;
			this.isEnableEffect = true;
			base.InvokeRepeating("EffectDownTimer", 0f, this.timeSwitchColor);
		}
		if (!this.isShowing)
		{
			// A listed time opens a window of timeByShow seconds: with 60 listed and timeByShow 5,
			// the label shows from 60 and hides when the count reaches 55.
			if (this.showTimes.Contains(this.curTime))
			{
				this.endShowTime = this.curTime - this.timeByShow;
				this.ShowTime(this.curTime);
			}
			else if (this.curTime < 10)
			{
				this.endShowTime = 0;
				this.ShowTime(this.curTime);
			}
		}
		else if (this.endShowTime < this.curTime && this.curTime < this.endShowTime + this.timeByShow)
		{
			this.ShowTime(this.curTime);
		}
		else
		{
			this.HideTime();
			if (this.curTime == 0)
			{
				UIBattleTip.instance.PopDesc("BATTLE_TIP_PUNISHMENT_ARRIVAL");
			}
		}
	}

	private void ShowTime(int time)
	{
		if (this.twnPlay && !this.labTimer.enabled)
		{
			this.twnPlay.Play(true);
		}
		this.isShowing = true;
		this.labTimer.enabled = true;
		TimeSpan timeSpan = new TimeSpan(0, 0, time);
		// TimeSpan prints hh:mm:ss for spans under a day, so dropping the first three characters
		// leaves mm:ss; 65 gives 01:05.
		this.labTimer.text = timeSpan.ToString().Substring(3);
	}

	private void HideTime()
	{
		this.isShowing = false;
		if (this.twnPlay)
		{
			this.twnPlay.Play(false);
		}
		else
		{
			this.labTimer.enabled = false;
		}
		// With a tween the label stays enabled while it fades out, so its text is refreshed to the
		// current second.
		if (this.labTimer.enabled)
		{
			TimeSpan timeSpan = new TimeSpan(0, 0, this.curTime);
			this.labTimer.text = timeSpan.ToString().Substring(3);
		}
	}

	public void TweenFinished()
	{
		if (this.isShowing)
		{
			return;
		}
		this.labTimer.enabled = false;
	}

	private void EffectDownTimer()
	{
		if (this.labTimer.color == this.timerColor)
		{
			this.labTimer.color = this.oldColor;
		}
		else
		{
			this.labTimer.color = this.timerColor;
		}
		// Blinking starts only when curTime is below timerChangeColor but stops only when it is
		// above, so at exactly that value the current state is kept.
		if (this.curTime > this.timerChangeColor)
		{
			this.labTimer.color = this.oldColor;
			this.isEnableEffect = false;
			base.CancelInvoke("EffectDownTimer");
		}
	}
}
