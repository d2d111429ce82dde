using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// How many free items of one type the user has used.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebFreeItemProgress
	{
		[JsonProperty("type")]
		public string Type { get; set; }

		[JsonProperty("used")]
		public int Used { get; set; }
	}
}
