/*
 * Counts for likes and superlikes; a key missing from the JSON leaves its int at 0.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebUserLimitsInfo
	{
		[JsonProperty("like")]
		public int Like { get; set; }

		[JsonProperty("superlike")]
		public int Superlike { get; set; }
	}
}
