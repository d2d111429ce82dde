using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// One page of a timeline shown as a list.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebListTimeline
	{
		[JsonProperty("timelineMetadata")]
		public WebTimelineMetadata TimelineMetadata { get; set; }

		[JsonProperty("checkIns")]
		public WebCheckIn[] CheckIns { get; set; }

		[JsonProperty("nextPageToken")]
		public string NextPageToken { get; set; }
	}
}
