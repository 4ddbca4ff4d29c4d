/*
 * Spawns four copies of fx on the ground, 0.1 units ahead of, behind, right of and left of the
 * user, parented to this object. For the first m_flyTime seconds they orbit the user at
 * m_rotateSpeed degrees per second. After that they are unparented and fly outward at m_flySpeed.
 * After m_endDelay seconds all four are despawned and this object is destroyed.
 */
using UnityEngine;

public class Ef_BossZhouyu2 : Ef_base {

	public Transform fx;
	
	public float m_flyTime;
	public float m_flySpeed;
	public float m_rotateSpeed;
	
	public bool m_followMe = false;
	
	float delay = 0.0f;
	
	ParticleSystem m_emitter;
	/// <summary>
	/// The spawned copies and their flight directions share indices 0 to 3.
	/// </summary>
	Transform[] m_fxs = new Transform[4];
	
	Vector3[] m_dirs = new Vector3[4];
	
	/// <summary>
	/// 0 while orbiting, 1 once fly directions have been taken.
	/// </summary>
	int stat;
	
	public override void Awake()
	{
		base.Awake();
		
		m_transform	= transform;
		m_collider = collider;
		
		m_emitter = gameObject.GetComponentInChildren<ParticleSystem>();
	}
	
	// Use this for initialization
	void Start () {
	
		
		
	}
	
	void OnEnable()
	{
		// Without a user nothing is spawned, and Update also returns early.
		if( m_user == null )	return;
		
		delay = 0.0f;
		stat = 0;
		
		for( int i = 0; i < 4; i ++ )
		{
			Vector3 pos = m_user.position;
			if( i == 0 )
			{
				pos = pos + m_user.forward * 0.1f;
			}
			else if(i == 1)
			{
				pos = pos + m_user.forward * -0.1f;
			}
			else if(i == 2)
			{
				pos = pos + m_user.right * 0.1f;
			}
			else if(i == 3)
			{
				pos = pos + m_user.right * -0.1f;
			}
			pos.y = 0.01f;
			
			m_fxs[i]	= PrefabManager.Instance().Spawn(fx, pos, Quaternion.identity);
	        m_fxs[i].GetComponent<Ef_base>().m_user = m_user;
	        m_fxs[i].GetComponent<Ef_base>().m_skillId = m_skillId;
			m_fxs[i].parent = transform;
		}
		
		if( m_emitter )
		{
			m_emitter.Play();
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
		if( m_user == null )	return;
		
		if( m_followMe )
		{
			Ef_base.GetPosByType(this.transform, m_user, m_posType, m_rotationWithTarget);
		}
		
		delay += Time.deltaTime;
	
		if( stat == 0 && delay > m_flyTime )
		{
			GetFlyDir();
			stat = 1;
		}
		
		// This check runs even while stat is still 0, so the copies are despawned mid-orbit if
		// m_endDelay is not larger than m_flyTime.
		if( delay > m_endDelay )
		{
			m_user = null;
			
			for( int i = 0; i < 4; i ++ )
				PrefabManager.Instance().Despawn(m_fxs[i]);
			Destroy(gameObject);
			return;
		}
		
		if( stat == 0 )
		{
			for( int i = 0; i < 4; i ++ )
				m_fxs[i].RotateAround(m_user.transform.position, Vector3.up, Time.deltaTime * m_rotateSpeed);
		}
		else
		{
			for( int i = 0; i < 4; i ++ )
			{
				m_fxs[i].position += m_dirs[i] * Time.deltaTime * m_flySpeed;
			}
		}
	}
	
	
	void GetFlyDir()
	{
		for( int i = 0; i < 4; i ++ )
		{
			// Detached before flying, so their motion no longer follows this object's transform.
			m_fxs[i].parent = null;
			
			// Each copy flies radially away from the user, starting from wherever its orbit left
			// it.
			m_dirs[i] = m_fxs[i].position - m_user.position;
			m_dirs[i].Normalize();
			m_dirs[i].y = 0.0f;
		}
	}
}
