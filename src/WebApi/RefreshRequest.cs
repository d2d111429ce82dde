/*
 * Request body carrying a refresh token; JsonRequired makes serialization fail if the token is
 * null.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class RefreshRequest
	{
		public RefreshRequest(string refreshToken)
		{
			RefreshToken = refreshToken;
		}

		[JsonProperty("refreshToken"), JsonRequired]
		public string RefreshToken { get; set; } 
	}
}
