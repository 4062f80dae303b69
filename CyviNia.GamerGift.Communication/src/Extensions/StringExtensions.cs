namespace CyviNia.GamerGift.Extensions
{
    using System;
    using System.Text;

    public static class StringExtensions
    {
        /// <summary>
        /// UTF-8 text to Base64.
        /// </summary>
        public static string Base64Encode(this string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// Base64 back to UTF-8 text; text that is not Base64 throws FormatException.
        /// </summary>
        public static string Base64Decode(this string base64) => Encoding.UTF8.GetString(Convert.FromBase64String(base64));
    }
}
