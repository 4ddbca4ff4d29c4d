using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Edited setup of one skill (editor_config_id): its clips, how it moves the caster and the
/// effects it spawns at given times.
/// </summary>
public class Config
{
	public class FxItem
	{
		public string name = string.Empty;
		public float frame;    //出现时间(秒)
	}

	public int m_id;
	public string m_aniName = string.Empty;
	public string m_castAniName = string.Empty;
	public int m_aniType;      //1 跳 2 旋转 5 翻滚 6 冲刺, 其他普通
	public int m_objType;      //0 周身 1 范围
	public float m_Aniparam1;
	public float m_Aniparam2;
	public List<FxItem> m_fx = new List<FxItem>();
}
