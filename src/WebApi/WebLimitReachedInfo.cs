using System;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebLimitReachedInfo
	{
		/// <summary>
		/// UTC time at which the quota is available again.
		/// </summary>
		[JsonProperty("resetAt"), JsonRequired]
		public DateTime ResetAt { get; set; }
	}
}
