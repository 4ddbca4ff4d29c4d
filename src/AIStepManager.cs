/*
 * Builds and caches AI step sequences for templates of the StaticAi_boss table. GetDataByID
 * returns a cached AIStepStruct. If none is cached, it parses and stores a new one only when the
 * table's "type_1" value for that ID is not -1; otherwise it returns null and caches nothing.
 * Callers then walk the steps by index, cycling past the end and skipping keys of 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIStepManager : MonoBehaviour
{
	private Dictionary<int, AIStepStruct> m_dataDic = new Dictionary<int, AIStepStruct>();
	
	public static AIStepManager instance
    {
        get
        {
            return MonoInstancePool.getInstance<AIStepManager>(true);
        }
    }
	
	public AIStepStruct GetDataByID(int templateID) {
		AIStepStruct data = null;
		if(m_dataDic.ContainsKey(templateID)) {
			data = m_dataDic[templateID];
		} else if(HasData(templateID)){
			data = new AIStepStruct();
			data.parseData(templateID);
			m_dataDic.Add(templateID, data);
		}
		return data;
	}
	
	public bool HasData(int templateID) {
		bool bHas = false;
		int result = StaticAi_boss.Instance().getInt(templateID, "type_1");
		if(result != -1) {
			bHas = true;
		}
		return bHas;
	}
}

public class AIStepItem
{
	public int key;
	public float value1, value2, value3;
}

public class AIStepStruct
{
	private const int AI_STEP_MAX = 999999;
	
	public int m_templateID;
	private csvDataParent m_data;
	
	private List<AIStepItem> m_steps = new List<AIStepItem>();
	
	public AIStepStruct()
	{
		m_data = StaticAi_boss.Instance();
	}
	
	public void parseData(int templateID) {
		m_templateID = templateID;
		m_steps.Clear();
		// Reads type_1, type_2 and so on until a column yields -1; the constant only bounds the
		// count.
		for (int i = 1; i <= AI_STEP_MAX; ++i) {
			int key = m_data.getInt(templateID, "type_" + i);
			if(key == -1) {
				break;
			}
			AIStepItem item = new AIStepItem();
			item.key = key;
			item.value1 = m_data.getFloat(templateID, "type_" + i + "_value_1");
			item.value2 = m_data.getFloat(templateID, "type_" + i + "_value_2");
			item.value3 = m_data.getFloat(templateID, "type_" + i + "_value_3");
			m_steps.Add(item);
		}
	}
	
	/// <summary>
	/// Returns the next step with a nonzero key, wrapping to the start. With keys [5,0,7], from
	/// index 0 it passes index 1 and returns index 2, and from index 2 it wraps to 0. After Count+1
	/// misses it returns the step at curStepIndex. An empty list gives null.
	/// </summary>
	public AIStepItem GetNextStep(int curStepIndex, out int nextStepIndex) {
		nextStepIndex = curStepIndex;
		if (m_steps.Count > 0) {
			int i = 0;
			nextStepIndex++;
			while (true) {
				if (nextStepIndex >= m_steps.Count) {
					nextStepIndex = nextStepIndex - m_steps.Count;
				}
				if (m_steps[nextStepIndex].key != 0) {
					break;
				}
				nextStepIndex++;
				i++;
				if(i > m_steps.Count) {
					nextStepIndex = curStepIndex;
					break;
				}
			}
			return m_steps[nextStepIndex];
		}
		return null;
	}
	
	public AIStepItem GetFirstStep() {
		if (m_steps.Count > 0) {
			return m_steps[0];
		}
		return null;
	}
	
	public AIStepItem GetStep(int stepIndex) {
		if (stepIndex >= 0 && stepIndex < m_steps.Count) {
			return m_steps[stepIndex];
		}
		return null;
	}
}
