using UnityEngine;
using ThinksquirrelSoftware.Utilities;

//开启时镜头震动一次
public class Ef_Shake : MonoBehaviour
{
	public Vector3 shakeAmount = new Vector3(0.08f, 0.08f, 0.1f);
	public Vector3 rotationAmount = new Vector3(0.1f, 0.1f, 0.3f);

	void OnEnable()
	{
		// This runs on every enable, so each reuse from the pool shakes the camera again.
		CameraShake.Shake(2, shakeAmount, rotationAmount, 0.02f, 50f, 0.2f, 1f, true);
	}
}
