using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buildings standing in the level, by side.
/// </summary>
public class BuildCtrl
{
	private static BuildCtrl mInstance;
	public static BuildCtrl instance
	{
		get
		{
			if (mInstance == null)
				mInstance = new BuildCtrl();
			return mInstance;
		}
	}

	private List<EnemyDoor> enemyBuild = new List<EnemyDoor>();
	private List<EnemyDoor> playerBuild = new List<EnemyDoor>();

	public void Login(EnemyDoor door)
	{
		// Monsters count as enemy side even when bEnemy is false. Only enemy buildings get a
		// barrack sign.
		List<EnemyDoor> list = door.bEnemy || door.IsMonster() ? enemyBuild : playerBuild;
		if (!list.Contains(door))
			list.Add(door);
		if (list == enemyBuild && UISignCtrl.instance)
			UISignCtrl.instance.LoginBarrack(door.transform);
	}

	public void Logout(EnemyDoor door)
	{
		enemyBuild.Remove(door);
		// Removed from both lists, so the side need not be known.
		playerBuild.Remove(door);
		if (UISignCtrl.instance)
			UISignCtrl.instance.LogoutBarrack(door.transform);
	}

	public List<EnemyDoor> GetEnemyBuild()
	{
		// Drops destroyed buildings first, then hands out the list itself.
		enemyBuild.RemoveAll(d => d == null);
		return enemyBuild;
	}

	public List<EnemyDoor> GetPlayerBuild()
	{
		playerBuild.RemoveAll(d => d == null);
		return playerBuild;
	}
}
