using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One flow event of a level: once opened and entered, its monsters arrive; when all are dead the flow goes on.
/// </summary>
public class LevelFlowContinue : MonoBehaviour
{
	public List<Enemy> enemies = new List<Enemy>();
	public LevelFlowTrigger trigger;
	public Transform triggerObj;
	public bool isInit;
	public bool isShowSignForExit;
	private List<int> monsterIds = new List<int>();
	private List<Vector3> monsterPos = new List<Vector3>();
	private LevelFlowCtrl flowCtrl;
	private int deadCount;

	void Awake()
	{
		triggerObj = transform;
		trigger = gameObject.AddComponent<LevelFlowTrigger>();
		trigger.owner = this;
		// The trigger stays off until Open, so the player cannot start this event before its turn.
		trigger.collider.enabled = false;
	}

	public void AddMonster(int id, Vector3 offset)
	{
		monsterIds.Add(id);
		monsterPos.Add(offset);
	}

	public void Open(LevelFlowCtrl ctrl)
	{
		flowCtrl = ctrl;
		trigger.collider.enabled = true;
	}

	public void OnPlayerEnter()
	{
		if (isInit || flowCtrl == null)
			return;
		// Set before spawning, so entering the trigger again never spawns the wave a second time.
		// A null flowCtrl means Open has not run yet.
		isInit = true;
		flowCtrl.OnEnterFlowContinue(this);
		for (int i = 0; i < monsterIds.Count; i++)
		{
			Enemy enemy = EnemyCtrl.instance.CreateEnemy(monsterIds[i], transform.position + monsterPos[i]);
			if (enemy != null)
				AddEnemy(enemy);
		}
		// With no monster created there is no death event to end the flow, so it ends here.
		if (enemies.Count == 0)
			flowCtrl.OnFlowContinueFinished(this);
	}

	// 变身等中途加入的怪也要打完
	public void AddEnemy(Enemy enemy)
	{
		enemies.Add(enemy);
		enemy.eventDead += EventEnemyDead;
	}

	void EventEnemyDead(Character c)
	{
		deadCount++;
		// Compared with the current count, so enemies added later through AddEnemy raise the
		// target.
		if (deadCount >= enemies.Count)
		{
			trigger.collider.enabled = false;
			flowCtrl.OnFlowContinueFinished(this);
		}
	}
}
