/*
 * Holds an iOS receipt string under the required JSON key "receipt".
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
    [JsonObject(MemberSerialization.OptIn)]
    public class WebIOSReceipt
    {
        /// <summary>
        /// The parameterless constructor lets the deserializer create an instance and then set
        /// Receipt.
        /// </summary>
        public WebIOSReceipt()
        {
        }

        public WebIOSReceipt(string receipt)
        {
            Receipt = receipt;
        }

        [JsonProperty("receipt"), JsonRequired]
        public string Receipt { get; set; }
    }
}
