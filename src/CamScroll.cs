using UnityEngine;

/// <summary>
/// The dungeon map camera: moves over the map to a stage icon.
/// </summary>
public class CamScroll : MonoBehaviour
{
	public Camera myCamera;
	public UIDungeonMapCover uiMapCover;

	public void MoveTarget(Transform t)
	{
		Vector3 pos = transform.position;
		pos.x = t.position.x;
		transform.position = pos;
	}
}
