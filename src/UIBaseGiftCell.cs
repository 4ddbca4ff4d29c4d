using UnityEngine;

/// <summary>
/// Base cell for gift entries; subclasses override UpdateUI.
/// </summary>
public class UIBaseGiftCell : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public virtual void UpdateUI(A_Gift gift)
    {
    }
}
