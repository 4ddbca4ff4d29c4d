using UnityEngine;

/// <summary>
/// Placeholder: clicking does nothing.
/// </summary>
public class LevelGiftRestore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {

    }
}
