using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Place nearby with a user who is there; PotentialMatches counts that user too.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebSuggestedPlace
	{
		[JsonProperty("place")]
		public WebNormalPlace Place { get; set; }

		[JsonProperty("profile")]
		public WebProfile Profile { get; set; }

		[JsonProperty("potentialMatches")]
		public int PotentialMatches { get; set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static WebSuggestedPlace Deserialize(string JsonString)
		{
			return JsonConvert.DeserializeObject<WebSuggestedPlace>(JsonString);
		}
	}
}
