/*
 * Empty MonoBehaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
