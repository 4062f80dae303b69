using System;
using System.Configuration;
using System.Reflection;

namespace CyviNia.GamerGift.Services
{
    /// <summary>
    /// Values every request of GameService and UserService reads. ServerAddress and OemKey come
    /// from the program's appSettings, and a caller may set them.
    /// </summary>
    public static class Constants
    {
        public static string ServerAddress { get; set; } = ConfigurationManager.AppSettings["ServerAddress"];

        /// <summary>
        /// Null when appSettings has no "OemKey"; GetMyGameListAsync then reads oem.txt.
        /// </summary>
        public static string OemKey { get; set; } = ConfigurationManager.AppSettings["OemKey"];

        /// <summary>
        /// The running program's version; null when there is no entry assembly.
        /// </summary>
        public static string ClientVersion { get; } = Assembly.GetEntryAssembly()?.GetName().Version.ToString();

        public static TimeSpan HttpTimeout { get; } = TimeSpan.FromSeconds(10);
    }
}
