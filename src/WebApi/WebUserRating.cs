/*
 * One user's rating of another, with flags for mutual and super-liked, plus JSON helpers in both
 * directions. Here Rating is a boolean, unlike the three-way action in RatingRequest. Booleans and
 * dates missing from the JSON take their default values.
 */
using System;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebUserRating
	{
		[JsonProperty("userId"), JsonRequired]
		public string UserUUID { get; set; }

		[JsonProperty("ratedUserId"), JsonRequired]
		public string RatedUserUUID { get; set; }

		[JsonProperty("rating")]
		public bool Rating { get; set; }

		[JsonProperty("isMutual")]
		public bool IsMutual { get; set; }

		[JsonProperty("createdAt")]
		public DateTime CreatedAt { get; set; }

		[JsonProperty("updatedAt")]
		public DateTime UpdatedAt { get; set; }

		[JsonProperty("superLiked")]
		public bool SuperLiked { get; set; }

		/// <summary>
		/// Throws when either user id is null, since both are JsonRequired.
		/// </summary>
		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static WebUserRating Deserialize(string JsonString)
		{
			return JsonConvert.DeserializeObject<WebUserRating>(JsonString);
		}
	}
}
