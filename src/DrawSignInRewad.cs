using UnityEngine;

public class DrawSignInRewad : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Clicking starts the daily sign-in through the shared sign manager.
	/// </summary>
	void OnClick()
	{
		SignManager.Instance.signIn();
	}
}
