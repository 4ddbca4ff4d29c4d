using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buffs on one fighter. A buff row (StaticBuff) gives its time (seconds, 0 = until removed),
/// state, percent/num state parameters, a property bonus (pro_type, pro_num, pro_percent), a
/// damage shield and an immunity to one skill; values grow 10% per skill level above 1.
/// </summary>
public class BufferController
{
	private class Buff
	{
		public int id;
		public int state;
		public float endTime;
		public float percent;
		public float num;
		public int proType;
		public float proNum;
		public float proPercent;
		public int shield;
		public int immuneSkill;
		public Transform fx;
	}

	private CharacterData m_data;
	private Character m_owner;
	private List<Buff> m_buffs = new List<Buff>();
	private float m_modelScale = 1f;

	public BufferController(CharacterData data, Character owner)
	{
		m_data = data;
		m_owner = owner;
	}

	public void Update()
	{
		// Walks backwards because RemoveAt shrinks the list.
		for (int i = m_buffs.Count - 1; i >= 0; i--)
		{
			// endTime 0 means no time limit.
			if (m_buffs[i].endTime > 0 && Time.time >= m_buffs[i].endTime)
			{
				RemoveAt(i);
			}
		}
	}

	public void AddBuffByID(int bufferID, Transform fx, Transform atkCollider, int skillLv, Character atker)
	{
		StaticBuff table = StaticBuff.Instance();
		if (!table.HasData(bufferID))
		{
			return;
		}
		// The same buff again starts over.
		RemoveBuffByID(bufferID);
		// Levels below 1 count as 1. Example: level 3 gives 1.2, so percent 0.3 becomes 0.36.
		float lvFactor = 1 + (Mathf.Max(1, skillLv) - 1) * 0.1f;
		Buff b = new Buff();
		b.id = bufferID;
		b.state = table.getInt(bufferID, "state");
		float time = table.getFloat(bufferID, "time");
		b.endTime = time > 0 ? Time.time + time : 0;
		// Negative table values are clamped to 0 before scaling.
		b.percent = Mathf.Max(0, table.getFloat(bufferID, "percent")) * lvFactor;
		b.num = Mathf.Max(0, table.getFloat(bufferID, "num")) * lvFactor;
		b.proType = table.getInt(bufferID, "pro_type");
		b.proNum = Mathf.Max(0, table.getFloat(bufferID, "pro_num")) * lvFactor;
		b.proPercent = Mathf.Max(0, table.getFloat(bufferID, "pro_percent")) * lvFactor;
		// Truncated to int after scaling. Example: 50 at level 4 is 65.
		b.shield = (int)(Mathf.Max(0, table.getFloat(bufferID, "shield")) * lvFactor);
		b.immuneSkill = table.getInt(bufferID, "immune_skill");
		b.fx = fx;
		if (fx != null && m_owner != null)
		{
			// Reparented to the owner so the effect follows it.
			fx.parent = m_owner.transform;
		}
		m_buffs.Add(b);
		// A negative pro_type means no property bonus and skips the refresh.
		if (b.proType >= 0)
		{
			m_data.refreshProperty();
		}
	}

	public void RemoveBuffByID(int bufferID)
	{
		for (int i = m_buffs.Count - 1; i >= 0; i--)
		{
			if (m_buffs[i].id == bufferID)
			{
				RemoveAt(i);
			}
		}
	}

	private void RemoveAt(int i)
	{
		Buff b = m_buffs[i];
		m_buffs.RemoveAt(i);
		if (b.fx != null)
		{
			PrefabManager.Instance().Despawn(b.fx);
		}
		// Refresh runs after the buff has left the list, so its bonus is gone.
		if (b.proType >= 0)
		{
			m_data.refreshProperty();
		}
	}

	//死亡时清除全部, 否则保留不限时的buff(被动)
	public void RemoveAllBuffer(bool isDead)
	{
		for (int i = m_buffs.Count - 1; i >= 0; i--)
		{
			if (isDead || m_buffs[i].endTime > 0)
			{
				RemoveAt(i);
			}
		}
	}

	public bool HasBuffer(int bufferID)
	{
		return m_buffs.Exists(b => b.id == bufferID);
	}

	public bool HasBuffState(int state)
	{
		return m_buffs.Exists(b => b.state == state);
	}

	//同一状态的多个buff参数相加
	public BufferParams getStateParam(int state)
	{
		// Null when no buff has this state, rather than zero parameters.
		BufferParams ret = null;
		foreach (Buff b in m_buffs)
		{
			if (b.state == state)
			{
				if (ret == null)
				{
					ret = new BufferParams(0, 0);
				}
				ret.percent += b.percent;
				ret.num += b.num;
			}
		}
		return ret;
	}

	//属性刷新时加上buff加成
	public void refreshBufEffect()
	{
		foreach (Buff b in m_buffs)
		{
			if (b.proType >= 0)
			{
				m_data.addEffectProNum(b.proType, b.proNum);
				m_data.addEffectProPercent(b.proType, b.proPercent);
			}
		}
	}

	//护盾吸收伤害, 返回剩余伤害
	public int AbsorbDamage(int hp)
	{
		// Newest shields absorb first. Example: shields 30 (older) and 20 (newer) against 35
		// remove the newer one, leave 15 on the older, and return 0.
		for (int i = m_buffs.Count - 1; i >= 0 && hp > 0; i--)
		{
			Buff b = m_buffs[i];
			if (b.shield <= 0)
			{
				continue;
			}
			int absorb = Mathf.Min(b.shield, hp);
			b.shield -= absorb;
			hp -= absorb;
			if (b.shield <= 0)
			{
				// An emptied shield removes the whole buff, including its state and bonus.
				RemoveAt(i);
			}
		}
		return hp;
	}

	public bool IsImmuneToSkill(int skillId)
	{
		return m_buffs.Exists(b => b.immuneSkill == skillId);
	}

	//变身类buff改变模型大小, 1 = 原大小
	public void SetModelScale(float value)
	{
		// Scaling is relative to the current size. Example: going from 2 to 1 scales the owner by
		// 0.5.
		if (m_owner == null || value <= 0 || value == m_modelScale)
		{
			return;
		}
		m_owner.SetScale(value / m_modelScale);
		m_modelScale = value;
	}
}
