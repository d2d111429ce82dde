/*
 * A check-in as returned by the API, with display helpers computed each time they are read. A
 * check-in refers to a place or an event. Name, GenericPlace and Location all prefer Place and
 * fall back to Event. TimeAndLocation, PublishTime and Time build display text from the timestamps
 * through DateTimeUtils and the localized format strings.
 */
using System;
using Newtonsoft.Json;
using Zalvidor.Resources;
using Zalvidor.Util;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebCheckIn
	{
		[JsonProperty("id"), JsonRequired]
		public string UUID { get; set; }

		[JsonProperty("userId"), JsonRequired]
		public string UserUUID { get; set; }

		[JsonProperty("placeSource")]
		public string PlaceSource { get; set; }

		[JsonProperty("placeId")]
		public string PlaceID { get; set; }

		[JsonProperty("eventId")]
		public string EventID { get; set; }

		[JsonProperty("eventSource")]
		public string EventSource { get; set; }

		[JsonProperty("availableAt"), JsonRequired]
		public DateTime AvailableAt { get; set; }

		[JsonProperty("createdAt"), JsonRequired]
		public DateTime CreatedAt { get; set; }

		[JsonProperty("updatedAt"), JsonRequired]
		public DateTime UpdatedAt { get; set; }

		[JsonProperty("mood")]
		public string MoodID { get; set; }

		[JsonProperty("message")]
		public string Message { get; set; }

		/// <summary>
		/// A null Message is formatted as an empty string inside the format.
		/// </summary>
		public string MessageWithQuotes => string.Format(Strings.ProfileTimelineMessageFormat, Message);

		public string Name
		{
			get
			{
				if (Place != null)
					return Place.Name;
				if (Event != null)
					return Event.Name;
				return string.Empty;
			}
		}

        /// <summary>
        /// Returns a place or an event as a WebPlace, so callers need no branch on which kind is
        /// set.
        /// </summary>
        public WebPlace GenericPlace
        {
            get
            {
                if (Place != null)
                    return Place;
                if (Event != null)
                    return Event;
                return null;
            }
        }
		[JsonProperty("image")]
		public WebImage Image { get; set; }

		[JsonProperty("profile")]
		public WebProfile Profile { get; set; }

		[JsonProperty("place")]
		public WebNormalPlace Place { get; set; }

		[JsonProperty("event")]
		public WebEventPlace Event { get; set; }

	    /// <summary>
	    /// Has no JsonProperty, so with opt-in serialization it is never read from or written to
	    /// JSON and can only be set in code.
	    /// </summary>
	    public WebSuggestedUser SuggestedUser { get; set; }

        [JsonProperty("profileProgress")]
		public WebProfileProgress ProfileProgress { get; set; }

		[JsonProperty("timelineInfo")]
		public WebTimelineInfo TimelineInfo { get; set; }

		public string TimeAndLocation
		{
			get
			{
				var place = Name;
				var date = DateTimeUtils.DescriptionForDaysAgo(CreatedAt);

				// If both the place and the date are empty, control reaches the format call with
				// two empty strings.
				if (string.IsNullOrEmpty(place) && !string.IsNullOrEmpty(date))
				{
					return date;
				}
				else if (!string.IsNullOrEmpty(place) && string.IsNullOrEmpty(date))
				{
					return place;
				}
				else
				{
					return string.Format(Strings.PlaceAndTimeOnTimelineFormat, place, date);
				}
			}
		}

		public string Location
		{
			// Empty, as Name, when the check-in has neither a place nor an event.
			get { return GenericPlace == null ? string.Empty : GenericPlace.Name; }
		}

		public string PublishTime
		{
			get
			{
				// Rounds up: 90 minutes left is 1.5 hours and shows as 2. Once AvailableAt has
				// passed, the value is zero or negative, for example -0.5 hours gives 0.
				var timeLeft = AvailableAt - DateTime.UtcNow;
				var hoursLeft = (int) Math.Ceiling(timeLeft.TotalHours);
				return string.Format(Resources.Strings.ProfileWillBePublishedFormat, hoursLeft);
			}
		}

		public string Time(bool viewerIsOwnerOfCheckin)
		{
			// Non-owners get a time only for check-ins whose CreatedAt date equals today's UTC
			// date, which compares calendar dates rather than a 24-hour span; otherwise the result
			// is null.
			if (viewerIsOwnerOfCheckin || (DateTime.UtcNow.Date - CreatedAt.Date).Days == 0)
			{
				return DateTimeUtils.DescriptionForDaysAgo(CreatedAt);
			}
			else
			{
				return null;
			}
		}
	}
}
