/*
 * Tracks device position in the background and, when the user turns up somewhere new, schedules a
 * delayed notification suggesting a nearby place. Each position update flows through
 * Geolocator_PositionChanged. It uploads the location to the server when due, drops points too
 * close to the last recorded interesting location, stores the position, and hands off to
 * ProcessLocation, which applies the timing and history rules. A location is staged when a
 * notification is scheduled and enters the Location table only once NotificationIsShown commits
 * it. Key-value and table access runs through MainThreadService.ExecuteSync.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.Services
{
	public class LocationService
	{
		#region TEST values
		/// <summary>
		/// The listener uses the background accuracy and one-off requests use the immediate one.
		/// The values below serve as the listener's minimum interval in minutes (1) and its minimum
		/// distance (200), the request timeout in seconds (5), the cached-position lifetime in
		/// seconds (180) and the table retention in days (7).
		/// </summary>
		const int LOCATION_DESIRED_ACCURACY_BACKGROUND = 199; // (meters)
		const int LOCATION_DESIRED_ACCURACY_IMMEDIATE = 99; // (meters)
		const int LOCATION_MINIMUM_DISTANCE = 200;
		const int LOCATION_MINIMUM_TIME = 1;
		const int LOCATION_TIMEOUT = 5;
		const int LOCATION_MAX_LIFETIME = 180;
		const int LOCATION_DATABASE_RETENTION = 7;
		/// <summary>
		/// RULE_MINIMUM_DISTANCE is compared with DistanceBetween times 1000, while
		/// RULE_GEOGRAPHICAL_RANGE (3) is compared unscaled, so it spans 3000 of the scaled units.
		/// The date ranges are in days.
		/// </summary>
		const int RULE_MINIMUM_DISTANCE = 500;
		const int RULE_MAXIMUM_ACCURACY = 1501;
		const int RULE_HISTORY_DATE_RANGE = 1;
		const double RULE_NOTIFICATION_DATE_SHORT_RANGE = 0.5;
		const int RULE_NOTIFICATION_DATE_LONG_RANGE = 7;
		const int RULE_GEOGRAPHICAL_RANGE = 3;
		const int RULE_TOP_PICKS_THRESHOLD = 1;
		const int RULE_NOTIFICATION_DELAY = 30; // (minutes)
		#endregion // TEST values

		#region Database Keys
		/// <summary>
		/// DateTime.MinValue stored under the notification time keys means none shown or none
		/// scheduled.
		/// </summary>
		const string DB_KEY_LAST_NOTIFICATION_DATETIME = "last_notification_datetime";
		const string DB_KEY_LAST_NOTIFICATION_SUGGESTED_PLACE = "last_notification_suggested_place";
		const string DB_KEY_SCHEDULED_NOTIFICATION_DATETIME = "scheduled_notification_datetime";
		const string DB_KEY_LAST_POSITION_LATITUDE = "last_position_lat";
		const string DB_KEY_LAST_POSITION_LONGITUDE = "last_position_long";
		const string DB_KEY_LAST_POSITION_TIMESTAMP = "last_position_time";
		const string DB_KEY_STAGED_POSITION = "staged_position";
		#endregion // Database Keys

		/// <summary>
		/// These keys hold the last location uploaded to the server, kept apart from the cached
		/// position so that uploads are throttled on their own schedule.
		/// </summary>
		const string UserLocationUpdateTimeKey = "LocationService.UserLocationUpdateTime";
		const string UserLocationUpdateLatKey = "LocationService.UserLocationUpdateLat";
		const string UserLocationUpdateLngKey = "LocationService.UserLocationUpdateLng";
		const int userLocationUpdatePeriod = 5;

		readonly IDB _db;

		/// <summary>
		/// StartTrackingAsync and Geolocator_PositionChanged share this flag. While either runs,
		/// the other returns at once, so a position arriving during startup is dropped, not queued.
		/// </summary>
		bool _isBusy = false;
		private Position _cachedPosition;

		CheckInPlacesViewModel _checkInPlacesViewModel;

		public IGeolocator Geolocator;

		/// <summary>
		/// On first read the position is rebuilt from the stored latitude, longitude and tick
		/// timestamp. A stored coordinate of exactly zero on either axis counts as no position, so
		/// the getter returns null.
		/// </summary>
		Position _position
		{
			get
			{
				if (_cachedPosition is null)
				{
					var mainThreadService = ServiceLocator.Locate<MainThreadService>();
					mainThreadService.ExecuteSync(() =>
					{
						var lat = _db.GetDouble(DB_KEY_LAST_POSITION_LATITUDE, 0);
						var lng = _db.GetDouble(DB_KEY_LAST_POSITION_LONGITUDE, 0);
						if (lat != 0 && lng != 0)
						{
							_cachedPosition = new Position();
							_cachedPosition.Latitude = lat;
							_cachedPosition.Longitude = lng;
							var time = _db.GetLong(DB_KEY_LAST_POSITION_TIMESTAMP, 0);
							// The setter stores UTC ticks, so the rebuilt DateTime is of Kind Utc.
							_cachedPosition.Timestamp = new DateTime(time, DateTimeKind.Utc);
						}
					});
				}
				return _cachedPosition;
			}
			set
			{
				GalviLor.ServiceLocator.ServiceLocator.Locate<MainThreadService>().ExecuteSync(() =>
				{
					try
					{
						// The in-memory value changes before the writes, so readers see it even if
						// persisting throws. On each failure the setter assigns itself again after
						// a 500 ms delay, with RULE_MINIMUM_DISTANCE used as milliseconds.
						_cachedPosition = value;
						_db.PutDouble(DB_KEY_LAST_POSITION_LATITUDE, value.Latitude);
						_db.PutDouble(DB_KEY_LAST_POSITION_LONGITUDE, value.Longitude);
						_db.PutLong(DB_KEY_LAST_POSITION_TIMESTAMP, value.Timestamp.UtcDateTime.Ticks);
					}
					catch (System.Exception)
					{
						Task.Factory.StartNew(async () =>
						{
							await Task.Delay(RULE_MINIMUM_DISTANCE);
							_position = value;
						});
					}
				});
			}
		}

		/// <summary>
		/// The geolocator is created here and the database comes from the service locator. A single
		/// CheckInPlacesViewModel is reused for every suggestion request.
		/// </summary>
		public LocationService()
		{
			Geolocator = new Zalvidor.Droid.Utils.FusedLocationGeolocator();
			_db = ServiceLocator.Locate<IDB>();
			_checkInPlacesViewModel = new CheckInPlacesViewModel();
		}

		public Position CurrentPosition
		{
			get => _position;
			// Assigning runs the full update path without awaiting it, so the value is dropped
			// while an update is busy, when it is (0,0), or when it lies too close to the last
			// interesting location.
			set => Geolocator_PositionChanged(this, new PositionEventArgs(value));
		}

		public async Task StartTrackingAsync()
		{
			if (_isBusy)
				return;

			try
			{
				_isBusy = true;

				// The handler is attached only when the geolocator is not already listening, so
				// repeated calls do not attach it twice. The listener reports after at least 1
				// minute and 200 of movement, including in the background; any exception is
				// ignored.
				if (!Geolocator.IsListening &&
				    Geolocator.IsGeolocationAvailable &&
				    Geolocator.IsGeolocationEnabled)
				{
					Geolocator.DesiredAccuracy = LOCATION_DESIRED_ACCURACY_BACKGROUND;
					Geolocator.PositionChanged += OnGeolocatorPositionChanged;

					var listenerSettings = new ListenerSettings();
					listenerSettings.AllowBackgroundUpdates = true;
					listenerSettings.ListenForSignificantChanges = true;
					await Geolocator.StartListeningAsync(TimeSpan.FromMinutes(LOCATION_MINIMUM_TIME),
					                                     LOCATION_MINIMUM_DISTANCE,
					                                     false,
					                                     listenerSettings);
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				_isBusy = false;
			}
		}

		public async Task StopTrackingAsync()
		{
			try
			{
				// The handler is detached before listening stops, so no update is processed during
				// shutdown; failures are ignored.
				Geolocator.PositionChanged -= OnGeolocatorPositionChanged;
				await Geolocator.StopListeningAsync();
			}
			catch (System.Exception)
			{
			}
		}

		public void WhenLocationServiceIsReadyToUse(Action completion)
		{
			Task.Factory.StartNew(() =>
			{
				// Waits up to 20 seconds for a position, cached or loaded from storage, then calls
				// completion either way. The position may therefore still be null when completion
				// runs.
				SpinWait.SpinUntil(() => _position != null, TimeSpan.FromSeconds(20));
				completion();
			});
		}

		public async Task<Position> RequestPositionImmediate()
		{
			var cancellationTokenSource = new CancellationTokenSource();
			var oldAccuracy = Geolocator.DesiredAccuracy;
			try
			{
				// A fresh fix is requested only when no position exists or the one held is older
				// than 180 seconds. A position stamped 200 s ago triggers a request; one stamped
				// 60 s ago is returned as it is.
				if (_position is null ||
				    DateTimeOffset.UtcNow - _position.Timestamp > TimeSpan.FromSeconds(LOCATION_MAX_LIFETIME))
				{
					var isLoggedIn = ServiceLocator.Locate<UserController>().IsLoggedIn;
					if (Geolocator.IsGeolocationAvailable &&
					    Geolocator.IsGeolocationEnabled &&
					    isLoggedIn)
					{
						Geolocator.DesiredAccuracy = LOCATION_DESIRED_ACCURACY_IMMEDIATE;
						var timeout = TimeSpan.FromSeconds(LOCATION_TIMEOUT);
						var positionTask = Geolocator.GetPositionAsync(timeout, cancellationTokenSource.Token);
						// Racing the fix against a 5-second delay bounds the wait. On timeout the
						// old position, or an empty (0,0) one that the update path discards, is
						// fed in instead. A faulted fix throws from Result and is swallowed below.
						var result = await Task.WhenAny(positionTask, Task.Delay(timeout));
						var position = result == positionTask ? positionTask.Result : _position ?? new Position();
						await Task.Run(() => Geolocator_PositionChanged(this, new PositionEventArgs(position)));
					}
				}
			}
			catch (TaskCanceledException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				cancellationTokenSource.Dispose();
				// Restoring the accuracy in finally returns the geolocator to its previous setting
				// even on failure.
				Geolocator.DesiredAccuracy = oldAccuracy;
			}

			// This returns _position as it stands after the update path. It can still be the older
			// position when the new fix was dropped, for example at a scaled distance of 300 from
			// the last interesting location.
			return _position;
		}

		/// <summary>
		/// Records when the notification appeared and clears the pending schedule. Only at this
		/// point does the staged location move into the Location table, so locations whose
		/// notification never showed are not remembered.
		/// </summary>
		public void NotificationIsShown(DateTime when)
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				_db.PutDateTime(DB_KEY_LAST_NOTIFICATION_DATETIME, when);
				_db.PutDateTime(DB_KEY_SCHEDULED_NOTIFICATION_DATETIME, DateTime.MinValue);
			});

			CommitStagedInterestingLocation();

			Zalvidor.Util.AppsFlyerUtil.LogEvent("zalvidor_background_locations_notification_shown");
		}

		/// <summary>
		/// Catches up on a notification whose scheduled time has passed by treating it as shown at
		/// that time. A schedule set for 10:00 UTC and checked at 10:05 records 10:00 as the last
		/// shown time.
		/// </summary>
		void UpdateNotificationShownFlags()
		{
			var scheduledNotificationDateTime =
				ServiceLocator.Locate<MainThreadService>().ExecuteSync<DateTime>(() =>
				{
					return _db.GetDateTime(DB_KEY_SCHEDULED_NOTIFICATION_DATETIME, DateTime.MinValue);
				});

			if (scheduledNotificationDateTime != DateTime.MinValue)
			{
				if (DateTime.UtcNow.CompareTo(scheduledNotificationDateTime) > 0)
				{
					NotificationIsShown(scheduledNotificationDateTime);
				}
			}
		}

		/// <summary>
		/// The stored suggestion is returned only when the last notification was shown on the
		/// current UTC date; otherwise, or when nothing is stored, the result is null.
		/// </summary>
		public WebSuggestedPlace GetLastNotificationSuggestedPlace()
		{
			var suggestedPlace =
				ServiceLocator.Locate<MainThreadService>().ExecuteSync<string>(() =>
				{
					return _db.GetString(DB_KEY_LAST_NOTIFICATION_SUGGESTED_PLACE, null);
				});
			if (suggestedPlace != null)
			{
				var notificationDateTime =
					ServiceLocator.Locate<MainThreadService>().ExecuteSync<DateTime>(() =>
					{
						return _db.GetDateTime(DB_KEY_LAST_NOTIFICATION_DATETIME, DateTime.MinValue);
					});
				if (notificationDateTime != DateTime.MinValue)
				{
					if (notificationDateTime.Date == DateTime.UtcNow.Date)
						return WebSuggestedPlace.Deserialize(suggestedPlace);
				}
			}

			return null;
		}

		/// <summary>
		/// The geolocator event; as async void, exceptions are not observed by the caller.
		/// </summary>
		async void OnGeolocatorPositionChanged(object sender, PositionEventArgs e) => await Geolocator_PositionChanged(sender, e);

		/// <summary>
		/// Completes once the position is stored or dropped, so RequestPositionImmediate can await it.
		/// </summary>
		protected async Task Geolocator_PositionChanged(object sender, PositionEventArgs e)
		{
			// Updates arriving while another update or StartTrackingAsync is running are dropped.
			if (_isBusy)
				return;

			try
			{
				_isBusy = true;
				// A (0,0) position, such as the empty one from a timed-out request with no cached
				// fix, is ignored. Returning here still passes through finally, which clears
				// _isBusy.
				if (e.Position.Latitude == 0 && e.Position.Longitude == 0)
					return;
				// The upload comes before the distance check, so the server can receive points
				// that are never stored locally.
				await SendUserLocationToServer(e.Position);


				var currentLocation = LocationUtils.PositionToLocation(e.Position);
				var lastLocation = GetLastInterestingLocation();
				// The distance is scaled by 1000 before the comparison with 500. A result of 0.3
				// gives 300, and the update is dropped without changing _position; 0.8 gives 800,
				// and processing continues.
				if (lastLocation != null && LocationUtils.DistanceBetween(lastLocation, currentLocation) * 1000 < RULE_MINIMUM_DISTANCE)
					return;

				_position = e.Position;
				await ProcessLocation(currentLocation);
			}
			finally
			{
				_isBusy = false;
			}
		}

		private async Task SendUserLocationToServer(Position position)
		{
			try
			{
				if (!ServiceLocator.Locate<UserController>().IsLoggedIn)
					return;
				
				var time = ServiceLocator.Locate<IDB>().GetDateTime(UserLocationUpdateTimeKey);
				var oldLat = ServiceLocator.Locate<IDB>().GetDouble(UserLocationUpdateLatKey, 0);
				var oldLng = ServiceLocator.Locate<IDB>().GetDouble(UserLocationUpdateLngKey, 0);

				var forceUpdate = false;

				var location = LocationUtils.PositionToLocation(position);
				var oldLocation = LocationUtils.PositionToLocation(new Position {Latitude = oldLat, Longitude = oldLng});
				var distance = LocationUtils.DistanceBetween(location, oldLocation) * 1000;

				// An upload happens when more than 5 minutes have passed since the last stored
				// upload and the scaled distance exceeds 10. After 7 minutes and a distance of
				// 0.05 (50) it uploads; after 3 minutes it does not. With no stored coordinates,
				// the previous point is (0,0).
				var isTooLong = (DateTime.Now - time.ToLocalTime()).TotalMinutes > userLocationUpdatePeriod;

				if (forceUpdate || isTooLong && distance > 10)
				{
					// The stored time uses local DateTime.Now, matching the local comparison
					// above. It is stored only after the upload, so a failed one is sent again.
					await ServiceLocator.Locate<IWebApi>().UpdateUserLocation(position);
					ServiceLocator.Locate<IDB>().PutDateTime(UserLocationUpdateTimeKey, DateTime.Now);
					ServiceLocator.Locate<IDB>().PutDouble(UserLocationUpdateLatKey, position.Latitude);
					ServiceLocator.Locate<IDB>().PutDouble(UserLocationUpdateLngKey, position.Longitude);
				}
			}
			catch (Exception)
			{
			}
		}

		void ResetInterestingLocations()
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				try
				{
					// Dropping and recreating the table clears all history, with errors ignored.
					// Zeroing the stored coordinates makes the position getter find nothing in
					// storage, though a position already cached stays in memory.
					_db.Execute(conn =>
					{
						conn.DropTable<Location>();
						conn.CreateTable(typeof(Location));
					});
				}
				catch { }

				_db.PutDouble(DB_KEY_LAST_POSITION_LATITUDE, 0);
				_db.PutDouble(DB_KEY_LAST_POSITION_LONGITUDE, 0);
			});
		}

		void ResetNotifications()
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				_db.PutDateTime(DB_KEY_LAST_NOTIFICATION_DATETIME, DateTime.MinValue);
				_db.PutDateTime(DB_KEY_SCHEDULED_NOTIFICATION_DATETIME, DateTime.MinValue);
			});
		}

		void GetInterestingLocations()
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				_db.Execute(conn =>
				{
					var locations = conn.Table<Location>()
										.Select(location => location);

					foreach (var location in locations)
					{
					}
				});
			});
		}

		void CleanUpInterestingLocations()
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				// Deletes rows older than 7 days. InsertInteresingLocation calls this before each
				// insert, so the table holds only the last week.
				var date = DateTimeOffset.UtcNow.AddDays(-LOCATION_DATABASE_RETENTION);
				_db.Execute(conn =>
				{
					// Timestamps are stored as ticks, so the cut-off is bound as a DateTime.
					conn.Execute("DELETE FROM Location WHERE Timestamp < ?;", date.UtcDateTime);
				});
			});
		}

		void StageInterestingLocation(Location location)
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				// Only one staged location is kept: staging again overwrites it, and committing
				// clears it by storing null.
				_db.PutString(DB_KEY_STAGED_POSITION, location.Serialize());
			});
		}

		void CommitStagedInterestingLocation()
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				var location = _db.GetString(DB_KEY_STAGED_POSITION, null);
				if (location != null)
				{
					var deserializedLocation = Location.Deserialize(location);
					InsertInteresingLocation(deserializedLocation);
					_db.PutString(DB_KEY_STAGED_POSITION, null);
				}
			});
		}

		void InsertInteresingLocation(Location location)
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				CleanUpInterestingLocations();
				_db.Execute(conn =>
				{
					conn.Insert(location);
				});
			});
		}

		Location GetLastInterestingLocation()
		{
			Location result = null;
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				_db.Execute(conn =>
				{
					// This takes the newest row by timestamp, or null for an empty table. The
					// result is set inside the callback and read after ExecuteSync returns.
					var lastLocation = conn.Table<Location>()
									   .OrderBy(location => location.Timestamp)
									   .LastOrDefault();
					result = lastLocation;
				});
			});
			return result;
		}

		async Task ProcessLocation(Location currentLocation)
		{
			if (IsNotificationScheduled())
			{
				// If a notification is scheduled and User happens to show up before the grace
				// period expires, we cancel the scheduled notification and check whether a newer,
				// better notification location is found.
				CancelScheduledNotification();
			}

			var interestingLocation = false;
			// Within 0.5 days (12 hours) of a shown notification nothing more happens, but the
			// cancellation above has already taken effect.
			if (IsNotificationShown(RULE_NOTIFICATION_DATE_SHORT_RANGE))
				return;

			// Only history older than one day counts, and each candidate's distance is compared
			// unscaled with 3. A nearby old location qualifies only if no notification was shown
			// in the last 7 days. When there is no nearby history, including an empty table, the
			// location qualifies at once.
			var yesterday = DateTime.UtcNow.AddDays(-RULE_HISTORY_DATE_RANGE);
			ServiceLocator.Locate<MainThreadService>().ExecuteSync(() =>
			{
				_db.Execute((conn) =>
				{
					var table = conn.Table<Location>();
					var candidates = table.Where(location => location.Timestamp < yesterday);
					var isCloseCandidate = false;
					foreach (var candidate in candidates)
					{
						if (LocationUtils.DistanceBetween(currentLocation, candidate) < RULE_GEOGRAPHICAL_RANGE)
						{
							isCloseCandidate = true;
							break;
						}
					}

					if (isCloseCandidate)
					{
						if (!IsNotificationShown(RULE_NOTIFICATION_DATE_LONG_RANGE))
						{
							interestingLocation = true;
						}
					}
					else
					{
						interestingLocation = true;
					}
				});
			});
			if (!interestingLocation)
				return;

			// The location is staged and a notification scheduled only when a suggestion comes
			// back; otherwise nothing is stored.
			var suggestedPlace = await GetTopSuggestedLocationForCurrentLocation();
			if (suggestedPlace != null)
			{
				StageInterestingLocation(currentLocation);
				ScheduleNotification(suggestedPlace);
			}
		}

		void ScheduleNotification(WebSuggestedPlace suggestedPlace)
		{
			// The place is saved before scheduling so that GetLastNotificationSuggestedPlace can
			// return it after the notification shows.
			SaveNotificationSuggestedPlace(suggestedPlace);

			var systemNotificationService = ServiceLocator.Locate<ISystemNotificationService>();
			var suggestedPlaceName = systemNotificationService.GetLocationNotificationTitle(suggestedPlace);
			var message = systemNotificationService.GetLocationNotificationMessage(ServiceLocator.Locate<UserController>().CurrentProfile, suggestedPlace);
			systemNotificationService.ScheduleSystemNotification(
				title: suggestedPlaceName,
				message: message,
                pictureUrl: suggestedPlace.Profile.MainPictureThumbnailUrl,
                notificationTag: "tag",
                notificationId: ISystemNotificationService.InterestingLocationNotificationId,
                action: SystemNotificationAction.InterestingPlace,
                delay: RULE_NOTIFICATION_DELAY * 60);

			ServiceLocator.Locate<MainThreadService>().ExecuteSync(() =>
			{
				// The stored time matches the delay passed above (30 × 60 = 1800 seconds), so
				// IsNotificationScheduled and UpdateNotificationShownFlags work from the same
				// moment.
				_db.PutDateTime(DB_KEY_SCHEDULED_NOTIFICATION_DATETIME, DateTime.UtcNow.AddMinutes(RULE_NOTIFICATION_DELAY));
			});
		}

		void SaveNotificationSuggestedPlace(WebSuggestedPlace suggestedPlace)
		{
			var mainThreadService = ServiceLocator.Locate<MainThreadService>();
			mainThreadService.ExecuteSync(() =>
			{
				_db.PutString(DB_KEY_LAST_NOTIFICATION_SUGGESTED_PLACE, suggestedPlace.Serialize());
			});
		}

		bool IsNotificationScheduled()
		{
			var scheduledNotificationTime =
				ServiceLocator.Locate<MainThreadService>().ExecuteSync(() =>
				{
					return _db.GetDateTime(DB_KEY_SCHEDULED_NOTIFICATION_DATETIME, DateTime.MinValue);
				});
			return scheduledNotificationTime != DateTime.MinValue;
		}

		void CancelScheduledNotification()
		{
			ServiceLocator.Locate<ISystemNotificationService>().CancelScheduledSystemNotification();
			ServiceLocator.Locate<MainThreadService>().ExecuteSync(() =>
			{
				_db.PutDateTime(DB_KEY_SCHEDULED_NOTIFICATION_DATETIME, DateTime.MinValue);
			});
		}

		bool IsNotificationShown(double days)
		{
			// Returns true when a notification was shown after now minus the given days. With 0.5,
			// one shown 10 hours ago gives true and one shown 14 hours ago gives false; a stored
			// MinValue gives false.
			var requestedDate = DateTime.UtcNow.AddDays(-days);
			var lastNotificationTime =
				ServiceLocator.Locate<MainThreadService>().ExecuteSync(() =>
				{
					return _db.GetDateTime(DB_KEY_LAST_NOTIFICATION_DATETIME, DateTime.MinValue);
				});
			
			if (lastNotificationTime != DateTime.MinValue &&
			    lastNotificationTime.CompareTo(requestedDate) > 0)
			{
				return true;
			}

			return false;
		}

		async Task<WebSuggestedPlace> GetTopSuggestedLocationForCurrentLocation()
		{
			try
			{
				// Any earlier request is cancelled first so requests do not overlap. The first
				// suggested place is returned when the count reaches the threshold of 1, and any
				// exception yields null.
				_checkInPlacesViewModel.CancelPlacesRequest();
				await _checkInPlacesViewModel.GetCheckInPlacesAsync(CheckInPlacesType.Locations, null, true);
				if (_checkInPlacesViewModel.SuggestedPlaces is WebSuggestedPlace[] suggestedPlaces)
				{
					var topPicksCount = suggestedPlaces.Length;
					Zalvidor.Util.AppsFlyerUtil.LogEvent("zalvidor_background_locations_top_picks", "zalvidor_background_locations_top_picks_count", topPicksCount);
					if (topPicksCount >= RULE_TOP_PICKS_THRESHOLD)
					{
						return suggestedPlaces[0];
					}
				}
			}
			catch (OperationCanceledException)
			{
			}
			catch (WebApiTransportException)
			{
			}
			catch (Exception)
			{
			}

			return null;
		}
	}
}
