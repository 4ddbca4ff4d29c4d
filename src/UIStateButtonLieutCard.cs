using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Red dot on the collection button, synced every frame with the manager's flag.
/// </summary>
public class UIStateButtonLieutCard : MonoBehaviour {
    public UISprite sprState;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (sprState && LieutCardManager.instance)
        {
            sprState.enabled = LieutCardManager.instance.isRedPoint;
        }
	}
}
