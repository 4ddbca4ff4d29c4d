/*
 * Spins m_user about the vertical axis at a steadily rising rate while this effect grows toward
 * scale (1.4, 1.4, 2). Once m_delay passes m_endDelay, it moves the effect far away and destroys
 * it.
 */
using UnityEngine;

public class Ef_sunquan2 : Ef_base
{	
	public float uvspeed = 1;
	private float rotatefactor = 1;
	
	public bool m_followMe;
	private Transform mytransform;
	private Animation m_ani;
	private float  m_oldSpeed;
	
	void Awake()
	{
		mytransform = transform;
		m_collider = collider;
	}
	
	void OnEnable()
	{
		if(m_user == null)
			return;
			
		// Scale restarts at zero on each enable, so the growth lerp replays from nothing.
		mytransform.localScale = Vector3.zero;
		
		m_delay = 0f;
		rotatefactor = 1;
		m_collider.enabled = true;
		GetPosByType(mytransform, m_user, m_posType, m_rotationWithTarget);
	}
	
	void Update()
	{
		if(m_user == null)
			return;
		
		if(m_followMe)
		{
			GetPosByType(mytransform, m_user, m_posType, m_rotationWithTarget);
		}
		
			
		if(m_delay > m_endDelay)
		{
			mytransform.position = Vector3.one * 38;//不想消失，位置移出
			Destroy(gameObject);
		}
		else
		{
			// The spin rate rises by 125 degrees per second every second.
			rotatefactor += Time.deltaTime * 125;
			m_delay += Time.deltaTime;
			mytransform.localScale = Vector3.Lerp(mytransform.localScale,new Vector3(1.4f,1.4f,2), Time.deltaTime * 3);
			m_user.Rotate(Vector3.up * Time.deltaTime * rotatefactor);
		}	
	}
}
