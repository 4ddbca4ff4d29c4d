using UnityEngine;

/// <summary>
/// The move stick: its last direction, read by the aimed skills.
/// </summary>
public class UIJoyStick : MonoBehaviour
{
	public static float joyStickPosX;
	public static float joyStickPosY;

	void OnDrag(Vector2 delta)
	{
		Vector2 dir = new Vector2(joyStickPosX + delta.x, joyStickPosY + delta.y).normalized;
		joyStickPosX = dir.x;
		joyStickPosY = dir.y;
	}
}
