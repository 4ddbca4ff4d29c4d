using UnityEngine;

public class UIBaseShopBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Default only logs; subclasses fill the slot at index.
    /// </summary>
    public virtual void UpdateUI(int index)
    {
        Debug.Log("parent ");
    }
}
