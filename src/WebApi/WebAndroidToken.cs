/*
 * A JSON body pairing a subscription id with its token. The constructor sets both values.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebAndroidToken
    {
        public WebAndroidToken(string subscriptionID, string token)
        {
            SubscriptionID = subscriptionID;
            Token = token;
        }

        /// <summary>
        /// Because of JsonRequired, serializing with a null id or token throws instead of writing
        /// null.
        /// </summary>
        [JsonProperty("subscriptionId"), JsonRequired]
        public string SubscriptionID { get; set; }

        [JsonProperty("token"), JsonRequired]
        public string Token { get; set; }
    }
}
