/*
 * Highlights or dims one feedback-type tab by recoloring its label and toggling its underline;
 * Choose also reports the tab's index through its out parameter.
 */
using UnityEngine;

public class ChooseFeedbackType : MonoBehaviour 
{
	public UILabel label;
	public GameObject underline;
	public int index;

	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	public void Choose(out int thisIndex)
	{
		label.color = new Color(27.0f/255.0f, 1.0f, 1.0f);
		SafeGameObject.SetActiveSafe(underline, true);
		thisIndex = index;
	}
	public void Unchoose()
	{
		label.color = new Color( 158.0f / 255.0f, 158.0f / 255.0f, 158.0f / 255.0f );
		SafeGameObject.SetActiveSafe(underline, false);
	}
}
