using System.Security.Cryptography;
using System.Text;

namespace CyviNia.GamerGift.Utils
{
    public static class HashHelper
    {
        /// <summary>
        /// The MD5 of the three texts joined in the order given (a null counts as empty), over
        /// UTF-8, as 32 lowercase hex digits.
        /// </summary>
        public static string GenerateMd5Hash(string first, string second, string third)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(first + second + third));
                var builder = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }
                return builder.ToString();
            }
        }
    }
}
