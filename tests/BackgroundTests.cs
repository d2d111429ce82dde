/*
 * Exercises the app's work without a screen against the backend replacement: push notifications
 * and the push token, location tracking and its upload rules, the alarm-driven suggestion of a
 * newly visited place, tracking on boot and after the permission answer, Facebook profile changes
 * and the refresh of an expiring access token. Most tests call Start to log the same member in
 * with the screens shown and an empty shade, drive the phone through Run commands, then read
 * results from the phone's IDB through Db or from the backend's session and member records through
 * Session and Me. Every test shares one fixture, so a changed time zone, permission, token
 * lifetime or profile is put back in finally.
 */
using System;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Firebase.Iid;
using Firebase.Messaging;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xunit;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The app's jobs without a screen on the phone: push messages and token, location tracking, the
	/// interesting-place suggestion, boot, Facebook profile changes and the access-token refresh; then
	/// LocationService's rules.
	/// </summary>
	[Collection("app")]
	public class BackgroundTests
	{
		readonly AppFixture _app;

		public BackgroundTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void PushMessagesNotifyAndInTheBackgroundATapOpensTheChat()
		{
			var me = Start();
			var lars = _app.Other("fb-token-lars");
			// The two members like each other first, so the later message comes from a match.
			lars.Rate(me, "like");
			_app.Await(() => _app.Locate<IWebApi>().RateUser(Rating.Like, lars.UserUUID, null));
			// Pushed while the app is in front; the arguments give a first name and a count, and
			// the shown text names the first and counts the others.
			_app.Run("push type=timeline_appearances 'args=[\"Anna\",2]'");
			Assert.Contains("Je stond op de tijdlijn van Anna en 2 anderen", _app.Run("screen"));
			_app.Run("notification 1");

			_app.Run("back");
			try
			{
				lars.Send(HttpMethod.Post, "users/" + me + "/messages", new { content = "Zin in een biertje?" });
				// A push whose arguments cannot be read must show nothing, so the shade then holds
				// only the message notification.
				_app.Run("push type=timeline_appearances args=oops");
				var shade = _app.Run("screen");
				Assert.Contains("Lars heeft je een bericht gestuurd", shade);
				Assert.DoesNotContain("tijdlijn", shade);

				_app.Run("notification 1");
				var chat = _app.Run("screen");
				Assert.Contains("== ChatActivity", chat);
				Assert.Contains("Zin in een biertje?", chat);
				_app.Run("back");
			}
			finally
			{
				_app.Run("launch");
			}
		}

		[Fact]
		public void NewPushTokenGoesWithTheSessionAndSubscribesTheTopics()
		{
			Start();
			var token = "fcm-" + Guid.NewGuid().ToString("N");
			// Sets the device token and delivers it as new; after a short wait both the controller
			// and the backend session must hold it.
			_app.Phone.Invoke(() =>
			{
				FirebaseInstanceId.DeviceToken = token;
				FirebaseInstanceId.DeliverNewToken();
				return 0;
			});
			_app.Run("wait 1");

			Assert.Equal(token, _app.Locate<UserController>().PushToken);
			Assert.Equal(token, Session().PushToken);
			Assert.Contains("global", FirebaseMessaging.SubscribedTopics);
			Assert.Contains("release", FirebaseMessaging.SubscribedTopics);
		}

		[Fact]
		public void TrackingSendsMovesToTheServerAndDropsAFixAtZero()
		{
			Start();
			Assert.True(_app.Locate<LocationService>().Geolocator.IsListening);
			// The last upload is set ten minutes back so the five-minute upload limit cannot hold
			// this move back.
			UploadedLongAgo();

			_app.Run("location 52.3400 4.8700");
			Assert.Equal(52.34, Me().Lat);

			UploadedLongAgo();
			// A fix at 0, 0 is dropped: neither the backend nor the service's current position
			// moves from 52.34.
			_app.Run("location 0 0");
			Assert.Equal(52.34, Me().Lat);
			Assert.Equal(52.34, _app.Locate<LocationService>().CurrentPosition.Latitude);
		}

		[Fact]
		public void StayAtANewPlaceSuggestsItAfterTheDelayAndCheckInOffersItEarlierToday()
		{
			Start();
			ResetSuggestions();
			_app.Run("location 52.4200 4.9500");
			// Staying at a new place schedules exactly one alarm, due 29 to 30 minutes after the
			// elapsed-realtime clock read here, between 1,740,000 and 1,800,000 ms.
			var alarm = _app.Phone.Invoke(() => DeviceRuntime.Alarms.Single());
			Assert.InRange(alarm.DueElapsedMillis - _app.Phone.Invoke(() => Android.OS.SystemClock.ElapsedRealtime()), 29 * 60000, 30 * 60000);

			FireAlarm();
			var place = _app.Locate<LocationService>().GetLastNotificationSuggestedPlace().Place.Name;
			Assert.Contains(place, _app.Run("screen").Split('\n').Single(l => l.StartsWith("-- notification")));

			_app.Run("notification 1");
			var checkIn = _app.Run("screen");
			Assert.Contains("== CheckInActivity", checkIn);
			Assert.Contains(Strings.CheckInPlacesHeaderEarlierToday, checkIn);
			Assert.Contains(place, checkIn);
			_app.Run("back");
		}

		[Fact]
		public void BootAndThePermissionAnswerStartTrackingOnlyWhenLocationIsAllowed()
		{
			Start();
			var location = _app.Locate<LocationService>();
			try
			{
				_app.Await(() => location.StopTrackingAsync());
				_app.Phone.Invoke(() => PermissionsImplementation.DeviceGrantsLocation = false);
				_app.Run("boot");
				Assert.False(location.Geolocator.IsListening);

				_app.Phone.Invoke(() => PermissionsImplementation.DeviceGrantsLocation = true);
				_app.Run("boot");
				// A grant on the device is not enough for boot here; tracking starts once the
				// permission request is answered, and from then on a boot restarts it.
				Assert.False(location.Geolocator.IsListening);
				_app.Phone.Invoke(() => PermissionsImplementation.Current.RequestPermissionsAsync(Permission.Location));
				_app.Run("wait 1");
				Assert.True(location.Geolocator.IsListening);

				_app.Await(() => location.StopTrackingAsync());
				_app.Run("boot");
				Assert.True(location.Geolocator.IsListening);
			}
			finally
			{
				_app.Phone.Invoke(() => PermissionsImplementation.DeviceGrantsLocation = true);
			}
		}

		[Fact]
		public void AskingForLocationOnlyTheFirstTimeAnswersFalseAfterADenial()
		{
			Start();
			try
			{
				_app.Phone.Invoke(() => PermissionsImplementation.DeviceGrantsLocation = false);
				_app.Phone.Invoke(() => PermissionsImplementation.Current.RequestPermissionsAsync(Permission.Location));
				_app.Run("wait 1");
				var asked = new TaskCompletionSource<bool>();
				// After the earlier denial this request resolves the task with false; the
				// five-second wait keeps a task that never completes from hanging the test.
				_app.Phone.Invoke(() => { new SettingsViewModel().TriggerAskPermissionForLocation(asked); return 0; });
				Assert.True(asked.Task.Wait(TimeSpan.FromSeconds(5)));
				Assert.False(asked.Task.Result);
			}
			finally
			{
				_app.Phone.Invoke(() => PermissionsImplementation.DeviceGrantsLocation = true);
				_app.Phone.Invoke(() => PermissionsImplementation.Current.RequestPermissionsAsync(Permission.Location));
				_app.Run("wait 1");
			}
		}

		[Fact]
		public void FacebookProfileChangeIsSentAndShownOnTheOwnProfile()
		{
			Start();
			// Work is the backend member's own list and is changed in place, so finally puts the
			// old entry back.
			var work = Me().Account.Work;
			var old = work[0];
			try
			{
				// On Facebook, Fleur changes her job and her name.
				work[0] = old with { Position = "Wijnimporteur" };
				_app.Run("facebook-profile 'Floor Bos'");
				_app.Run("wait 1");
				_app.Run("tap tab_layout 3");
				Assert.Contains("Wijnimporteur", _app.Run("screen"));
				Assert.Equal("Floor", _app.Locate<UserController>().CurrentProfile.FirstName);
				Assert.False(_app.Locate<UserController>().CurrentUser.FacebookUpdateRequired);
			}
			finally
			{
				work[0] = old;
				_app.Run("facebook-profile 'Fleur Bos'");
				_app.Run("tap tab_layout 1");
			}
		}

		[Fact]
		public void NearExpiryTokenIsRefreshedOnceForCallsMadeTogetherAndARefusedRefreshFailsThem()
		{
			var refreshes = 0;
			// Counts backend requests to the refresh route through the ASP.NET Core hosting
			// request-duration metric, which records one measurement per request tagged with its
			// route; the callback can run on several request threads, hence Interlocked.
			using var listener = new MeterListener();
			listener.InstrumentPublished = (instrument, l) =>
			{
				if (instrument.Meter.Name == "Microsoft.AspNetCore.Hosting" && instrument.Name == "http.server.request.duration")
					l.EnableMeasurementEvents(instrument);
			};
			listener.SetMeasurementEventCallback<double>((instrument, value, tags, state) =>
			{
				foreach (var tag in tags)
					if (tag.Key == "http.route" && (string)tag.Value == "/sessions/refresh")
						Interlocked.Increment(ref refreshes);
			});
			listener.Start();

			var api = _app.Locate<IWebApi>();
			var controller = _app.Locate<UserController>();
			_app.State.TokenLifetimeSeconds = 32;
			try
			{
				// Logging out and in again gets a session issued under the 32-second lifetime.
				Start();
				_app.Await(() => controller.Logout());
				Start();
				// Waits until the token nears its expiry; a background call may refresh it first.
				do
				{
					// The count is reset on every pass and the loop ends after a three-second wait
					// with no refresh, so afterwards it counts only what the three calls below
					// cause.
					refreshes = 0;
					_app.Run("wait 3");
				}
				while (refreshes > 0);
				var answers = _app.Await(() => Task.WhenAll(api.GetCurrentUser(), api.GetCurrentUser(), api.GetCurrentUser()));
				// Three calls made together must share a single refresh and all return the current
				// user.
				Assert.Equal(1, refreshes);
				Assert.All(answers, user => Assert.Equal(controller.CurrentUser.UUID, user.UUID));

				_app.State.Logout(Session());
				_app.Run("wait 3");
				// Task.WhenAll faults with an AggregateException holding every failure, so both
				// refused calls show up as separate inner exceptions.
				var refused = _app.Await(() => Task.WhenAll(api.Settings(), api.Settings()).ContinueWith(t => t.Exception.InnerExceptions));
				Assert.Equal(2, refused.Count);
				Assert.All(refused, e => Assert.IsType<WebApiServerException>(e));
			}
			finally
			{
				// The normal lifetime goes back and a new session starts under it, so no later
				// test keeps a 32-second token.
				_app.State.TokenLifetimeSeconds = 3600;
				_app.Await(() => controller.Logout());
				Start();
			}
		}

		[Fact]
		public void TimelineAppearanceTextNamesOneOrCountsTheOthers()
		{
			var notifications = _app.Locate<ISystemNotificationService>();
			Assert.Equal("Je stond op de tijdlijn van Anna", notifications.GetTimelineAppearanceNotificationMessage("Anna", 0));
			Assert.Equal("Je stond op de tijdlijn van Anna en 3 anderen", notifications.GetTimelineAppearanceNotificationMessage("Anna", 3));
		}

		[Fact]
		public void MovesAreUploadedAtMostEveryFiveMinutesAndOnlyPastTenMeters()
		{
			Start();
			var location = _app.Locate<LocationService>();
			// The phone is in the Netherlands, an hour from UTC in winter.
			var zone = Environment.GetEnvironmentVariable("TZ");
			SetTimeZone("Europe/Amsterdam");
			try
			{
				UploadedLongAgo();
				_app.Run("location 52.3500 4.9000");
				Assert.Equal(52.35, Me().Lat);
				_app.Run("location 52.3300 4.9000");
				// 52.33 lies about 2.2 km away (0.02 degrees of latitude at about 111 km each) but
				// comes within five minutes of the previous upload, so it is held back.
				Assert.Equal(52.35, Me().Lat);

				UploadedLongAgo();
				// Five minutes have passed again, but 52.35005 is about 5.6 m from the uploaded
				// 52.35, under ten metres, so the backend keeps 52.35.
				_app.Phone.Invoke(() => location.CurrentPosition = new Position { Latitude = 52.35005, Longitude = 4.9, Timestamp = DateTimeOffset.UtcNow });
				_app.Run("wait 1");
				Assert.Equal(52.35, Me().Lat);
			}
			finally
			{
				SetTimeZone(zone);
			}
		}

		[Fact]
		public void ARestoredPositionKeepsItsTimeAndAnImmediateRequestAnswersTheNewFix()
		{
			Start();
			ResetSuggestions();
			var zone = Environment.GetEnvironmentVariable("TZ");
			SetTimeZone("Europe/Amsterdam");
			try
			{
				_app.Run("location 52.3610 4.9050");
				var restored = _app.Phone.Invoke(() => new LocationService().CurrentPosition);
				Assert.InRange(DateTimeOffset.UtcNow - restored.Timestamp, TimeSpan.Zero, TimeSpan.FromMinutes(1));
			}
			finally
			{
				SetTimeZone(zone);
			}

			// The phone is 2 km on; the stored position and the last upload are older.
			_app.Run("location 52.3800 4.9200");
			UploadedLongAgo();
			Db(db =>
			{
				db.PutDouble("last_position_lat", 52.361);
				db.PutLong("last_position_time", DateTime.UtcNow.AddMinutes(-10).Ticks);
				db.PutDouble("LocationService.UserLocationUpdateLat", 52.361);
				return 0;
			});
			// The stored position 52.361 and the upload are ten minutes old, so an immediate
			// request must answer the new fix at 52.38, about 2.1 km on, and not the stored one.
			var fix = _app.Await(() => new LocationService().RequestPositionImmediate());
			Assert.Equal(52.38, fix.Latitude);
		}

		[Fact]
		public void SuggestionsSkipMovesUnder500MetersAndPlacesShownInTheLast12HoursOrNearbyWithin7Days()
		{
			Start();
			var location = _app.Locate<LocationService>();
			ResetSuggestions();
			_app.Run("location 52.3700 4.8900");
			FireAlarm();
			Assert.Equal(1, History());

			// 300 m on: neither a new position nor a suggestion.
			_app.Run("location 52.3727 4.8900");
			// 52.3727 is 0.0027 degrees, about 300 m, from 52.37, under 500 m, so the current
			// position stays at 52.37.
			Assert.Equal(52.37, location.CurrentPosition.Latitude);
			// 6 km on, 12 hours not passed: no suggestion.
			_app.Run("location 52.4200 4.9300");
			Assert.Empty(_app.Phone.Invoke(() => DeviceRuntime.Alarms.ToList()));

			// Three days later: the new area is suggested and joins the history.
			Backdate(TimeSpan.FromDays(3));
			_app.Run("location 52.4250 4.9350");
			FireAlarm();
			Assert.Equal(2, History());

			// Two days later, back within 3 km of the first place: shown within 7 days, so no suggestion.
			Backdate(TimeSpan.FromDays(2));
			_app.Run("location 52.3800 4.8900");
			// The first place is now five days old and 52.38 lies about 1.1 km from it, inside 3
			// km and 7 days, so no alarm is scheduled.
			Assert.Empty(_app.Phone.Invoke(() => DeviceRuntime.Alarms.ToList()));
		}

		/// <summary>Fleur logged in with the app's screens shown and no notifications; her member id.</summary>
		string Start()
		{
			_app.LoginAs("fb-token-fleur");
			_app.Run("launch");
			_app.Phone.Invoke(() => { ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService)).CancelAll(); return 0; });
			return _app.Locate<UserController>().CurrentUser.UUID;
		}

		global::Server.Session Session()
		{
			return _app.State.Authenticate("Bearer " + Db(db => db.GetString("DefaultWebApi.AccessToken")));
		}

		global::Server.Member Me()
		{
			return _app.State.MemberOf(Session());
		}

		T Db<T>(Func<IDB, T> work)
		{
			return _app.Phone.Invoke(() => work(_app.Locate<IDB>()));
		}

		/// <summary>How many places the suggestion history holds.</summary>
		int History()
		{
			return Db(db => { var count = 0; db.Execute(conn => count = conn.Table<Location>().Count()); return count; });
		}

		/// <summary>The last upload of the position lies ten minutes back.</summary>
		void UploadedLongAgo()
		{
			// Ten minutes is past the five-minute upload limit, so the next move is uploaded if it
			// is far enough from the last one.
			Db(db => { db.PutDateTime("LocationService.UserLocationUpdateTime", DateTime.Now.AddMinutes(-10)); return 0; });
		}

		/// <summary>No suggestion shown, scheduled or remembered.</summary>
		void ResetSuggestions()
		{
			_app.Locate<ISystemNotificationService>().CancelScheduledSystemNotification();
			Db(db =>
			{
				// DateTime.MinValue puts the last shown and scheduled suggestions far in the past,
				// so the 12-hour and 7-day windows cannot block the next one.
				db.PutDateTime("last_notification_datetime", DateTime.MinValue);
				db.PutDateTime("scheduled_notification_datetime", DateTime.MinValue);
				db.PutString("staged_position", null);
				db.Execute(conn => conn.DeleteAll<Location>());
				return 0;
			});
		}

		/// <summary>Moves the shown suggestions and the place history back in time.</summary>
		void Backdate(TimeSpan span)
		{
			Db(db =>
			{
				db.PutDateTime("last_notification_datetime", db.GetDateTime("last_notification_datetime") - span);
				// Location timestamps are kept in ticks, so span.Ticks shifts every place in the
				// history back by the same span.
				db.Execute(conn => conn.Execute("UPDATE Location SET Timestamp = Timestamp - ?", span.Ticks));
				return 0;
			});
		}

		/// <summary>The pending alarm goes off, as when its time has come.</summary>
		void FireAlarm()
		{
			_app.Phone.Invoke(() =>
			{
				var alarm = DeviceRuntime.Alarms.Single();
				((AlarmManager)Application.Context.GetSystemService(Context.AlarmService)).Cancel(alarm.Operation);
				alarm.Operation.Send();
				return 0;
			});
			_app.Run("wait 1");
		}

		static void SetTimeZone(string zone)
		{
			Environment.SetEnvironmentVariable("TZ", zone);
			// ClearCachedData makes TimeZoneInfo.Local be read again from the new TZ value.
			TimeZoneInfo.ClearCachedData();
		}
	}
}
