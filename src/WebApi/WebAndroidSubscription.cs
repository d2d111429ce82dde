/*
 * A user's Android subscription as returned by UpdateSubscriptionAndroid, including when it
 * expires.
 */
using Newtonsoft.Json;
using System;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebAndroidSubscription
    {
        /// <summary>
        /// Because of JsonRequired, a reply without userId or expiresAt throws on deserialization;
        /// subscriptionId may be missing.
        /// </summary>
        [JsonProperty("userId"), JsonRequired]
        public string UserUUID { get; set; }

        [JsonProperty("subscriptionId")]
        public string SubscriptionID { get; set; }

        [JsonProperty("expiresAt"), JsonRequired]
        public DateTime ExpiresAt { get; set; }
    }
}
