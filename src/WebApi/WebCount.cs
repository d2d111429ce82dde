/*
 * Reads a JSON object whose integer "count" field must be present.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebCount
    {
        [JsonProperty("count"), JsonRequired]
        public int Count { get; set; }
    }
}
