using UnityEngine;

public class SignVipLevel : MonoBehaviour {

	public GameObject ActiveArea;
	
	public GameObject InactiveArea;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Exactly one of the two areas is visible at a time.
	/// </summary>
	public void UpdateUI(bool active)
	{
		SafeGameObject.SetActiveSafe(ActiveArea, active);
		SafeGameObject.SetActiveSafe(InactiveArea, !active);
	}
}
