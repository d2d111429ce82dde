/*
 * A user's public profile as sent by the API, in which the first picture counts as the main one.
 * The MainPicture properties return that picture's URL for each size. They give null when there
 * are no pictures or when the first entry or that size is missing. Serialize and Deserialize pass
 * the profile to and from JSON through Json.NET.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebProfile
	{
		[JsonProperty("userId"), JsonRequired]
		public string UserUUID { get; set; }

		[JsonProperty("firstName")]
		public string FirstName { get; set; }

		[JsonProperty("biography")]
		public string Biography { get; set; }

		[JsonProperty("gender")]
		public string Gender { get; set; }

		[JsonProperty("age")]
		public int Age { get; set; }

		[JsonProperty("pictures")]
		public WebImage[] Pictures { get; set; }

		public string MainPictureThumbnailUrl
		{
			get
			{
				// Only Pictures[0] is checked, so a null first entry gives null even when later
				// pictures exist.
				return Pictures == null || Pictures.Length == 0 || Pictures[0] == null
					? null 
					: Pictures[0].ThumbnailUrl;
			}
		}

		public string MainPictureFullscreenUrl
		{
			get
			{
				return Pictures == null || Pictures.Length == 0 || Pictures[0] == null
					? null 
					: Pictures[0].FullscreenUrl;
			}
		}

		public string MainPictureOriginalUrl
		{
			get
			{
				return Pictures == null || Pictures.Length == 0 || Pictures[0] == null
					? null 
					: Pictures[0].OriginalUrl;
			}
		}

		[JsonProperty("work")]
		public WebProfileWork Work { get; set; }

		[JsonProperty("education")]
		public WebProfileEducation Education { get; set; }

		[JsonProperty("userRating")]
		public WebUserRating UserRating { get; set; }

		[JsonProperty("interests")]
		public WebInterest[] Interests { get; set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		/// <summary>
		/// Throws when userId is missing because it is JsonRequired, and returns null for the JSON
		/// literal null.
		/// </summary>
		public static WebProfile Deserialize(string JsonString)
		{
			return JsonConvert.DeserializeObject<WebProfile>(JsonString);
		}
	}
}
