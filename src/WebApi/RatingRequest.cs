/*
 * Request body for rating another user, which turns the Rating enum into the action string the API
 * expects.
 */
using System;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	using ViewModel;

	[JsonObject(MemberSerialization.OptIn)]
	public class RatingRequest
	{
		public RatingRequest(string userUUID, Rating rating, string message)
		{
			UserUUID = userUUID;
			Message = message;

			// Only Like, Dislike and Superlike set Action. Any other Rating value leaves it null,
			// and JsonRequired then makes serialization fail.
			switch (rating)
			{
				case Rating.Like:
					Action = "like";
					break;
				case Rating.Dislike:
					Action = "dislike";
					break;
				case Rating.Superlike:
					Action = "superlike";
					break;
			}
		}

		[JsonProperty("userId"), JsonRequired]
		public string UserUUID { get; set; }

		[JsonProperty("action"), JsonRequired]
		public string Action { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
