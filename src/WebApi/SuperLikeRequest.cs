/*
 * Sends a super-like kind as a JSON body with one required string field.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SuperLikeRequest
    {
        public SuperLikeRequest(SuperLikeType type)
        {
            // Enum ToString gives the member name, so the JSON holds text rather than the
            // underlying number.
            SuperLikeType = type.ToString();
        }

        [JsonProperty("superLikeType"), JsonRequired]
        public string SuperLikeType { get; set; }
    }
}
