using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebTimelineInfo
	{
		/// <summary>
		/// True when the viewer checked in at the same place.
		/// </summary>
		[JsonProperty("isCommonCheckIn")]
		public bool IsCommonCheckIn { get; set; }
	}
}
