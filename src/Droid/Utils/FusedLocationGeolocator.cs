using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.OS;
using Plugin.Geolocator.Abstractions;

namespace Zalvidor.Droid.Utils
{
	/// <summary>
	/// IGeolocator over Play services' fused location provider. While listening, the fixes go as a
	/// PendingIntent to LocationIntentService, which hands them to LocationService.CurrentPosition,
	/// so PositionChanged is not raised for them.
	/// </summary>
	public class FusedLocationGeolocator : IGeolocator
	{
		readonly FusedLocationProviderClient _client;
		PendingIntent _pendingIntent;

		public FusedLocationGeolocator()
		{
			_client = LocationServices.GetFusedLocationProviderClient(Application.Context);
			DesiredAccuracy = 100;
		}

		public double DesiredAccuracy { get; set; }

		public bool IsListening => _pendingIntent != null;

		public bool IsGeolocationAvailable => true;

		public bool IsGeolocationEnabled => true;

		public event EventHandler<PositionEventArgs> PositionChanged;

		/// <summary>
		/// Asks for one fresh fix. The task is cancelled when the timeout passes or the token is
		/// cancelled first.
		/// </summary>
		public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
		{
			var callback = new SingleFixCallback();
			var request = LocationRequest.Create().SetPriority(Priority()).SetInterval(0).SetNumUpdates(1);
			await _client.RequestLocationUpdatesAsync(request, callback, Looper.MainLooper);

			using (var cancellation = CancellationTokenSource.CreateLinkedTokenSource(token ?? CancellationToken.None))
			{
				if (timeout.HasValue)
					cancellation.CancelAfter(timeout.Value);
				using (cancellation.Token.Register(() => callback.Fix.TrySetCanceled()))
				{
					try
					{
						return ToPosition(await callback.Fix.Task);
					}
					finally
					{
						await _client.RemoveLocationUpdatesAsync(callback);
					}
				}
			}
		}

		/// <summary>
		/// Fixes come at most every minimumTime and only after minimumDistance meters. A second call
		/// while listening changes nothing.
		/// </summary>
		public async Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
		{
			if (IsListening)
				return true;

			var request = LocationRequest.Create()
				.SetPriority(Priority())
				.SetInterval((long)minimumTime.TotalMilliseconds)
				.SetFastestInterval((long)minimumTime.TotalMilliseconds)
				.SetSmallestDisplacement((float)minimumDistance);
			var context = Application.Context;
			var intent = new Intent(context, typeof(LocationIntentService));
			_pendingIntent = PendingIntent.GetService(context, 0, intent, PendingIntentFlags.UpdateCurrent);
			await _client.RequestLocationUpdatesAsync(request, _pendingIntent);
			return true;
		}

		public async Task<bool> StopListeningAsync()
		{
			if (_pendingIntent != null)
			{
				await _client.RemoveLocationUpdatesAsync(_pendingIntent);
				_pendingIntent = null;
			}
			return true;
		}

		/// <summary>
		/// Below 100 m asks for GPS, below 500 m for balanced power, otherwise for low power.
		/// </summary>
		int Priority()
		{
			if (DesiredAccuracy < 100)
				return LocationRequest.PriorityHighAccuracy;
			if (DesiredAccuracy < 500)
				return LocationRequest.PriorityBalancedPowerAccuracy;
			return LocationRequest.PriorityLowPower;
		}

		static Position ToPosition(Android.Locations.Location location)
		{
			var position = new Position();
			position.Latitude = location.Latitude;
			position.Longitude = location.Longitude;
			// Location.Time is milliseconds since the Unix epoch in UTC.
			position.Timestamp = DateTimeOffset.FromUnixTimeMilliseconds(location.Time);
			position.Accuracy = location.Accuracy;
			return position;
		}

		class SingleFixCallback : LocationCallback
		{
			public readonly TaskCompletionSource<Android.Locations.Location> Fix = new TaskCompletionSource<Android.Locations.Location>();

			public override void OnLocationResult(LocationResult result)
			{
				if (result.LastLocation != null)
					Fix.TrySetResult(result.LastLocation);
			}
		}
	}
}
