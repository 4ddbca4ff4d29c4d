using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Touch-to-move for the player: a tap on the ground sends the player walking to that point.
/// </summary>
public class UserCursorControl : MonoBehaviour
{
	private MyPlayer m_player;
	private Collider m_ground;
	private bool m_arrived;

	void Awake()
	{
		m_player = GetComponent<MyPlayer>();
	}

	void Update()
	{
		if (m_arrived)
		{
			m_arrived = false;
			if (m_player.GetCurActionState() == enStat.STAT_ACTION_WALK)
				m_player.SetCurActionState(enStat.STAT_ACTION_IDLE);
		}
		if (Input.GetMouseButtonDown(0) && !UICamera.isOverUI)
		{
			processKeyDownForGuide(Input.mousePosition);
		}
	}

	public void processKeyDownForGuide(Vector3 screenPos)
	{
		if (m_player == null || m_player.IsDead() || Camera.main == null)
		{
			return;
		}
		if (m_ground == null)
		{
			GameObject ground = GameObject.Find("ground");
			m_ground = ground != null ? ground.collider : null;
		}
		RaycastHit hit;
		if (m_ground == null || !m_ground.Raycast(Camera.main.ScreenPointToRay(screenPos), out hit, 100f))
		{
			return;
		}
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("target", hit.point);
		// 走到目标点后站定
		m_player.SetActionStatDelegates(enStat.STAT_ACTION_WALK, "exit", WalkEnd);
		m_player.SetCurActionState(enStat.STAT_ACTION_WALK, param);
	}

	// 状态机切换时也会调 exit，这里只记下，下一帧还在走才站定
	bool WalkEnd()
	{
		m_arrived = true;
		return true;
	}
}
