using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// Base of the AI tasks: binds the task to the Character on its GameObject and keeps the
/// exit flag, status and timers the tasks share with their state delegates.
/// </summary>
public class BaseState : Action
{
	protected string m_stateName;
	protected Character m_char;
	protected Transform m_transform;
	protected string m_animName;
	protected bool bExitCurState = false;
	protected TaskStatus retTaskStatus = TaskStatus.Failure;
	protected float tempTime = 0;
	protected float waitTime = 0;

	//执行概率(百分比)
	public float probability = 100;

	public BaseState()
	{
	}

	public BaseState(string name)
	{
		m_stateName = name;
	}

	/// <summary>
	/// Called at every start: resets the exit flag and status. False when the task has no
	/// living character, which also ends it.
	/// </summary>
	public bool initData()
	{
		bExitCurState = false;
		retTaskStatus = TaskStatus.Failure;
		if (m_char == null)
		{
			m_char = GetComponent<Character>();
			m_transform = transform;
		}
		if (m_char == null)
		{
			bExitCurState = true;
			return false;
		}
		return true;
	}

	public bool CheckHasTarget()
	{
		return m_char.target != null && !m_char.target.IsDead();
	}

	// 到目标的平面距离
	public float GetDistance()
	{
		if (m_char.target == null)
		{
			return float.MaxValue;
		}
		Vector3 dis = m_char.target.GetCurPos() - m_char.GetCurPos();
		dis.y = 0;
		return dis.magnitude;
	}

	// 概率未命中时任务以失败结束
	public bool CheckProbability()
	{
		if (Random.Range(0f, 100f) < probability)
		{
			return true;
		}
		bExitCurState = true;
		retTaskStatus = TaskStatus.Failure;
		return false;
	}

	public void PlayAnimation(string animKey)
	{
		m_animName = m_char.GetAnimName(animKey);
		m_char.PlayAnimationByName(m_animName, true);
	}

	/// <summary>
	/// 1: face the target, -1: face away from it; the direction is flat. Without a target the
	/// direction is kept.
	/// </summary>
	public void setDir(int type)
	{
		if (m_char.target == null)
		{
			return;
		}
		Vector3 dir = m_char.target.GetCurPos() - m_char.GetCurPos();
		dir.y = 0;
		if (dir == Vector3.zero)
		{
			return;
		}
		m_char.SetCurDir(dir.normalized * (type < 0 ? -1 : 1));
	}
}
