using UnityEngine;

/// <summary>
/// Collection record of type, template and count; all default to zero.
/// </summary>
public class DungeonCollectionData
{
	public int m_type = 0;
	public int m_templateID = 0;
	public int m_num = 0;	
}
