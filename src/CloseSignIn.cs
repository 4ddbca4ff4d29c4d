using UnityEngine;

public class CloseSignIn : MonoBehaviour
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
	/// Clicks on this object are received but have no effect.
	/// </summary>
	void OnClick()
	{

	}
}
