/*
 * Drops a lightning effect from 1.5 units above the Player-tagged object, with small random
 * horizontal jitter, at 5 units per second until it reaches ground level.
 */
using UnityEngine;

public class Bullet_lightning : MonoBehaviour {
	Transform cha1;
	Transform mytransform;
	// Use this for initialization
	void Awake () {
		mytransform = transform;
		cha1=GameObject.FindWithTag("Player").transform ;
	}
	
    void  OnEnable()
    {
        mytransform.position = cha1.transform.position + new Vector3(Random.Range(-0.02f, 0.04f), 1.5F, Random.Range(-0.02f, 0.04f));
    } 
	void Update () {
	   if (renderer.enabled){
			if (mytransform.position.y>0){
				mytransform.position -= Vector3.up* 5F * Time.deltaTime;
				}
			else {
				// Sets y to exactly 0 once it is no longer above ground, keeping x and z.
				mytransform.position = Vector3.right * mytransform.position.x + Vector3.forward * mytransform.position.z;
				}
			}
	}
}
