/*
 * Carries a payment status code read from JSON, alongside the ResultBase fields.
 */
using Newtonsoft.Json;

namespace CyviNia.GamerGift.Models
{
    [JsonObject]
    public class CheckPayStatusResult : ResultBase
    {
        public int PayStatus { get; set; }
    }
}
