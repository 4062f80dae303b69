using System;

namespace CyviNia.GamerGift.Models.Request
{
    /// <summary>
    /// Each kind is one bit, so a filter can request several kinds at once, e.g. 1|2 = 3 for web
    /// and client games.
    /// </summary>
    [Flags]
    public enum GameTypeFilter
    {
        /// <summary>
        /// Zero sets no kind bit.
        /// </summary>
        None = 0,

        /// <summary>
        /// 网页游戏
        /// </summary>
        WebGame = 1 << 0,

        /// <summary>
        /// 客户端游戏
        /// </summary>
        ClientGame = 1 << 1,

        /// <summary>
        /// HoloLens游戏
        /// </summary>
        HololensGame = 1 << 2,

        /// <summary>
        /// VR游戏
        /// </summary>
        VirtualRealityGame = 1 << 3
    }
}
