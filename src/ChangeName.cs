using UnityEngine;

public class ChangeName : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the device keyboard for a nickname change.
	/// </summary>
	void OnClick()
	{
		RankUIManager.Instance.changeName();
	}
}
