namespace CyviNia.GamerGift.Models.Request
{
    public enum FeedbackType
    {
        /// <summary>
        /// Zero is the default of an unassigned value, so it marks no category chosen.
        /// </summary>
        None = 0,

        //网页端
        /// <summary>
        /// 打不开
        /// </summary>
        CanNotOpen = 1,

        /// <summary>
        /// 操作不正确
        /// </summary>
        BadOperation = 2,

        /// <summary>
        /// Values are explicit; keep existing numbers when adding categories.
        /// </summary>
        Other = 3,

        /// <summary>
        /// 侵权反馈
        /// </summary>
        Copyright = 4,


        //网站端
        /// <summary>
        /// 意见反馈（网站）
        /// </summary>
        GlobalFeedback = 5
    }
}
