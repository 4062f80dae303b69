/*
 * Defines one compile-time channel name constant shared across this namespace.
 */
namespace CyviNia.GamerGift.Communication
{
    public static class Constants
    {
        public const string ChannelName = "gamergift";
    }
}
