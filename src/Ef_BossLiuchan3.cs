/*
 * Spawns fx a set number of times, each at a ground point just ahead of the user with a random
 * sideways offset. Each point is first shown as a circle warning and arrow on the user's
 * Character. After every m_fxdelay seconds the fx is spawned there and the next point is chosen.
 * After m_count spawns the warning is hidden and this object destroys itself.
 */
using UnityEngine;

public class Ef_BossLiuchan3 : Ef_base {
	
	public Transform fx;
	public float m_fxdelay;
	public int m_count;
	
	float delay;
	
	float count;
	
	Vector3 nextPos = Vector3.zero;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		// Without a user the counters are not reset and Update does nothing.
		if( m_user == null )	return;
		
		delay = 0.0f;
		count = 0.0f;
		
		MakeNextPos();
	}
	
	void MakeNextPos()
	{
		if( count < m_count )
		{
			nextPos = m_user.position + m_user.forward * 0.3f + m_user.right * Random.Range(-0.2f, 0.2f);
			// Puts the point at y 0.01, just above the ground plane.
			nextPos[1] = 0.01f;
			
			Character ch = m_user.GetComponent<Character>();
			if( ch != null )
			{
				ch.circleWarningPos = nextPos;
				ch.m_scriptSkill.SetCircleWarning(nextPos, 0.06f);
				
				ch.m_scriptSkill.SetArrow(true, 4, 440204);
			}
		}
		else
		{
			Character ch = m_user.GetComponent<Character>();
			if( ch != null )
			{
				ch.HideWarning();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if( m_user == null )	return;
		
		if( count >= m_count )
		{
			Destroy(gameObject);
			return;
		}
		
		delay += Time.deltaTime;
		
		if( delay > m_fxdelay )
		{
			Transform m_trans = PrefabManager.Instance().Spawn(fx, nextPos, Quaternion.identity);
			// The fx is kept inactive while m_user and m_skillId are assigned and is activated
			// afterwards, so its enable handlers run with both values already set.
			SafeGameObject.SetActiveSafe(m_trans.gameObject, false);
			
	        m_trans.GetComponent<Ef_base>().m_user = m_user;
	        m_trans.GetComponent<Ef_base>().m_skillId = m_skillId;
			
			SafeGameObject.SetActiveSafe(m_trans.gameObject, true);
			
			delay = 0.0f;
			count ++;
			MakeNextPos();
		}
	}
}
