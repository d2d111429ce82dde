/*
 * The JSON reply for the event calls; the event places come from the "results" key.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// OptIn means only members marked with JsonProperty are read or written.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class EventsResponse
	{
		[JsonProperty("results")]
		public WebEventPlace[] Results { get; set; }
	}
}
