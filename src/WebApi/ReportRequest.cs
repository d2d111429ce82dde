/*
 * Carries a report's type and optional description as a JSON body. Opt-in serialization writes
 * only the two attributed properties.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ReportRequest
    {
        public ReportRequest(string type, string description)
        {
            Type = type;
            Description = description;
        }

        /// <summary>
        /// A missing or null "type" throws when reading or writing JSON, while "description" may be
        /// absent.
        /// </summary>
        [JsonProperty("type"), JsonRequired]
        public string Type { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
