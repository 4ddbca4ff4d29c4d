using UnityEngine;

public class RedirectToMenu : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Destroys this object 0.1 seconds after Start.
        Invoke("enterMenu",0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void enterMenu()
    {
        GameObject.Destroy(gameObject);
    }
}
