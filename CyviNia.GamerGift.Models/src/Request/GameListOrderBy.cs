namespace CyviNia.GamerGift.Models.Request
{
    /// <summary>
    /// 游戏列表排序方式枚举
    /// </summary>
    public enum GameListOrderBy
    {
        /// <summary>
        /// 创建时间正序
        /// </summary>
        CreateTime = 1,

        /// <summary>
        /// 创建时间倒序
        /// </summary>
        CreateTimeDescending = 2,

        /// <summary>
        /// 热度正序
        /// </summary>
        Heat = 3,

        /// <summary>
        /// 热度倒序
        /// </summary>
        HeatDescending = 4,
    }
}
