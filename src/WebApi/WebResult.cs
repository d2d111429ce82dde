/*
 * A generic envelope whose "result" field is read as T. When that field is missing, Result keeps
 * the default value of T.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebResult<T>
    {
        [JsonProperty("result")]
        public T Result { get; set; }
    }
}
