/*
 * Supplies the notification contract that the location tracker uses. Subclasses implement
 * scheduling and cancelling of system notifications, while the shared helpers fill localized
 * format strings with place and profile names. A missing place or profile, at any level of the
 * chain, becomes an empty name in the text.
 */
using System;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.WebApi;

namespace Zalvidor.Services
{
	public abstract class ISystemNotificationService
	{
		public const string KEY_NOTIFICATION_ID = "notification_id";
		/// <summary>
		/// These identifiers tell notification kinds apart; the location service schedules with
		/// InterestingLocationNotificationId (5).
		/// </summary>
		public const int MatchNotificationId = 1;
		public const int UnMatchNotificationId = 2;
		public const int ChatNotificationId = 3;
		public const int TimelineAppearanceNotificationId = 4;
		public const int InterestingLocationNotificationId = 5;

		public abstract void ScheduleSystemNotification(
			string title, string message, string pictureUrl, string notificationTag,
			int notificationId, SystemNotificationAction? action = default(SystemNotificationAction?), int delay = 0);

		public abstract void CancelScheduledSystemNotification();

		public string GetLocationNotificationTitle(WebSuggestedPlace suggestedPlace)
		{
			var textFormat = Strings.LocationNotificationTitleTextFormat;
			var placeName = suggestedPlace?.Place?.Name ?? "";
			return string.Format(textFormat, placeName);
		}

		public string GetLocationNotificationMessage(Profile profile, WebSuggestedPlace suggestedPlace)
		{
			var messageTexts = new[] {
				Strings.LocationNotification01TextFormat,
				Strings.LocationNotification02TextFormat,
				Strings.LocationNotification03TextFormat,
				Strings.LocationNotification04TextFormat,
				Strings.LocationNotification05TextFormat,
				Strings.LocationNotification06TextFormat,
				Strings.LocationNotification07TextFormat,
				Strings.LocationNotification08TextFormat
			};
			var profileFirstName = profile?.FirstName ?? "";
			var placeName = suggestedPlace?.Place?.Name ?? "";
			var fellaFirstName = suggestedPlace?.Profile?.FirstName ?? "";
			// A new Random on each call picks one of the eight formats. Each format gets the
			// profile first name as {0}, the place name as {1} and the suggested profile's first
			// name as {2}.
			var randomIndex = new Random().Next(messageTexts.Length);
			var messageTextFormat = messageTexts[randomIndex];
			return string.Format(messageTextFormat, profileFirstName, placeName, fellaFirstName);
		}

		public string GetTimelineAppearanceNotificationMessage(string name, int count)
		{
			// A count of zero selects the first format and any other count selects the second;
			// both get name as {0} and count as {1}.
			return string.Format(
				count == 0 ? 
					Strings.TimelineAppearanceNotificationTextFormat:
					Strings.TimelineAppearancesNotificationTextFormat, 
				name, count);
        }
	}
}
