using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebEventPlace : WebPlace
	{
		/// <summary>
		/// When and where the event is, as display text.
		/// </summary>
		[JsonProperty("timeVenue")]
		public string TimeVenue { get; set; }

		public static WebEventPlace Deserialize(string JsonString)
		{
			return JsonConvert.DeserializeObject<WebEventPlace>(JsonString);
		}
	}
}
