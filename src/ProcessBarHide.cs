using UnityEngine;

public class ProcessBarHide : MonoBehaviour {
	
	private UISlider bar; 
	// Use this for initialization
	void Start () 
	{
		bar = this.GetComponentInChildren<UISlider>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (bar != null) 
		{
			// At 0.01 or below the fill is hidden and above it shown again; this is checked every
			// frame.
			if (bar.value <= 0.01)
			{
				SafeGameObject.SetActiveSafe(bar.foregroundWidget.gameObject,false);
			}
			else
			{
				SafeGameObject.SetActiveSafe(bar.foregroundWidget.gameObject,true);
			}
		}
	}
}
