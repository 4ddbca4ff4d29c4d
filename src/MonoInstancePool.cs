using UnityEngine;
using System;
using System.Collections.Generic;

// 单例组件池：每种 MonoBehaviour 只保留一个活着的实例
public class MonoInstancePool
{
	private static Dictionary<Type, MonoBehaviour> m_instances = new Dictionary<Type, MonoBehaviour>();
	private static List<GameObject> m_created = new List<GameObject>();

	/// <summary>
	/// 先找场景里已有的，没有就新建一个物体挂上它；新建的物体切场景不销毁
	/// </summary>
	public static T getInstance<T>(bool bDontDestroy = true, string name = null) where T : MonoBehaviour
	{
		MonoBehaviour inst;
		// A destroyed instance equals null under Unity's overloaded ==, so it falls through and is
		// looked up again.
		if (m_instances.TryGetValue(typeof(T), out inst) && inst != null)
			return (T)inst;

		T t = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
		if (t == null)
		{
			GameObject go = new GameObject(name ?? typeof(T).Name);
			// 先隐藏再挂组件，Awake 里再取实例时已能从池里拿到
			go.SetActive(false);
			t = go.AddComponent<T>();
			m_instances[typeof(T)] = t;
			m_created.Add(go);
			if (bDontDestroy)
				UnityEngine.Object.DontDestroyOnLoad(go);
			go.SetActive(true);
		}
		// Instances found in the scene are cached but not added to m_created, so ResetAllInstance
		// does not destroy them.
		m_instances[typeof(T)] = t;
		return t;
	}

	/// <summary>
	/// 丢掉所有实例(切换账号时)，池自己建的物体销毁，下次 getInstance 重新创建；
	/// 本机登录的账号(邮箱、密码)交给新的 UserData，取回云存档后 HttpMsgHandler.onGetUserInfo 还要存它
	/// </summary>
	public static void ResetAllInstance()
	{
		MonoBehaviour user;
		// Destroy is deferred to frame end, so the old UserData still compares non-null below and
		// its account can be copied.
		m_instances.TryGetValue(typeof(UserData), out user);
		foreach (GameObject go in m_created)
		{
			if (go != null)
			{
				go.SetActive(false);
				UnityEngine.Object.Destroy(go);
			}
		}
		m_created.Clear();
		m_instances.Clear();
		if (user != null)
		{
			UserData.instance.email = ((UserData)user).email;
			UserData.instance.passWord = ((UserData)user).passWord;
		}
	}
}
