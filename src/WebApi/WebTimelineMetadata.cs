using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Badge counts of the liked and the heroes ("helden") timelines.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebTimelineMetadata
	{
		[JsonProperty("likedCount")]
		public int LikedCount { get; set; }

		[JsonProperty("heldenCount")]
		public int HeldenCount { get; set; }
	}
}
