/*
 * Friend list kinds: FriendList at 0 and InviteList at 1.
 */
namespace GlobalDef
{
    public enum FriendType
    {
        FriendList=0,
        InviteList,
    }
}
