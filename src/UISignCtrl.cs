/*
 * Points the player toward the next goal with one flow sign and keeps a fixed pool of enemy signs.
 * Every 24 frames, LateUpdate aims the flow sign at the nearest registered barrack. When no
 * barrack is registered it uses the current LevelFlowContinue trigger instead. The flow sign is
 * hidden while any enemy is on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISignCtrl : MonoBehaviour
{
	private static UISignCtrl mInstance;

	private Transform player;

	private Camera mainCam;

	private LevelFlowContinue curLfc;

	private Transform curBarrack;

	private List<Transform> barracks = new List<Transform>();

	public UISign signFlow;

	public UISign prbEnemySign;

	public int maxEnemySign = 4;

	private List<UISign> enemySigns = new List<UISign>();

	private List<Transform> enemiesTarget = new List<Transform>();

	private float minDisByBarrack = 0.8f;

	private bool isShow
	{
		get
		{
			return this.signFlow.gameObject.activeSelf;
		}
	}

	public static UISignCtrl instance
	{
		get
		{
			// Finds the first UISignCtrl in the scene on demand; when none exists it logs a line
			// and returns null.
			if (UISignCtrl.mInstance == null)
			{
				UISignCtrl.mInstance = (UnityEngine.Object.FindObjectOfType(typeof(UISignCtrl)) as UISignCtrl);
				if (UISignCtrl.mInstance == null)
				{
					Debug.Log(" instance is null");
				}
			}
			return UISignCtrl.mInstance;
		}
	}

	private void Awake()
	{
		if (UISignCtrl.mInstance == null)
		{
			UISignCtrl.mInstance = this;
		}
		// The pool is built once here, so maxEnemySign must be set before Awake, and later changes
		// do not resize it.
		for (int i = 0; i < this.maxEnemySign; i++)
		{
			UISign item = KMTools.AddChild<UISign>(base.gameObject, this.prbEnemySign, true, false);
			this.enemySigns.Add(item);
		}
	}

	private void Start()
	{
		this.player = ObjectManager.myPlayer.transform;
		this.mainCam = ObjectManager.mainCamera;
	}

	private void LateUpdate()
	{
		if (Time.frameCount % 24 == 0)
		{
			if (this.isShow && this.HasEnemies())
			{
				this.HideSign();
				return;
			}
			// Starts from 100000 so that any barrack counts as closer; the nearest one wins.
			float num = 100000f;
			Transform transform = null;
			foreach (Transform current in this.barracks)
			{
				float num2 = Vector3.Distance(this.player.position, current.transform.position);
				if (num > num2)
				{
					num = num2;
					transform = current;
				}
			}
			if (transform != null)
			{
				this.curBarrack = transform;
				// The barrack sign is hidden once the player is within minDisByBarrack (0.8) of
				// it.
				if (num > this.minDisByBarrack)
				{
					this.ShowBarrackSign(this.curBarrack);
				}
				else
				{
					this.HideBarrackSign(this.curBarrack);
				}
			}
			else if (this.curLfc)
			{
				// The flow sign shows when the player is outside a trigger that asks for an exit
				// sign, or when the flow has not initialised.
				if ((!this.curLfc.trigger.isInTrigger && this.curLfc.isShowSignForExit) || !this.curLfc.isInit)
				{
					this.ShowFlowSign();
				}
				else
				{
					this.HideSign();
				}
			}
		}
	}

	private bool HasEnemies()
	{
		List<Enemy> existingEnemies = EnemyCtrl.instance.GetExistingEnemies();
		foreach (Enemy current in existingEnemies)
		{
			Vector3 vector = this.mainCam.WorldToViewportPoint(current.transform.position);
			// An enemy counts as on screen when its viewport x and y both lie strictly between 0
			// and 1.
			if (vector.x > 0f && vector.x < 1f && vector.y > 0f && vector.y < 1f)
			{
				return true;
			}
		}
		return false;
	}

	public void SetActive(bool isActive)
	{
		SafeGameObject.SetActiveSafe(base.gameObject, isActive);
	}

	public void ShowSign(Transform target)
	{
		if (this.HasEnemies())
		{
			return;
		}
		this.signFlow.Show(target);
	}

	public void HideSign()
	{
		this.signFlow.Hide();
	}

	public void LoginFlowSign(LevelFlowContinue lfc)
	{
		this.curLfc = lfc;
	}

	public void LogoutFlowSign(LevelFlowContinue lfc)
	{
		// Only the flow that is currently registered can clear itself, so an older flow logging
		// out does not hide a newer flow's sign.
		if (this.curLfc == lfc)
		{
			this.curLfc = null;
			this.HideSign();
		}
	}

	private void ShowFlowSign()
	{
		this.ShowSign(this.curLfc.triggerObj);
	}

	public void LoginBarrack(Transform b)
	{
		this.barracks.Add(b);
	}

	public void LogoutBarrack(Transform b)
	{
		this.barracks.Remove(b);
	}

	private void ShowBarrackSign(Transform b)
	{
		this.ShowSign(b.transform);
	}

	private void HideBarrackSign(Transform b)
	{
		if (this.isShow)
		{
			this.HideSign();
		}
	}

	public void ShowEnemySign(Transform target)
	{
		// A target is listed even when no sign accepts it, so the list can hold more than
		// maxEnemySign entries.
		if (this.enemiesTarget.Contains(target))
		{
			return;
		}
		this.enemiesTarget.Add(target);
		foreach (UISign current in this.enemySigns)
		{
			if (current.ShowByEnemy(target))
			{
				break;
			}
		}
	}

	public void HideEnemySign(Transform target)
	{
		if (this.enemiesTarget.Contains(target))
		{
			this.enemiesTarget.Remove(target);
		}
		else
		{
			return;
		}
		// With maxEnemySign 4 and targets A to E, where signs are on A to D, hiding B leaves A, C,
		// D, E, and the freed sign takes E.
		foreach (UISign current in this.enemySigns)
		{
			if (current.HideByEnemy(target))
			{
				// When a sign frees up while at least maxEnemySign targets remain, it takes the
				// target at index maxEnemySign - 1.
				if (this.enemiesTarget.Count >= this.maxEnemySign)
				{
					current.ShowByEnemy(this.enemiesTarget[this.maxEnemySign - 1]);
				}
				break;
			}
		}
	}
}
