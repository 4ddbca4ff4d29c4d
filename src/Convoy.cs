/*
 * Configures an Enemy as a convoy unit: Init registers a non-enemy convoy as Game.myConvoy and
 * records its waypoints, trigger contacts become hits, walking and hit animations are mirrored
 * onto an optional horse, and death spawns a prefab and hides the unit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商队依赖“我方”怪物的AI 走路 巡逻等
/// </summary>
public class Convoy : Enemy
{
	public List<LevelWayPoint> wayPointList { get; set; }

	public GameObject m_horse;

	public GameObject m_prfbDead;

	#region from MonoBehavior
	protected override void Awake()
	{
		base.Awake();
		m_unitType = enCharacterType.CHAR_TYPE_CONVOY;
	}

	protected override void Start()
	{
		base.Start();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (IsDead() || invincible)
			return;
		ProcessHit(other.transform);
	}
	#endregion

	public override void Init(object[] parm = null)
	{
		if (bEnemy == false)
			Game.myConvoy = this;

		// parm must hold at least three slots, and a slot 2 value that is not a
		// List<LevelWayPoint> leaves wayPointList null.
		wayPointList = parm[2] as List<LevelWayPoint>;
		//设置出生点位置
		parm[1] = transform.position;
		base.Init(parm);
		invincible = false;
	}

	public override string GetAnimName(string aniName)
	{
		if (aniName == "run" || aniName == "walk")
			return "move";

		return base.GetAnimName(aniName);
	}

	public override float PlayAnimationByName(string aniName, bool isCrossFade = false)
	{
		if (m_horse != null)
		{
			if (aniName == "behitdown")
			{
				m_horse.animation.CrossFade("horse_cry");
				// Returning 1 here skips the base call, so on behitdown only the horse animates.
				return 1;
			}
			else
				if (aniName == "move" || aniName == "run" || aniName == "walk")
					m_horse.animation.CrossFade("horse_walk");
		}
		return base.PlayAnimationByName(aniName, isCrossFade);
	}

	public override void PlayDeadEffect()
	{
		GameObject clone = (GameObject)Instantiate(m_prfbDead, m_transform.position, Quaternion.identity);
		Hide();
	}

	public override void HideMod()
	{ }

	public override void ShowMod()
	{ }
}
