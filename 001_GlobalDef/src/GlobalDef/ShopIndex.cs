namespace GlobalDef
{
    public enum ShopIndex
    {
        /// <summary>
        /// COUNT is 2.
        /// </summary>
        SHORTMSG = 0,
        PREFERENTIAL,
        COUNT
    }
}
