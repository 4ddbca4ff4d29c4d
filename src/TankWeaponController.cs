/*
 * On Space, fires a projectile from Nozzle's pose and plays the legacy animation; presses are
 * ignored until it finishes.
 */
using UnityEngine;

public class TankWeaponController : MonoBehaviour 
{
	#region public fields
	public TankProjectile ProjectilePrefab;
	public Transform Nozzle;
	#endregion
	
	void Update () 
	{
	    if (!animation.isPlaying && Input.GetKeyDown(KeyCode.Space))
		{
			animation.Play();
			Instantiate(ProjectilePrefab, Nozzle.position, Nozzle.rotation);
		}
	}
}
