/*
 * Models a message read from JSON: its ids, type, optional content and timestamps. It can also
 * embed the sender's and recipient's profiles.
 */
using Newtonsoft.Json;
using System;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebMessage
    {
        /// <summary>
        /// The JSON key "id" maps to UUID.
        /// </summary>
        [JsonProperty("id"), JsonRequired]
        public string UUID { get; set; }

        /// <summary>
        /// Unlike toUserId, the sender id is optional and may be missing.
        /// </summary>
        [JsonProperty("userId")]
        public string UserUUID { get; set; }

        [JsonProperty("toUserId"), JsonRequired]
        public string ToUserUUID { get; set; }

        [JsonProperty("type"), JsonRequired]
        public string Type { get; set; }

        /// <summary>
        /// Content is optional and may be null.
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        [JsonProperty("createdAt"), JsonRequired]
        public DateTime CreatedAt { get; set; }

        [JsonProperty("updatedAt"), JsonRequired]
        public DateTime UpdatedAt { get; set; }

        // Profiles

        [JsonProperty("profile")]
        public WebProfile Profile { get; set; }

        /// <summary>
        /// Both profiles are optional and stay null when the JSON leaves them out.
        /// </summary>
        [JsonProperty("toProfile")]
        public WebProfile ToProfile { get; set; }
    }
}
