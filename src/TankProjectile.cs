using UnityEngine;

public class TankProjectile : MonoBehaviour 
{
	#region public fields
	public float Speed;
	public float Lifetime;
	#endregion
	// Use this for initialization
	void Start () 
	{
		// Lifetime is in seconds. The string must match DestroySelf.
		Invoke("DestroySelf", Lifetime);
	}
	
	void DestroySelf()
	{
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The shell flies straight along the rotation it spawned with, at Speed units per second.
		transform.position += transform.forward * Speed * Time.deltaTime;
	}
}
