using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter's skill effects: spawns the skill's main effect and its side effects, and shows the
/// aim indicators (line, sector, range circle) while a skill is aimed.
/// </summary>
public class Skill : MonoBehaviour
{
	protected Transform m_transform;
	protected Rigidbody m_rigidbody;
	protected Character m_scriptChar;
	protected SkillConfigs m_skillConfigs;
	protected Transform m_directionArrow;
	protected Transform m_sectorArrow;
	protected Transform m_rangeArrow;
	protected Transform m_circleWarning;

	//正在播放的技能特效, 按名字
	private Dictionary<string, Transform> m_fxs = new Dictionary<string, Transform>();

	void Awake()
	{
		m_transform = transform;
		m_rigidbody = rigidbody;
		m_scriptChar = GetComponent<Character>();
	}

	/// <summary>
	/// The main effect carries the hit colliders: its Ef_base scripts learn the caster and skill.
	/// </summary>
	public Transform PlaySkillMainFx(string name, int skillId, Vector3 pos)
	{
		Transform fx = PrefabManager.Instance().Spawn(name, pos, m_transform.rotation);
		if (fx == null)
		{
			return null;
		}
		foreach (Ef_base ef in fx.GetComponentsInChildren<Ef_base>())
		{
			ef.m_user = m_transform;
			ef.m_skillId = skillId;
			// the hit colliders of a skill are on the skill layer
			ef.gameObject.layer = (int)GlobalDef.GAME_LAYER.GAME_LAYER_SKILLATK;
		}
		// One entry per name: spawning the same name again replaces the entry, and Remove then
		// despawns only the newest one.
		m_fxs[name] = fx;
		return fx;
	}

	public void PlaySkillFx(string name)
	{
		Transform fx = PrefabManager.Instance().Spawn(name, m_transform.position, m_transform.rotation);
		if (fx == null)
		{
			return;
		}
		foreach (Ef_base ef in fx.GetComponentsInChildren<Ef_base>())
		{
			ef.m_user = m_transform;
			// Side effects take the caster's current skill id, or 0 when there is no Character.
			ef.m_skillId = m_scriptChar != null ? m_scriptChar.CurSkillID : 0;
		}
		m_fxs[name] = fx;
	}

	public void Remove(string name)
	{
		Transform fx;
		if (m_fxs.TryGetValue(name, out fx))
		{
			m_fxs.Remove(name);
			if (fx != null)
			{
				PrefabManager.Instance().Despawn(fx);
			}
		}
	}

	public void Clear()
	{
		// The keys are copied first because Remove changes the dictionary while it would be
		// enumerated.
		List<string> names = new List<string>(m_fxs.Keys);
		foreach (string name in names)
		{
			Remove(name);
		}
	}

	public virtual void SetSkillArrow()
	{
		m_directionArrow = PrefabManager.Instance().Spawn("skill_arrow_line", m_transform.position, m_transform.rotation);
		m_directionArrow.parent = m_transform;
		m_sectorArrow = PrefabManager.Instance().Spawn("skill_arrow_sector", m_transform.position, m_transform.rotation);
		m_sectorArrow.parent = m_transform;
		// The range circle is not parented, since UpdateArrowPos moves it to the aim point on its
		// own.
		m_rangeArrow = PrefabManager.Instance().Spawn("skill_arrow_circle", m_transform.position, m_transform.rotation);
		// All arrows start hidden.
		SetArrow(false, 0, 0);
	}

	/// <summary>
	/// type: skill range_type; 1 line, 2 sector, 3 and 4 circle at the aim point.
	/// </summary>
	public virtual void SetArrow(bool b, int type, int skillId)
	{
		ShowArrow(m_directionArrow, b && type == 1);
		ShowArrow(m_sectorArrow, b && type == 2);
		ShowArrow(m_rangeArrow, b && (type == 3 || type == 4));
		// The ground warning is hidden only when aiming ends; showing an arrow leaves it as it is.
		if (!b)
		{
			ShowArrow(m_circleWarning, false);
		}
	}

	private void ShowArrow(Transform arrow, bool b)
	{
		if (arrow != null)
		{
			SafeGameObject.SetActiveSafe(arrow.gameObject, b);
		}
	}

	public void UpdateArrowPos(int type, Vector3 pos)
	{
		// Types 3 and 4 move the circle to the aim point; any other type turns the fighter toward
		// the point on the flat.
		if ((type == 3 || type == 4) && m_rangeArrow != null)
		{
			m_rangeArrow.position = pos;
		}
		else if (m_directionArrow != null)
		{
			Vector3 dir = pos - m_transform.position;
			dir.y = 0;
			// A point straight above or below the fighter gives a zero direction, which has no
			// facing, so the rotation is left unchanged.
			if (dir != Vector3.zero)
			{
				m_transform.rotation = Quaternion.LookRotation(dir);
			}
		}
	}

	//地面圆形预警
	public void SetCircleWarning(Vector3 pos, float radius)
	{
		if (m_circleWarning == null)
		{
			m_circleWarning = PrefabManager.Instance().Spawn("boss_warning_circle", pos, Quaternion.identity);
		}
		m_circleWarning.position = pos;
		// Scale is the diameter on every axis: radius 1.5 gives scale 3.
		m_circleWarning.localScale = Vector3.one * radius * 2;
		ShowArrow(m_circleWarning, true);
	}

	public void DestroyArrow()
	{
		Transform[] arrows = { m_directionArrow, m_sectorArrow, m_rangeArrow, m_circleWarning };
		foreach (Transform t in arrows)
		{
			if (t != null)
			{
				PrefabManager.Instance().Despawn(t);
			}
		}
		// Nulled so SetSkillArrow and SetCircleWarning spawn fresh ones next time.
		m_directionArrow = m_sectorArrow = m_rangeArrow = m_circleWarning = null;
	}
}
