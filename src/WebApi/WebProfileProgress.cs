/*
 * Holds a profile's check-in count for the last month and a score. Both integers must appear in
 * the JSON.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebProfileProgress
    {
        [JsonProperty("checkInsLastMonth"), JsonRequired]
        public int CheckInsLastMonth { get; set; }

        [JsonProperty("score"), JsonRequired]
        public int Score { get; set; }
    }
}
