/*
 * Makes a scenery crow that idles, replaying "idle" at random intervals between m_minTime and
 * m_maxTime, until an object tagged Player comes within m_warnDis. It then flies off roughly away
 * from the player while turning to face its heading. It destroys itself once it leaves the camera
 * viewport or after m_fly2DestroyTime seconds of flight. Update looks up the player and camera by
 * tag every frame until both are found.
 */
using UnityEngine;

public class Crow : MonoBehaviour {

	public float m_warnDis = 0.5f;

	public float m_flySpeed = 0.5f;

	public float m_minTime = 1.0f;

	public float m_maxTime = 2.0f;
	
	public float m_fly2DestroyTime = 10f;

	private float waitTime = 1.0f;

	private float tempTime = 0.0f;

	private Transform m_transform;

	private Animation m_animation;

	private Transform m_playerTransform;

	private Camera m_mainCamera;

	private Vector3 m_flyDir;

	private bool m_bFlying = false;

	private bool m_bDestroy = false;

	// Use this for initialization
	void Awake () {
		m_transform = transform;
		m_animation = animation;
	}
	
	void Start () 
	{
		waitTime = Random.Range(m_minTime, m_maxTime);
		tempTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// This flag is set together with Destroy, so any Update calls that run before the object
		// is removed do nothing.
		if (m_bDestroy)
			return;

		if (m_playerTransform == null)
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player != null)
			{
				m_playerTransform = player.transform;
			}
		}

		if (m_mainCamera == null)
		{
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			if (mainCamera != null)
			{
				m_mainCamera = mainCamera.GetComponent<Camera>();
			}
		}

		if (m_bFlying)
		{
			Flying();
			if (CheckOutofCamera())
			{
				m_bDestroy = true;
				Destroy(gameObject);
			}
		}
		else
		{
			UpdateIdleAnim();
			if (m_playerTransform != null && CheckPlayerDis())
			{
				m_flyDir = m_transform.position - m_playerTransform.position;
				// Turning the away-from-player vector by up to 90 degrees either way around the Y
				// axis scatters the escape direction, while horizontally it never points toward
				// the player.
				float spin = Random.Range(-90.0f, 90.0f);
				Quaternion rot = Quaternion.AngleAxis(spin, new Vector3(0,1,0));
				m_flyDir = rot * m_flyDir;
				m_flyDir = Vector3.Normalize(m_flyDir);
				m_bFlying = true;
			}
		}
	}

	void UpdateIdleAnim()
	{
		tempTime += Time.deltaTime;
		if (tempTime > waitTime)
		{
			tempTime = 0.0f;
			waitTime = Random.Range(m_minTime, m_maxTime);
			m_animation.CrossFade("idle");
		}
	}

	bool CheckPlayerDis()
	{
		bool b = false;
		float dis = Vector3.Distance(m_transform.position, m_playerTransform.position);
		if (dis < m_warnDis)
		{
			b = true;
		}

		return b;
	}

	void Flying()
	{
		Quaternion targetRotation = Quaternion.LookRotation(m_flyDir);
		// With a factor of 8 times deltaTime, the crow closes about 13 percent of its remaining
		// turn each frame at 60 fps.
		m_transform.rotation = Quaternion.Lerp(m_transform.rotation, targetRotation, Time.deltaTime * 8.0f);
		m_transform.position += m_flyDir * Time.deltaTime * m_flySpeed;
		m_fly2DestroyTime -= Time.deltaTime;
	}

	bool CheckOutofCamera()
	{
		if (m_mainCamera != null)
		{
			Vector3 viewPos = m_mainCamera.WorldToViewportPoint(m_transform.position);
			if (viewPos.x > 1.0f || viewPos.x < 0.0f || viewPos.y < 0.0f || viewPos.y > 1.0f)
			{
				return true;
			}
		}
        
		if (m_fly2DestroyTime < 0.0f)
		{
			return true;
		}

		return false;
	}
}
