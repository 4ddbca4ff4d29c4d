/*
 * Re-activates the first child, cached in Awake, whenever this object is enabled.
 */
using UnityEngine;

public class ChildActive : MonoBehaviour {

	Transform  firstchild;
	// Use this for initialization
	void Awake () {
        firstchild = transform.GetChild(0);
	}
    void OnEnable()
    {
        firstchild.gameObject.active = true;
    }
}
