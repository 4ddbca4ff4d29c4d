/*
 * Sets the ticker label's text, then tweens its x from 90 to -(width+90) so the whole text scrolls
 * past.
 */
using UnityEngine;

//用于跑马灯的script
public class UIFirstPassAward : MonoBehaviour 
{
	[SerializeField]    private UILabel	   content;
	[SerializeField]    private TweenPosition myTween;
	
	public void SetText(string text)
	{
		content.text = text;
		//根据label的宽度设置Tween的左右偏移量
		int width = content.width;
		myTween.from = new Vector3(90, 0, 0);
		myTween.to = new Vector3(-width - 90, 0, 0);
	}
}
