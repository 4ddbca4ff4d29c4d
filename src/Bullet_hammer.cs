/*
 * Animates a pooled hammer effect. Each time it is enabled it resets to a tall, gray-tinted shape,
 * then every frame it flattens and widens while its tint fades toward transparent.
 */
using UnityEngine;

public class Bullet_hammer : MonoBehaviour {
	Transform mytransform;
    Vector3 originScale=new Vector3(1F,8F,1F);
    Vector3 growVector=new Vector3(0.8F,-2.0F,0.8F);
    public float postune;
    Color currentColor;
    Color transColor;
    Color targetColor=new Color(0.5F,0.5F,0.5F,0.0F);
    Renderer myrenderer;
	void Awake () {
		mytransform = transform;
        myrenderer = renderer;
	}
	
    void  OnEnable()
    {
        mytransform.localScale = originScale; 
        myrenderer.material.SetColor("_TintColor", Color.gray);
    }
	void Update () {
		// Per second x and z grow by 5.6 and y shrinks by 14, so from a height of 8, y reaches
		// zero after about 0.57 s.
		mytransform.localScale += growVector * Time.deltaTime * 7.0F;
        if (mytransform.localScale.y<1f) { 
           }
		currentColor=myrenderer.material.GetColor("_TintColor");
		// Each frame the tint moves deltaTime*5 of the remaining gap toward the target, so alpha
		// decays roughly exponentially.
		transColor = Color.Lerp(currentColor, targetColor, Time.deltaTime * 5.0f);
		myrenderer.material.SetColor("_TintColor",transColor);
	}
}
