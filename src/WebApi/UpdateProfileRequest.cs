/*
 * Profile update body in which only the Facebook access token is required. Biography and photo ids
 * default to null when the constructor is called without them.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class UpdateProfileRequest
	{
		public UpdateProfileRequest(string facebookAccessToken, string biography = null, string[] photoIds = null)
		{
			FacebookAccessToken = facebookAccessToken;
			FacebookPhotoIds = photoIds;
			Biography = biography;
		}

		[JsonProperty("facebookAccessToken"), JsonRequired]
		public string FacebookAccessToken { get; set; }

		[JsonProperty("facebookPhotoIds")]
		public string[] FacebookPhotoIds { get; set; }

		[JsonProperty("biography")]
		public string Biography { get; set; }
	}
}
