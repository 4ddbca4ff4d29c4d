using UnityEngine;

public class AutoDestroyParticle : MonoBehaviour {
	
	public float maxLifeTime = 2.5f;
	
	ParticleSystem[] system;
	float delTime = 0.0f;
	
	// Use this for initialization
	void Start () {
		
		system = GetComponentsInChildren<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		
		delTime += Time.deltaTime;
		
		if( delTime >= maxLifeTime )
		{
			delTime = 0.0f;
			// Returns the object to the pool when it can, and destroys it only if Despawn reports
			// false.
			if (!PrefabManager.Instance().Despawn(transform))
			{
				Destroy(gameObject);
			}
		}
	}
}
