/*
 * Wraps PathologicalGames PoolManager in a lazily created singleton with two spawn pools: a scene
 * pool registered as "Reasource" and a pool named "Common". Both pools are flagged to survive
 * scene loads. Spawn looks a name up in the scene pool, then the common pool, and otherwise still
 * hands it to the scene pool; Despawn returns an instance to whichever pool owns it. Four
 * dictionaries cache materials, prefabs, textures and atlases loaded from Resources by name. The
 * destroy methods null the pool fields: CreatePool and the CreatePrefabPoolFor methods restore
 * them, but Spawn and the Contains methods read them directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PrefabManager 
{
    

    public static PrefabManager Instance()
    {
        // The first call builds the instance and runs Init, which creates both pools, so later
        // callers find them ready.
        if (_instance == null)
        {
            _instance = new PrefabManager();
            _instance.Init();
        }
        return _instance;
    }

    private const string NameCommonPool = "Common";
    private static PrefabManager _instance = null;
    /// <summary>
    /// 场景缓存池
    /// </summary>
    private PathologicalGames.SpawnPool m_pool;
    /// <summary>
    /// 全局公共缓存池
    /// </summary>
    private PathologicalGames.SpawnPool commonPool;
    /// <summary>
    /// 额外公共缓存池的引用
    /// </summary>
    public List<PathologicalGames.SpawnPool> internalCommonPools = new List<PathologicalGames.SpawnPool>();

    //------------------------------------------------
    // 角色通用动画
    //------------------------------------------------
    public GameObject playerAniObj;
    public GameObject gernalAniObj;
    public GameObject gernalOldAniObj;
    public GameObject monsterAniObj;
    //------------------------------------------------
    //缓存池
    //------------------------------------------------
    private Dictionary<string, Material> m_materialPool = new Dictionary<string, Material>();
    private Dictionary<string, GameObject> m_prefabPool = new Dictionary<string, GameObject>();
    private Dictionary<string, Texture> m_texturePool = new Dictionary<string, Texture>();
    private Dictionary<string, UIAtlas> m_atlasPool = new Dictionary<string, UIAtlas>();
    /// <summary>
    /// 创建缓存池
    /// </summary>
    public void CreatePool()
    {
        //场景缓存池
        bool hasScene = PathologicalGames.PoolManager.Pools.ContainsKey("Reasource");
        // If "Reasource" is not registered it is created; if it is registered but m_pool was
        // cleared, the existing pool is re-attached.
        if (!hasScene)
        {
            m_pool = PathologicalGames.PoolManager.Pools.Create("Reasource");
            m_pool.dontDestroyOnLoad = true;
        }
        else if (m_pool == null)
        {
            m_pool = PathologicalGames.PoolManager.Pools["Reasource"];
        }
        //全局公共缓存池
        bool hasCommon = PathologicalGames.PoolManager.Pools.ContainsKey(NameCommonPool);
        // The common pool field is assigned only when this call creates the pool.
        if (!hasCommon)
        {
            commonPool = PathologicalGames.PoolManager.Pools.Create(NameCommonPool);
            commonPool.dontDestroyOnLoad = true;
        }
    }
    /// <summary>
    /// 销毁对象池
    /// </summary>
    public void DestroyAllPool()
    {
        // The scene pool goes first, then the common pool and each extra pool in
        // internalCommonPools, and that list is emptied.
        DestroyScenePool();

        //销毁所有引用到通用资源
        Object.Destroy(commonPool.gameObject);

        foreach (var kvp in internalCommonPools)
            Object.Destroy(kvp.gameObject);
        internalCommonPools.Clear();

        commonPool = null;
    }
    /// <summary>
    /// 销毁场景对象池
    /// </summary>
    public void DestroyScenePool()
    {
        Object.Destroy(m_pool.gameObject);
        m_pool = null;
    }

    public void Init()
    {
        CreatePool();
    }
    /// <summary>
    /// 为场景创建某一类对象,场景切换之后会丢失
    /// </summary>
    /// <param name="prefabPool"></param>
    /// <returns></returns>
    public bool CreatePrefabPoolForScene(PathologicalGames.PrefabPool prefabPool)
    {
        // CreatePool runs first so m_pool exists even after DestroyScenePool.
        CreatePool();

        // Prefab pools are keyed by prefab name, so a second PrefabPool for the same prefab is
        // refused with false.
        bool hasPool = m_pool.prefabPools.ContainsKey(prefabPool.prefab.name);
        if (hasPool)
        {
            return false;
        }

        // The same PrefabPool object already recorded in the options list is also refused, so a
        // pool is created and recorded at most once.
        bool hasPoolOption = m_pool._perPrefabPoolOptions.Contains(prefabPool);
        if (hasPoolOption)
        {
            return false;
        }

        m_pool.CreatePrefabPool(prefabPool);
        m_pool._perPrefabPoolOptions.Add(prefabPool);

        return true;
    }

    /// <summary>
    /// 为公共对象池创建, 怪物动画播放 , 类似 公共UI的buff那些东西(使用率相当高)
    /// </summary>
    /// <param name="prefabPool"></param>
    /// <returns></returns>
    public bool CreatePrefabPoolForCommon(PathologicalGames.PrefabPool prefabPool)
    {
        CreatePool();

        bool hasPool = commonPool.prefabPools.ContainsKey(prefabPool.prefab.name);
        if (hasPool)
        {
            return false;
        }

        bool hasPoolOption = commonPool._perPrefabPoolOptions.Contains(prefabPool);
        if (hasPoolOption)
        {
            return false;
        }

        commonPool.CreatePrefabPool(prefabPool);
        commonPool._perPrefabPoolOptions.Add(prefabPool);

        return true;
    }

    public bool ContainsByScene(string name)
    {
        return m_pool.prefabPools.ContainsKey(name);
    }

    public bool ContainsByCommon(string name)
    {
        return commonPool.prefabPools.ContainsKey(name);
    }

    public Transform Spawn(Transform prefab)
    {
        // The Transform overloads pass on only prefab.name, so lookup is by name. Overloads
        // without a position spawn at the origin with no rotation.
        return Spawn(prefab.name, Vector3.zero, Quaternion.identity);
    }

    public Transform Spawn(string prefabName)
    {
        return Spawn(prefabName, Vector3.zero, Quaternion.identity);
    }
    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        return Spawn(prefab.name, pos, rot);
    }
    /// <summary>
    /// 根据prefab的名字称去池中拿取
    /// </summary>
    /// <param name="prefabName"></param>
    /// <param name="pos"></param>
    /// <param name="rot"></param>
    /// <returns></returns>
    public Transform Spawn(string prefabName, Vector3 pos, Quaternion rot)
    {
        // The scene pool wins when both pools hold a prefab pool with this name.
        if (m_pool.prefabPools.ContainsKey(prefabName))
        {
            return m_pool.Spawn(prefabName, pos, rot);
        }

        //找不到就从  额外对象池中找
        if (commonPool.prefabPools.ContainsKey(prefabName))
        {
            return commonPool.Spawn(prefabName, pos, rot);
        }

        // A name registered in neither pool is still passed to the scene pool.
        return m_pool.Spawn(prefabName, pos, rot);
    }

    /// <summary>
    /// 回收缓存池
    /// </summary>
    /// <param name="instance"></param>
    /// <returns></returns>
    public bool Despawn(Transform instance)
    {
        // The truth checks let Despawn run after a pool was destroyed. An instance owned by
        // neither pool is left as it is, and the call returns false.
        if (m_pool && m_pool.IsSpawned(instance))
        {
            m_pool.Despawn(instance);
            return true;
        }

        if (commonPool && commonPool.IsSpawned(instance))
        {
            commonPool.Despawn(instance);
            return true;
        }


        return false;
    }


    /// <summary>
    /// 释放所有孤立资源
    /// </summary>
    public void DespawnAll()
    {
        //Spawn的实例
        if (m_pool)
        {
            // All spawned instances in both pools are returned before the asset caches are
            // emptied.
            m_pool.DespawnAll();
        }

        if (commonPool)
        {
            commonPool.DespawnAll();
        }

        for (int i = 0; i < m_materialPool.Count; ++i)
        {
            var Material = m_materialPool.ElementAt(i).Value;
            Material = null;
        }

        for (int i = 0; i < m_prefabPool.Count; ++i)
        {
            var prefab = m_prefabPool.ElementAt(i).Value;
            prefab = null;
        }

        for (int i = 0; i < m_texturePool.Count; ++i)
        {
            var texture = m_texturePool.ElementAt(i).Value;
            texture = null;
        }
        for (int i = 0; i < m_atlasPool.Count; ++i)
        {
            var atlas = m_atlasPool.ElementAt(i).Value;
            atlas = null;
        }

        // Once cleared, the next Get call for any name loads from Resources again.
        m_materialPool.Clear();
        m_prefabPool.Clear();
        m_texturePool.Clear();
        m_atlasPool.Clear();        
    }

    public Material GetMaterial(string path, string name)
    {
        // The cache key is the name alone, not the path. GetMaterial("A", "m") followed by
        // GetMaterial("B", "m") returns the material loaded from A.
        bool has = m_materialPool.ContainsKey(name);
        if (!has)
        {
            Material mt = Resources.Load(path + "/" + name) as Material;
            if (!mt)
            {
                // A failed load is not cached, so each later call with that name tries Resources
                // again.
                Debuger.Log("resource not have name =" + path + name);
                return null;
            }

            m_materialPool.Add(name, mt);
            return mt;
        }
        else
        {
            return m_materialPool[name];
        }           
    }

    public GameObject GetPrefab(string path, string name)
    {
        // The cache is keyed by name only, as in GetMaterial; a prefab loaded under one path is
        // returned for any path with that name.
        bool has = m_prefabPool.ContainsKey(name);
        if (!has)
        {
            GameObject go = Resources.Load(path + "/" + name) as GameObject;
            if (!go)
            {
                Debuger.Log("resource not have name =" + path + name);
                return null;
            }
            m_prefabPool.Add(name, go);
            return go;
        }
        else
        {
            return m_prefabPool[name];
        }
    }

    public Texture GetTexture(string path, string name)
    {
        // The texture cache follows the same name-only key and retry-on-failure rules as the other
        // caches.
        bool has = m_texturePool.ContainsKey(name);
        if (!has)
        {
            Texture texture = Resources.Load(path + "/" + name) as Texture;
            if (!texture)
            {
                Debuger.Log("resource not have name =" + path + name);
                return null;
            }
            m_texturePool.Add(name, texture);
            return texture;
        }
        else
        {
            return m_texturePool[name];
        }
    }

    public UIAtlas GetAtlas(string path, string name)
    {
        bool has = m_atlasPool.ContainsKey(name);
        if (!has)
        {
            // This load passes typeof(UIAtlas), so only an asset of that type at the path is
            // returned.
            UIAtlas atlas = Resources.Load(path + "/" + name, typeof(UIAtlas)) as UIAtlas;
            if (!atlas)
            {
                Debuger.Log("resource not have name =" + path + name);
                return null;
            }

            m_atlasPool.Add(name, atlas);
            return atlas;
        }
        else
        {
            return m_atlasPool[name];
        }
    }
}
