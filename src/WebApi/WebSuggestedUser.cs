using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebSuggestedUser
    {
        /// <summary>
        /// The user's id from whose suggested user was created.
        /// </summary>
        [JsonProperty("userId"), JsonRequired]
        public string UserUUID { get; set; }

        /// <summary>
        /// The suggested user's id.
        /// </summary>
        [JsonProperty("suggestedUserId"), JsonRequired]
        public string SuggestedUserUUID { get; set; }

        /// <summary>
        /// The suggested user's version.
        /// </summary>
        [JsonProperty("version")]
        public long Version { get; set; }
        
        /// <summary>
        /// The score of the <seealso cref="SuggestedUserUUID"/> according to the user <seealso cref="UserUUID"/>.
        /// </summary>
        [JsonProperty("score"), JsonRequired]
        public float Score { get; set; }

        /// <summary>
        /// These three fields are optional and stay null when the suggestion has no such basis.
        /// </summary>
        [JsonProperty("basedOnSuggestedPlaceType")]
        public string BasedOnSuggestedPlaceType { get; set; }

        [JsonProperty("basedOnParentPlaceType")]
        public string BasedOnParentPlaceType { get; set; }

        /// <summary>
        /// Suggested users are matched by the ids above; Version defaults to zero when the server
        /// omits it.
        /// </summary>
        [JsonProperty("basedOnCheckInId")]
        public string BasedOnCheckInId { get; set; }
    }
}
