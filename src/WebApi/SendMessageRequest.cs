/*
 * Wraps message text as a JSON body whose single "content" field must be present and not null.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SendMessageRequest
    {
        public SendMessageRequest(string content)
        {
            Content = content;
        }

        [JsonProperty("content"), JsonRequired]
        public string Content { get; set; }
    }
}
