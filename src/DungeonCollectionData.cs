/*
 * Holds one collected reward as a type code, a template id and a count; the enum lists the
 * material, diamond and gold type codes.
 */
using UnityEngine;

public class DungeonCollectionData
{
	// the raw codes DungeonDataManager.TakeCollectionData grants
	public enum CollectionType
	{
		COLLECTION_TYPE_MATERIAL = 2,
		COLLECTION_TYPE_DIAMOND = 4,
		COLLECTION_TYPE_GOLD = 6,
	}

	public int m_type = 0;
	public int m_templateID = 0;
	public int m_num = 0;	
}
