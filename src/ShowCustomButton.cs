using UnityEngine;

public class ShowCustomButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Forces the button on at start regardless of its scene state.
		SafeGameObject.SetActiveSafe(gameObject, true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
