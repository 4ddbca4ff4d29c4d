/*
 * Flies an effect object outward along a curve and then back to m_user, and destroys it on
 * arrival. Start turns the facing sideways and fixes an end point 1.2 units along the original
 * forward. Update runs the outward phase until the object is within 0.1 of that point. It then
 * runs the return phase until the object is within 0.1 of m_user, or m_user is null.
 */
using UnityEngine;

public class Ef_diaochan42 : Ef_base
{
	
	public Vector3 m_targetPos = new Vector3();
	public float m_speed = 1.5f;
	public float m_angle = 10f;
	private Vector3 m_direction = new Vector3();
	private Vector3 m_endPosition = new Vector3();
	private Quaternion m_fromRotation;
	private float m_currentLerp = 0f;
	
	private int m_stat = 0;
	
	// Use this for initialization
    public override void Awake()
    {
        base.Awake();
    }
	void Start () 
	{
		m_transform = transform;
		m_collider = collider;
		m_stat = 0;
		
		m_transform = transform;		
		m_collider = collider;
		m_fromRotation = transform.rotation;
		m_direction = m_transform.forward;
		Quaternion _rotationDelta = new Quaternion();
		// The quaternion (0, sin θ, 0, cos θ) turns about the vertical axis by 2θ, so the default
		// m_angle of 10 gives a 20 degree swing.
		float _theta = Mathf.Deg2Rad * m_angle;	
		_rotationDelta.x = 0;
		_rotationDelta.y = 1 * Mathf.Sin(_theta);
		_rotationDelta.z = 0;
		_rotationDelta.w = Mathf.Cos(_theta);
		
		
		Vector3 _direction = _rotationDelta * m_direction;
		m_transform.rotation = Quaternion.LookRotation(_direction);
		
		
		m_endPosition = m_transform.position + m_direction * 1.2f;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(m_stat)
		{
			case 0:
			{
				UserToTargetBezier();
				break;
			}
			case 1:
			{
				if(TargetBackToUser())
				{
					GameObject.Destroy(this.gameObject);
					
				}
				break;
			}
		}
			
	}
	
	//起始位置到目标点贝塞尔曲线运动方法
	private void UserToTargetBezier()
	{
		float _distance = Vector3.Distance(m_endPosition, m_transform.position);
		if(_distance <= 0.1f)
		{
			m_stat = 1;
		}
		else
		{			
			// This works out to deltaTime*0.09/distance, so at distance 0.9 with deltaTime 0.02 it
			// adds 0.002. The blend grows faster as the object nears the end point.
			float _speed1 = 1f / ((_distance / 0.09f) / Time.deltaTime);
			m_currentLerp += _speed1;
			m_currentLerp = Mathf.Min(m_currentLerp, 1f);
			
			Vector3 _tempDirection = m_endPosition - m_transform.position;
			// The height is dropped so the object only turns horizontally toward the end point.
			_tempDirection.y = 0;
			_tempDirection.Normalize();
			Quaternion _tempRotation = Quaternion.LookRotation(_tempDirection);
			m_transform.rotation = Quaternion.Lerp(m_transform.rotation, _tempRotation, m_currentLerp);
			
			// The object moves along its own forward, so the angled start bends into a curve as
			// the rotation swings back.
			m_transform.position = m_transform.position + m_transform.forward * Time.deltaTime * m_speed;
		}
	}
	
	//目标点回到角色方法
	private bool TargetBackToUser()
	{
		if(m_user == null)
			return true;
		Vector3 _direction = m_user.position - m_transform.position;
		_direction.Normalize();
		m_transform.rotation = Quaternion.LookRotation(_direction);
		// The object homes straight toward m_user at a fixed 1.2 units per second.
		m_transform.position = m_transform.position + _direction * Time.deltaTime * 1.2f;
		float _distance = Vector3.Distance(m_transform.position , m_user.position);
		if(_distance <= 0.1f)
		{
			return true;
		}
		
		return false;
		
	}
}
