namespace CyviNia.GamerGift.Communication
{
    public static class Constants
    {
        /// <summary>
        /// Every part that talks over this channel must use this same name.
        /// </summary>
        public const string ChannelName = "gamergift";
    }
}
