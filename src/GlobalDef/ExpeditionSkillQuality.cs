/*
 * Three quality levels numbered 1 to 3.
 */
namespace GlobalDef
{
	public enum ExpeditionSkillQuality
	{
		Quality1=1,
		Quality2,
		Quality3,
	}
}
