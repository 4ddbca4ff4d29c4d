using System;

// 按枚举下标存取的一组本地整数，T 决定存档键名，E 的每个值对应一项
public class LocalInt<T, E> where E : struct
{
	private static LocalInt<T, E> m_instance;
	private int[] m_data;

	public static LocalInt<T, E> instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new LocalInt<T, E>();
			return m_instance;
		}
	}

	private LocalInt()
	{
		// One slot per value of E, indexed by its integer value, so E must be numbered from 0
		// without gaps.
		m_data = new int[Enum.GetValues(typeof(E)).Length];
		int[] saved = PlayerPrefsX.GetIntArray(typeof(T).Name);
		// Saved data longer than E is cut off; shorter data leaves the rest at zero.
		Array.Copy(saved, m_data, Math.Min(saved.Length, m_data.Length));
	}

	public int GetData(E key)
	{
		return m_data[Convert.ToInt32(key)];
	}

	public void SetData(E key, int value)
	{
		m_data[Convert.ToInt32(key)] = value;
	}

	public void AddData(E key, int value)
	{
		m_data[Convert.ToInt32(key)] += value;
	}

	public void SaveData()
	{
		PlayerPrefsX.SetIntArray(typeof(T).Name, m_data);
	}
}
