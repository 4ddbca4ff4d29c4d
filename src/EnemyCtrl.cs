using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the level's monsters from StaticMonster and the monster prefabs, keeps the living ones,
/// counts kills and handles the bosses' transformations.
/// </summary>
public class EnemyCtrl : MonoBehaviour
{
	private static EnemyCtrl mInstance;
	/// <summary>
	/// An EnemyCtrl already in the scene is found first. Only if there is none is a new GameObject
	/// made, so this never returns null.
	/// </summary>
	public static EnemyCtrl instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(EnemyCtrl)) as EnemyCtrl;
				// 主城扫荡结算也读击杀数
				if (mInstance == null)
					mInstance = new GameObject("EnemyCtrl").AddComponent<EnemyCtrl>();
			}
			return mInstance;
		}
	}

	public DropItemManager dropItemMng = new DropItemManager();
	public int enemyKills;
	public int bossKills;
	private List<Enemy> enemies = new List<Enemy>();
	private Boss changedBoss;

	public int existingEnemyCount
	{
		get { return enemies.Count; }
	}

	void Awake()
	{
		// Awake overwrites any instance found earlier, so the most recently awakened controller
		// wins.
		mInstance = this;
		dropItemMng.InitDropData();
	}

	void OnDestroy()
	{
		// Clears the static only if it holds this object, so destroying a second copy keeps the
		// active one.
		if (mInstance == this)
			mInstance = null;
	}

	public Enemy CreateEnemy(int id, Vector3 pos)
	{
		Transform prefab = GetPrefab.GetMonster(StaticMonster.Instance().getStr(id, "resname"));
		// A missing prefab returns null before anything is registered. Callers must check for
		// null.
		if (prefab == null)
			return null;
		GameObject go = (GameObject)Instantiate(prefab.gameObject, pos, Quaternion.identity);
		Enemy enemy = go.GetComponent<Enemy>();
		enemy.Init(new object[] { id, pos });
		// full HP, SP cleared, skills ready
		enemy.m_data.Init();
		enemies.Add(enemy);
		// EventDead stays subscribed. The removal check in EventDead makes a repeat death event a
		// no-op.
		enemy.eventDead += EventDead;
		enemy.StartAI();
		return enemy;
	}

	void EventDead(Character c)
	{
		Enemy enemy = c as Enemy;
		// False means the enemy was already taken out of the list (an avatar or a hidden boss), so
		// no kill is counted for it.
		if (!enemies.Remove(enemy))
			return;
		if (enemy.IsBoss())
			bossKills++;
		else
			enemyKills++;
	}

	public List<Enemy> GetExistingEnemies()
	{
		return enemies;
	}

	public Enemy GetFarEnemy(Transform from)
	{
		Enemy far = null;
		// Starting at -1 means the first enemy is always taken, even at distance 0. An empty list
		// returns null.
		float max = -1;
		foreach (Enemy e in enemies)
		{
			float dis = Vector3.Distance(from.position, e.transform.position);
			if (dis > max)
			{
				max = dis;
				far = e;
			}
		}
		return far;
	}

	// 死亡变身：原地出现新的 BOSS，当前事件要等它也被打死
	public void BossDeadTransformation(Boss boss, int transID)
	{
		Enemy next = CreateEnemy(transID, boss.GetCurPos());
		LevelFlowCtrl flow = LevelFlowCtrl.instance;
		// The new boss is added to the current flow step only when both exist. If creation failed,
		// nothing is added.
		if (next && flow && flow.curFlowContinue)
			flow.curFlowContinue.AddEnemy(next);
	}

	// 血量变身：原 BOSS 隐藏，变身体死后变回
	public void BossChangeBegin(Boss boss, int transID)
	{
		Enemy next = CreateEnemy(transID, boss.GetCurPos());
		if (next == null)
			return;
		// Only one changed boss is held. A second call before BossChangeBack overwrites it.
		changedBoss = boss;
		// The hidden boss leaves the list so it is neither targeted nor counted. BossChangeBack
		// adds it back.
		enemies.Remove(boss);
		boss.gameObject.SetActiveSafe(false);
		Boss nextBoss = next as Boss;
		if (nextBoss)
		{
			nextBoss.isAvatar = true;
			nextBoss.bNeedChangeBack = true;
		}
	}

	public void BossChangeBack()
	{
		// With no change pending this is a no-op, so calling it twice is harmless.
		if (changedBoss == null)
			return;
		changedBoss.gameObject.SetActiveSafe(true);
		enemies.Add(changedBoss);
		changedBoss = null;
	}

	public void BossAvatarDead(Boss boss)
	{
		// Removing the avatar here means its death event finds nothing and adds no kill.
		enemies.Remove(boss);
	}
}
