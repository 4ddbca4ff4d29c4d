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
	private float m_lastTapTime = -1f;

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
			// 双击闪避：离开当前目标，没有目标就向右翻滚
			if (m_lastTapTime >= 0 && Time.realtimeSinceStartup - m_lastTapTime < 0.3f)
			{
				m_lastTapTime = -1f;
				m_player.SendMessage(m_player.target != null ? "MakeRoll" : "MakeRollRight");
				return;
			}
			m_lastTapTime = Time.realtimeSinceStartup;
			if (!SuperSprintForGuide(Input.mousePosition))
				processKeyDownForGuide(Input.mousePosition);
		}
	}

	// 序章引导第6步：点中当前这波的敌人，向它放超级冲刺
	bool SuperSprintForGuide(Vector3 screenPos)
	{
		GuideLocalData guide = MonoInstancePool.getInstance<GuideLocalData>();
		LevelFlowContinue flow = LevelFlowCtrl.instance ? LevelFlowCtrl.instance.curFlowContinue : null;
		if (guide.curGuideModule != 0 || guide.curGuideModuleStep != 6 || flow == null || Camera.main == null)
		{
			return false;
		}
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		foreach (Enemy enemy in flow.enemies)
		{
			if (!enemy.IsDead() && enemy.collider.Raycast(ray, out hit, 100f))
			{
				m_player.ChangeTarget(enemy, true);
				m_player.UseSuperSprintAtk();
				return true;
			}
		}
		return false;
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
