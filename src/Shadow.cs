using UnityEngine;

//脚下影子: 跟随父物体的地面位置
public class Shadow : MonoBehaviour
{
	private Transform m_parent;

	public void Pickparent(Transform parent)
	{
		Pickparent(parent, 1f);
	}

	public void Pickparent(Transform parent, float scale)
	{
		m_parent = parent;
		transform.localScale = Vector3.one * scale;
		// Positions the shadow at once instead of waiting for the next LateUpdate.
		LateUpdate();
	}

	void LateUpdate()
	{
		if (m_parent == null)
		{
			return;
		}
		Vector3 pos = m_parent.position;
		// Height is pinned at 0.01 whatever the parent's y is, so the shadow stays on the ground
		// while the parent is in the air.
		pos.y = 0.01f;
		transform.position = pos;
	}
}
