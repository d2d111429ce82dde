using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Daily like and super-like quotas, for subscribers and for everyone else.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebItemLimitsInfo
	{
		[JsonProperty("subscribers")]
		public WebUserLimitsInfo Subscribers { get; set; }

		[JsonProperty("nonSubscribers")]
		public WebUserLimitsInfo NonSubscribers { get; set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static WebItemLimitsInfo Deserialize(string JsonString)
		{
			return JsonConvert.DeserializeObject<WebItemLimitsInfo>(JsonString);
		}
	}
}
