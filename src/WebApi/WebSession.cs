/*
 * A session returned by the API, holding the access and refresh tokens, device info and the user.
 * Id, user id and both timestamps are required, so a response that lacks any of them fails to
 * deserialize.
 */
using System;
using Newtonsoft.Json;
using GalviLor;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebSession
	{
		[JsonProperty("id"), JsonRequired]
		public string UUID { get; set; }

		[JsonProperty("userId"), JsonRequired]
		public string UserUUID { get; set; }

		[JsonProperty("deviceInfo")]
		public DeviceInfo DeviceInfo{ get; set; }

		[JsonProperty("refreshToken")]
		public string RefreshToken { get; set; }

		[JsonProperty("accessToken")]
		public string AccessToken { get; set; }

		[JsonProperty("createdAt"), JsonRequired]
		public DateTime CreatedAt { get; set; }

		[JsonProperty("updatedAt"), JsonRequired]
		public DateTime UpdatedAt { get; set; }

		[JsonProperty("user")]
		public WebUser User { get; set; }
	}
}
