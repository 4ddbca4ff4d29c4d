/*
 * Lazily created singleton that tracks registered SplitBlood objects and owns the "MonsterEffects"
 * spawn pool used for monster death effects. LoadMonsterDead preloads death prefabs into that
 * pool, and EnemyDeadEffect spawns one, turns it and hands it a texture. RemoveDestroyAnim and
 * RemoveAll return instances to their pools. The pool is found or created on first access to
 * effectPool, so any of these methods can run first.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class SplitBloodManager {

	private static SplitBloodManager mSplitBloodMng;
	public static SplitBloodManager instance
	{
		get
		{
			if(mSplitBloodMng == null)
			{
				mSplitBloodMng = new SplitBloodManager();
			}
			return mSplitBloodMng;
		}
	}
    /// <summary>
    /// Used as a set; every stored value is true.
    /// </summary>
    Dictionary<SplitBlood, bool> m_dict = new Dictionary<SplitBlood, bool>();

    SpawnPool mEffectPool;
    SpawnPool effectPool
	{
		get
		{
			if(mEffectPool == null)
			{
				// Reuses an existing pool by name. Otherwise it creates one, keeps it across scene
				// loads and registers it in PrefabManager's common pools.
				if( PoolManager.Pools.ContainsKey( "MonsterEffects" ) )
				{
					mEffectPool = PoolManager.Pools[ "MonsterEffects" ];
				}
				else
				{
					mEffectPool = PoolManager.Pools.Create("MonsterEffects");
					mEffectPool.dontDestroyOnLoad = true;

					PrefabManager.Instance().internalCommonPools.Add(mEffectPool);
				}
			}
			return mEffectPool;
		}
	}
	
	public void LoadMonsterDead()
	{
		// Preloads mon_destroy1 to mon_destroy4; a prefab already pooled is skipped.
		for(int i = 1; i <= 4; ++i)
		{
			if(!LoadOneMonsterDead("mon_destroy"+i)) {
                continue;
            }
		}

        LoadOneMonsterDead("mon_toudanbing_death_1");
        LoadOneMonsterDead("mon_toudanbing_death_2");
        LoadOneMonsterDead("mon_toudanbing_death_3");
        LoadOneMonsterDead("mon_zhadanbing_death_1");
	}

	bool LoadOneMonsterDead(string resName)
	{
		Transform prefab = GetPrefab.GetMonster(resName);
		// Prefab pools are keyed by prefab name, so repeated loading creates no second pool and
		// returns false.
		if(effectPool.prefabPools.ContainsKey(prefab.name))
		{
			return false;
		}
		else
		{
			PrefabPool prefabPool = new PrefabPool(prefab);
			// Preloads one instance over 2 frames. Despawned instances above 1 are culled after
			// the delay of 20, at most 5 per pass.
			prefabPool.preloadAmount = 1;
			prefabPool.preloadTime = true;
			prefabPool.preloadFrames = 2;
			prefabPool.preloadDelay = 0f;
			prefabPool.cullDespawned = true;
			prefabPool.cullAbove = 1;
			prefabPool.cullDelay = 20;
			prefabPool.cullMaxPerPass = 5;
			
			effectPool.CreatePrefabPool(prefabPool);
			effectPool._perPrefabPoolOptions.Add(prefabPool);

			return true;
		}
	}
	
	public bool Add(SplitBlood sb)
	{
		// Refuses a SplitBlood already registered, so Add never throws on duplicates.
		if(m_dict.ContainsKey(sb) || sb==null) {
            return false;
        }

        m_dict.Add(sb, true);
		return true;
	}

	public bool Remove(SplitBlood sb)
	{
		if(!m_dict.ContainsKey(sb) || sb==null) {
            return false;
        }

        m_dict.Remove(sb);
		return true;
	}

    public void RemoveAll()
    {
        // Keys are copied into a list and despawned from it; the dictionary is cleared only
        // afterwards.
        List<SplitBlood> list = new List<SplitBlood>();
        foreach ( var item in m_dict )
        {
            list.Add( item.Key );
        }
        for ( int i = 0; i < list.Count; i++ )
        {
            PrefabManager.Instance().Despawn( list[i].myTransform );
        }
        list.Clear();
        list = null;
        m_dict.Clear();
        // Also returns every spawned death effect to the effect pool.
        effectPool.DespawnAll();
    }

	Transform GetDestroyAnimFromPool(int _type, Vector3 _pos, Character cha)
	{
		// The prefab name is the character's deadResName plus the type. For example, "mon_destroy"
		// with type 2 gives "mon_destroy2", one of the names LoadMonsterDead preloads.
		Transform effectT = effectPool.Spawn(cha.deadResName+_type, _pos, Quaternion.identity);
		SafeGameObject.SetActiveSafe(effectT.gameObject, true);

        AudioSource _as = effectT.GetComponent<AudioSource>();
        // Bosses play their death sound through the effect's own AudioSource.
        if ( cha.IsBoss() )
            BossSounds.Instance.PlayerDieSound(cha, _as);
		return effectT;
	}
    public void RemoveDestroyAnim(int _type, Transform anim)
    {
        if (anim != null && effectPool.IsSpawned(anim))
            effectPool.Despawn(anim);
    }
	
	public void EnemyDeadEffect(Character cha, int _destroy, Vector3 _pos, Texture _tex, Vector3 _scale, Vector3 _forcedir)
	{
		// When battleDeadBody is off, no effect is spawned.
		if (GlobalData.battleDeadBody)
		{
            // A random yaw from 0 to 359, because the maximum is excluded.
            int _rot = UnityEngine.Random.Range(0, 360);
			Vector3 _effect_pos = _pos;
			// Types below 3 are pushed 0.15 units along the force direction. For example, position
			// (2,0,5) with direction (1,0,0) becomes (2.15,0,5).
			if (_destroy < 3) {
				_effect_pos = _pos + _forcedir * 0.15f;
			}
			Transform t = GetDestroyAnimFromPool(_destroy, _effect_pos, cha);
            t.rotation = Quaternion.Euler(0, _rot, 0);
			// Mon_Destroy receives the texture, scale and type to show on the spawned effect.
			t.GetComponent<Mon_Destroy>().TextureChange(_tex, _scale, _destroy);
		}
	}
}
