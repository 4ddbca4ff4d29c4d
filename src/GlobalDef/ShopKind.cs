/*
 * Numbers three shop kinds from zero, with platform-named aliases sharing their values.
 */
namespace GlobalDef
{
    public enum ShopKind
    {
        /// <summary>
        /// COUNT is 3.
        /// </summary>
        SHOTMSG_ONLY = 0,
        THIRDPARTY_ONLY,
        ALL,
        COUNT,

        /// <summary>
        /// PHONE is 0, IOS 1 and OP 2.
        /// </summary>
        PHONE = SHOTMSG_ONLY,
        IOS = THIRDPARTY_ONLY,
        OP = ALL,
    }
}
