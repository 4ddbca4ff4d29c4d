namespace GlobalDef
{
    public enum ShopIndex
    {
        /// <summary>
        /// COUNT is 2.
        /// </summary>
        SHORTMSG = 0,
        PREFERENTIAL,
        COUNT,

        // shop kinds as GetShopKind returns them (see ShopKind)
        Shopfirst = SHORTMSG,
        Thirdparty = PREFERENTIAL,
        Overseas = 2,
    }
}
