/*
 * Describes an iOS subscription read from JSON: owner id, receipt, sandbox flag and expiry time.
 * Each of the four fields must be present, or deserialization throws.
 */
using Newtonsoft.Json;
using System;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebIOSSubscription
    {
        public WebIOSSubscription()
        {
        }

        /// <summary>
        /// The JSON key "userId" maps to UserUUID.
        /// </summary>
        [JsonProperty("userId"), JsonRequired]
        public string UserUUID { get; set; }

        [JsonProperty("receipt"), JsonRequired]
        public string Receipt { get; set; }

        [JsonProperty("sandbox"), JsonRequired]
        public bool Sandbox { get; set; }

        [JsonProperty("expiresAt"), JsonRequired]
        public DateTime ExpiresAt { get; set; }

        /// <summary>
        /// Returns all four values on one bracketed line, including the full receipt text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[WebIOSSubscription: UserUUID={0}, Receipt={1}, Sandbox={2}, ExpiresAt={3}]", UserUUID, Receipt, Sandbox, ExpiresAt);
        }
    }
}
