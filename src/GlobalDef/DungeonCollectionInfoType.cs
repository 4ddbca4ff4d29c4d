/*
 * Request kinds starting at 1, so COUNT is 3 even though only two requests exist.
 */
namespace GlobalDef
{
	public enum DungeonCollectionInfoType
	{
		GET_INFO=1, //展示信息请求
		GET_AWARD, //领奖请求

		COUNT
	}
}
