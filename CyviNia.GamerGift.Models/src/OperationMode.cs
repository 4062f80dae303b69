using System;

namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// Each mode is its own bit, so one game can combine several; new members need the next unused
    /// power of two.
    /// </summary>
    [Flags]
    public enum OperationMode
    {
        /// <summary>
        /// Zero means no mode set; with Flags it cannot be tested by HasFlag.
        /// </summary>
        None = 0x0,
        /// <summary>
        /// 鼠标按键
        /// </summary>
        MouseKey = 0x1,
        /// <summary>
        /// 触屏
        /// </summary>
        Touch = 0x2,
        /// <summary>
        /// 虚拟按键
        /// </summary>
        VirtualKey = 0x4,
        /// <summary>
        /// 重力感应
        /// </summary>
        GravitySensor = 0x8
    }
}
