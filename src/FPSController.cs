using UnityEngine;

public class FPSController : MonoBehaviour {
	public Animator CamAnimator;
	public Animator WeaponAnimator;
	public float moveSpeed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The "Running" and "Fire" names must match parameters in the two animator controllers.
		CamAnimator.SetBool("Running", Input.GetKey (KeyCode.W));
		WeaponAnimator.SetBool("Fire", Input.GetKey (KeyCode.Space));
		if (Input.GetKey (KeyCode.W))
		{
			// Scaling by deltaTime makes moveSpeed units per second. Motion follows the full
			// forward vector, including any tilt.
			transform.position += transform.forward * moveSpeed * Time.deltaTime;
		}
	}
}
