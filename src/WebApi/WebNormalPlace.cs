using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebNormalPlace : WebPlace
	{
		/// <summary>
		/// Above zero, checking in here from afar is a paid remote check-in.
		/// </summary>
		[JsonProperty("costs")]
		public int Costs { get; set; }

		public static WebNormalPlace Deserialize(string JsonString)
		{
			return JsonConvert.DeserializeObject<WebNormalPlace>(JsonString);
		}
	}
}
