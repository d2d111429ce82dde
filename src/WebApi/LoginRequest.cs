/*
 * Login request body that pairs a Facebook access token with a registration token. The constructor
 * also takes a DeviceInfo snapshot of the current device at that moment.
 */
using Newtonsoft.Json;
using GalviLor;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class LoginRequest
	{
		public LoginRequest(string facebookAccessToken, string registrationToken)
		{
			FacebookAccessToken = facebookAccessToken;
			DeviceInfo = new DeviceInfo();
			RegistrationToken = registrationToken;
		}

		/// <summary>
		/// JsonRequired makes Json.NET throw when serializing a request whose token is null.
		/// </summary>
		[JsonProperty("facebookAccessToken"), JsonRequired]
		public string FacebookAccessToken { get; set; }

		[JsonProperty("deviceInfo")]
		public DeviceInfo DeviceInfo { get; set; }

		[JsonProperty("registrationToken")]
		public string RegistrationToken { get; set; } 
	}
}
