/*
 * Three chat layout constants kept as enum members; CHATGRIDPOSITION is 0, so it is the default
 * value.
 */
namespace GlobalDef
{
	public enum ChatPosition
	{
		CHATINFOPOSITION = 180,
		CHATGRIDPOSITION = 0,
		CHATVIEWHEIGHT = 390,
	}
}
