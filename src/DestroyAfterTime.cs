/*
 * Destroys this GameObject once lifetime seconds have passed after Start.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour 
{
	public float lifetime = 0;
	
	void Start () 
	{
		Invoke("DestroyMe", lifetime);
	}
	
	void DestroyMe()
	{
		Destroy(gameObject);
	}
}
