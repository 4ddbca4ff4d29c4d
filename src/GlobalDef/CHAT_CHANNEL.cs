/*
 * Chat channels numbered 0 to 2, with ALL_CHANNEL as the default zero.
 */
namespace GlobalDef
{
	public enum CHAT_CHANNEL
	{
		ALL_CHANNEL=0,
		WORLD_CHANNEL,
		PRIVATE_CHANNEL
	}
}
