using UnityEngine;

/// <summary>
/// The battle camera: follows my player at a fixed offset, can look at another target, zoom and reset.
/// </summary>
public class CamMove : MonoBehaviour
{
	public static CamMove instance;
	public Vector3 offset = new Vector3(0, 6, -5);
	public float defaultFov = 40;
	private Transform target;
	private float speed = 5;
	private float fov;

	void Awake()
	{
		instance = this;
		fov = defaultFov;
		// The camera faces back along the offset. With (0,6,-5) it looks down and forward at the
		// followed point.
		transform.rotation = Quaternion.LookRotation(-offset);
	}

	void LateUpdate()
	{
		// With no target, the camera falls back to my player. A destroyed target also compares
		// equal to null, so the camera returns to the player.
		if (target == null && ObjectManager.myPlayer)
			target = ObjectManager.myPlayer.transform;
		if (target == null)
			return;
		// Clamp01 keeps the lerp factor at 1 or below, so a long frame snaps to the goal instead
		// of overshooting. Speed 5 at 0.1 s closes half the gap.
		transform.position = Vector3.Lerp(transform.position, target.position + offset, Mathf.Clamp01(speed * Time.deltaTime));
		if (camera)
			camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, fov, Mathf.Clamp01(speed * Time.deltaTime));
	}

	public void LookTarget(Transform t, int zoomSpeed = 0, float zoomTime = 0f)
	{
		target = t;
		if (zoomSpeed > 0)
			speed = zoomSpeed;
	}

	public void SetSpeed(short s)
	{
		speed = s;
	}

	public void ZoomIn(int zoomSpeed, int zoomFov, float delay = 0f)
	{
		speed = zoomSpeed;
		fov = zoomFov;
	}

	public void CancelTopView()
	{
		fov = defaultFov;
	}

	public void ResetCam()
	{
		target = ObjectManager.myPlayer ? ObjectManager.myPlayer.transform : null;
		speed = 5;
		fov = defaultFov;
	}
}
