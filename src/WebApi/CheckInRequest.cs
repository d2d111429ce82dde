/*
 * Holds a check-in to send to the web API as JSON. Opt-in serialization writes only the attributed
 * properties, under their camel-case keys.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class CheckInRequest
	{
		public CheckInRequest(string placeSource, string placeID, string eventSource,
			string eventID, string moodID, string message,
			string thumbnailImageUUID, string fullscreenImageUUID, string originalImageUUID)
		{
			PlaceSource = placeSource;
			PlaceID = placeID;
			MoodID = moodID;
			Message = message;
			EventID = eventID;
			EventSource = eventSource;

			// An image object is built only when at least one of the three UUIDs is given, so with
			// all three null Image stays null. Any UUID that is null leaves that size unset in
			// WebImage.FromUUIDs.
			if (thumbnailImageUUID != null || fullscreenImageUUID != null || originalImageUUID != null)
			{
				Image = WebImage.FromUUIDs(thumbnailImageUUID, fullscreenImageUUID, originalImageUUID);
			}
		}

		[JsonProperty("placeSource")]
		public string PlaceSource { get; set; }

		[JsonProperty("placeId")]
		public string PlaceID { get; set; }

		[JsonProperty("eventId")]
		public string EventID { get; set; }

		[JsonProperty("eventSource")]
		public string EventSource { get; set; }

		[JsonProperty("mood")]
		public string MoodID { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }

		[JsonProperty("image")]
		public WebImage Image { get; set; }
	}
}
