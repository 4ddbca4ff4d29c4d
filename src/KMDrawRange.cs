using UnityEngine;

/// <summary>
/// Base of the editor's range markers (monster born points, map areas).
/// </summary>
public class KMDrawRange : MonoBehaviour
{
	public float radius = 1f;
}
