using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Result of rating a user. A non-null ItemLimitReachedInfo means the quota was hit and the
	/// rating was not applied.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebRatingAction
	{
		[JsonProperty("rating")]
		public WebUserRating Rating { get; set; }

		[JsonProperty("itemLimitReachedInfo")]
		public WebLimitReachedInfo ItemLimitReachedInfo { get; set; }
	}
}
