/*
 * Forces this object's world rotation back to identity every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class KeepRotation : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	void Update () {
		if (transform.rotation != Quaternion.identity)
			transform.rotation = Quaternion.identity;
	}
}
