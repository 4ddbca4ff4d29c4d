using UnityEngine;

// 安全地显示/隐藏物体：空对象或已销毁的对象不处理，状态相同不重复设置
public static class SafeGameObject
{
	public static void SetActiveSafe(this GameObject go, bool bActive)
	{
		// activeSelf is the object's own flag and ignores its parents, so the call is skipped only
		// when that flag already matches.
		if (go == null || go.activeSelf == bActive)
			return;
		go.SetActive(bActive);
	}

	public static void SetActiveSafe(Component comp, bool bActive)
	{
		if (comp == null)
			return;
		SetActiveSafe(comp.gameObject, bActive);
	}

	public static void SafeSetActive(this GameObject go, bool bActive)
	{
		SetActiveSafe(go, bActive);
	}
}
