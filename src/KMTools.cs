using UnityEngine;
using System;

// 常用小工具：挂子物体、找父组件、概率、取整
public class KMTools
{
	/// <summary>
	/// 以 prefab 克隆一个子物体挂到 parent 下，位置旋转归零；setLayer 用父物体的层，keepScale 保留预制体的缩放
	/// </summary>
	public static T AddChild<T>(GameObject parent, T prefab, bool setLayer = true, bool keepScale = false) where T : Component
	{
		GameObject go = AddGameObj(parent, prefab.gameObject, setLayer);
		if (keepScale)
			go.transform.localScale = prefab.transform.localScale;
		return go.GetComponent<T>();
	}

	/// <summary>
	/// prefab 为空时建一个空物体
	/// </summary>
	public static GameObject AddGameObj(GameObject parent, GameObject prefab = null, bool setLayer = true)
	{
		GameObject go = prefab == null ? new GameObject() : (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			// The scale is reset to one here; AddChild puts the prefab's scale back only when
			// keepScale is set.
			t.localScale = Vector3.one;
			if (setLayer)
				go.layer = parent.layer;
		}
		return go;
	}

	public static void DestroyChildren(Transform parent)
	{
		// Destroy takes effect at the end of the frame, so the children stay counted until then.
		// Walking from the last index down keeps every index valid either way.
		for (int i = parent.childCount - 1; i >= 0; i--)
			UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
	}

	public static T[] EnumConvertArray<T>()
	{
		return (T[])Enum.GetValues(typeof(T));
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	/// <summary>
	/// 百分比概率：odds 为 0~100
	/// </summary>
	public static bool OddsByInt(int odds)
	{
		// Range with ints excludes 100, so odds 0 is never true and odds 100 is always true. For
		// example, odds 30 passes on 30 of the 100 values.
		return UnityEngine.Random.Range(0, 100) < odds;
	}

	public static float RoundToDecimal(float value, int decimals)
	{
		// Math.Round rounds halves to even by default, so 0.125 to 2 decimals gives 0.12.
		return (float)Math.Round(value, decimals);
	}
}
