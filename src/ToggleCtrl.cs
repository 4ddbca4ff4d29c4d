/*
 * Switches between two objects: goEnable follows the flag, goDisable takes the opposite, and when
 * isSetCollider is set this object's collider follows the flag too.
 */
using UnityEngine;

public class ToggleCtrl : MonoBehaviour {

    [SerializeField]
    GameObject goEnable;
    [SerializeField]
    GameObject goDisable;
    [SerializeField]
    bool isSetCollider;
	// Use this for initialization
	void Start () {
	}
	
    void Update() {

    }
    public void SetObject(bool isEnableObject) {
        if (goEnable)
            goEnable.SetActive(isEnableObject);

        if (goDisable)
            goDisable.SetActive(!isEnableObject);

        if (isSetCollider && collider)
            collider.enabled = isEnableObject;

    }
}
