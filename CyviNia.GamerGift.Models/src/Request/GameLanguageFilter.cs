/*
 * Bit flags for filtering games by language, with Chinese as the only language defined.
 */
using System;

namespace CyviNia.GamerGift.Models.Request
{
    /// <summary>
    /// Members combine bitwise, so each new member needs its own bit.
    /// </summary>
    [Flags]
    public enum GameLanguageFilter
    {
        None = 0,

        /// <summary>
        /// 中文
        /// </summary>
        Chinese = 1 << 0
    }
}
