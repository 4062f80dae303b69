namespace CyviNia.GamerGift.Models
{
    /// <summary>
    /// Main is 0, so an unset value defaults to the main poster.
    /// </summary>
    public enum PosterType
    {
        /// <summary>
        /// 主添加原件
        /// </summary>
        Main,
        /// <summary>
        /// 配置原件
        /// </summary>
        Sub
    }
}
