using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// A timeline shown one check-in at a time; CheckIn is null when nothing is left.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebSlideshowTimeline
	{
		[JsonProperty("timelineMetadata")]
		public WebTimelineMetadata TimelineMetadata { get; set; }

		[JsonProperty("checkIn")]
		public WebCheckIn CheckIn { get; set; }
	}
}
