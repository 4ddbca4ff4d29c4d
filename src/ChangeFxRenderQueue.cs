using UnityEngine;

//把特效的渲染队列设到界面之上
public class ChangeFxRenderQueue : MonoBehaviour
{
	public int Val = 3000;
	public bool bOnEnableUpdate = false;

	void OnEnable()
	{
		if (bOnEnableUpdate)
		{
			setRenderQueue(Val);
		}
	}

	public void setRenderQueue(int val)
	{
		Val = val;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
		{
			// Renderer.material gives each renderer its own material instance, so the shared
			// material's queue is left as it was.
			r.material.renderQueue = val;
		}
	}
}
