using UnityEngine;

/// <summary>
/// Frame rate and scene quality, applied when a scene starts and when the quality switch changes.
/// </summary>
public class LevelSetting : MonoBehaviour
{
	private static LevelSetting mInstance;
	public static LevelSetting instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(LevelSetting)) as LevelSetting;
				if (mInstance == null)
					mInstance = new GameObject("LevelSetting").AddComponent<LevelSetting>();
			}
			return mInstance;
		}
	}

	public bool isHighQuality = true;

	public void Init()
	{
		Application.targetFrameRate = 30;
		// Reapplies the stored quality flag each time a scene starts.
		changedSceneQuality(isHighQuality);
		// 角色通用动画：主角与武将共用男性骨骼，老武将与怪物用大体型骨骼
		AnimPrefab anim = AnimPrefab.instance;
		PrefabManager pm = PrefabManager.Instance();
		pm.playerAniObj = anim.m_aniManMBasic.gameObject;
		pm.gernalAniObj = anim.m_aniManMBasic.gameObject;
		pm.gernalOldAniObj = anim.m_aniBigMLBasic.gameObject;
		pm.monsterAniObj = anim.m_aniBigMLBasic.gameObject;
	}

	public void changedSceneQuality(bool isHigh)
	{
		isHighQuality = isHigh;
		// Without a main camera only the flag is stored, and it is applied on the next Init.
		CamParams camParams = Camera.main ? Camera.main.GetComponent<CamParams>() : null;
		if (camParams)
			camParams.enabled = isHigh;
	}
}
