/*
 * Builds the current level from prefabs chosen by GetPrefab, registering a scene pool for each one
 * and spawning a single instance from it. Init loads the map resources and the optional camera.
 * LoadConfig is called separately and swaps in a freshly spawned LevelConfig, hiding the previous
 * one. The spawned map root is kept in mapTrans for other code to use.
 */
using PathologicalGames;
using UnityEngine;

public static class LoadLevelConfig
{
	private static LevelConfig curConfig;

	public static Transform mapTrans;

	private static GameObject prbLevelConfig
	{
		get
		{
			return GetPrefab.curLevelConfig;
		}
	}

	private static GameObject prbLevelRes
	{
		get
		{
			return GetPrefab.curLevelRes;
		}
	}

	private static GameObject prbLevelCamera
	{
		get
		{
			return GetPrefab.curLevelCam;
		}
	}

	public static void Init()
	{
		LoadLevelRes();
		LoadLevelCamera();
	}

	private static void LoadLevelRes()
	{
		// The name check means this runs only while no pool with that name exists for the scene;
		// on later calls mapTrans keeps the earlier spawn.
		if (!PrefabManager.Instance().ContainsByScene(prbLevelRes.name))
		{
			PrefabPool pool = new PrefabPool(prbLevelRes.transform);
			pool.preloadAmount = 1;
			pool.preloadTime = true;
			pool.preloadFrames = 2;
			pool.preloadDelay = 0f;
			pool.cullDespawned = false;
			PrefabManager.Instance().CreatePrefabPoolForScene(pool);
			mapTrans = PrefabManager.Instance().Spawn(prbLevelRes.transform);
			mapTrans.eulerAngles = prbLevelRes.transform.eulerAngles;
			// Combine runs after the rotation is copied, because statically batched geometry no
			// longer follows later transform changes.
			StaticBatchingUtility.Combine(mapTrans.gameObject);
		}
	}

	public static LevelConfig LoadConfig()
	{
		if (curConfig != null)
		{
			// The previous config is hidden rather than despawned, so only the newest spawn is
			// active and returned.
			SafeGameObject.SetActiveSafe(curConfig.gameObject, false);
		}
		PrefabPool pool = new PrefabPool(prbLevelConfig.transform);
		pool.preloadAmount = 1;
		pool.preloadTime = true;
		pool.preloadFrames = 2;
		pool.preloadDelay = 0f;
		pool.cullDespawned = false;
		PrefabManager.Instance().CreatePrefabPoolForScene(pool);
		curConfig = PrefabManager.Instance().Spawn(prbLevelConfig.transform).GetComponent<LevelConfig>();
		return curConfig;
	}

	private static void LoadLevelCamera()
	{
		GameObject gameObject = prbLevelCamera;
		if (gameObject)
		{
			if (!PrefabManager.Instance().ContainsByScene(gameObject.name))
			{
				PrefabPool pool = new PrefabPool(gameObject.transform);
				pool.preloadAmount = 1;
				pool.preloadTime = true;
				pool.preloadFrames = 2;
				pool.preloadDelay = 0f;
				pool.cullDespawned = false;
				PrefabManager.Instance().CreatePrefabPoolForScene(pool);
				PrefabManager.Instance().Spawn(gameObject.transform);
			}
		}
	}
}
