using UnityEngine;

/// <summary>
/// One point of the level's road; Init is called when a walker reaches it.
/// </summary>
public class LevelWayPoint : MonoBehaviour
{
	public bool isReached;

	public void Init()
	{
		isReached = true;
	}
}
