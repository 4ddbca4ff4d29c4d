// Stand-in for Thinksquirrel's CameraShake: Shake jolts the main camera's local position and rotation for a few frames, decaying, then puts it back.
using UnityEngine;

namespace ThinksquirrelSoftware.Utilities
{
	public class CameraShake : MonoBehaviour
	{
		static CameraShake runner;

		Transform cam;
		int shakesLeft;
		Vector3 amount, rotAmount;
		float stepTime, decay, strength, timer;
		bool scaled;
		Vector3 posOffset;
		Quaternion rotOffset = Quaternion.identity;

		// Each of the shakes lasts distance/speed seconds (at least a frame) with a random offset up to
		// shakeAmount (and rotationAmount in degrees) times a strength that starts at 1 and is multiplied
		// by decay after each shake. The GUI has nothing to shake here, so guiShakeModifier is unused.
		public static void Shake(int numberOfShakes, Vector3 shakeAmount, Vector3 rotationAmount, float distance, float speed, float decay, float guiShakeModifier, bool multiplyByTimeScale)
		{
			Camera main = Camera.main;
			if (main == null || numberOfShakes <= 0) return;
			if (runner == null)
			{
				var go = new GameObject("CameraShake");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<CameraShake>();
			}
			runner.Restore();
			runner.cam = main.transform;
			runner.shakesLeft = numberOfShakes;
			runner.amount = shakeAmount;
			runner.rotAmount = rotationAmount;
			runner.stepTime = speed > 0f ? distance / speed : 0f;
			runner.decay = decay;
			runner.strength = 1f;
			runner.timer = 0f;
			runner.scaled = multiplyByTimeScale;
		}

		void LateUpdate()
		{
			Restore();
			if (shakesLeft <= 0 || cam == null) return;
			var r = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
			posOffset = Vector3.Scale(amount, r) * strength;
			rotOffset = Quaternion.Euler(Vector3.Scale(rotAmount, r) * strength);
			cam.localPosition += posOffset;
			cam.localRotation = cam.localRotation * rotOffset;
			float dt = Time.deltaTime;
			if (!scaled && Time.timeScale > 0f) dt /= Time.timeScale;
			timer += dt;
			if (timer >= stepTime)
			{
				timer = 0f;
				strength *= decay;
				shakesLeft--;
			}
		}

		// Takes back the offset applied last frame; what else moved the camera meanwhile stays.
		void Restore()
		{
			if (cam != null)
			{
				cam.localPosition -= posOffset;
				cam.localRotation = cam.localRotation * Quaternion.Inverse(rotOffset);
			}
			posOffset = Vector3.zero;
			rotOffset = Quaternion.identity;
		}
	}
}
