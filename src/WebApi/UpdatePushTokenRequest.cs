/*
 * Request body carrying a new registration token; unlike the one in LoginRequest, it is not marked
 * required.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class UpdatePushTokenRequest
	{
		public UpdatePushTokenRequest(string registrationToken)
		{
			RegistrationToken = registrationToken;
		}

		[JsonProperty("registrationToken")]
		public string RegistrationToken { get; set; } 
	}
}
