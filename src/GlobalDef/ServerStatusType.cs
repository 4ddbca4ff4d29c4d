/*
 * Enum values run 0 to 3, one below the status numbers listed in the comment.
 */
namespace GlobalDef
{
    //状态类型(1维护,2新服,3推荐,4火爆)
    public enum ServerStatusType
    {
        SERVERTYPEMOTIFY=0,
        SERVERTYPENEW,		//2
        SERVERTYPEGOOD,		//3
        SERVERTYPEHOT,		//4
    }
}
