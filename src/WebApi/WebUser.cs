/*
 * A user record from the API. Ids and timestamps are required. Profile, settings and both progress
 * entries are optional and stay null when the response omits them.
 */
using System;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	using GalviLor;

	[JsonObject(MemberSerialization.OptIn)]
	public class WebUser
	{
		[JsonProperty("id"), JsonRequired]
		public string UUID { get; set; }

		[JsonProperty("facebookUserId")]
		public string FacebookUserID { get; set; }

		[JsonProperty("createdAt"), JsonRequired]
		public DateTime CreatedAt { get; set; }

		[JsonProperty("updatedAt"), JsonRequired]
		public DateTime UpdatedAt { get; set; }

		[JsonProperty("profile")]
		public WebProfile Profile { get; set; }

		[JsonProperty("settings")]
		public WebSettings Settings { get; set; }

		[JsonProperty("profileProgress")]
		public WebProfileProgress ProfileProgress { get; set; }

		[JsonProperty("freeItemsProgress")]
		public WebFreeItemProgress[] FreeItemsProgress { get; set; }
	}
}
