namespace GlobalDef
{
    public enum BuildType
    {
        /// <summary>
        /// Zero means no building; TowerBase is 5.
        /// </summary>
        None = 0, // 无
        Parclose, // 车障
        Barrack,  // 兵站
        Gate,     // 城门
        Castle,   // 城堡
        TowerBase,// 箭塔基础
    }
}
