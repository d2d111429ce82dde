/*
 * Reads the required "effectiveAt" timestamp of a subscription activation from JSON.
 */
using Newtonsoft.Json;
using System;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebSubscriptionActivation
    {
        [JsonProperty("effectiveAt"), JsonRequired]
        public DateTime EffectiveAt { get; set; }
    }
}
