// Stand-in for Android.Gms.Location (Google Play services fused location provider). Its fixes come from the
// device: the device program calls FusedLocationProviderClient.DeliverDeviceLocation(lat, lng) whenever the
// phone is somewhere (new). Each update request, with a PendingIntent or a LocationCallback, gets the phone's
// present location right after it is made and then every new fix that lies at least its smallest displacement
// from the one it got last. A PendingIntent is sent with the fix as its LocationResult extra. Without the
// location permission (Plugin.Permissions stand-in) a request throws, as Android's SecurityException does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidLocation = Android.Locations.Location;

namespace Android.Gms.Location
{
	public static class LocationServices
	{
		public static FusedLocationProviderClient GetFusedLocationProviderClient(Context context)
		{
			return new FusedLocationProviderClient();
		}
	}

	public sealed class LocationRequest : Java.Lang.Object
	{
		public const int PriorityHighAccuracy = 100;
		public const int PriorityBalancedPowerAccuracy = 102;
		public const int PriorityLowPower = 104;

		LocationRequest()
		{
		}

		public static LocationRequest Create()
		{
			return new LocationRequest();
		}

		public int Priority { get; private set; } = PriorityBalancedPowerAccuracy;

		public long Interval { get; private set; } = 3600000;

		public long FastestInterval { get; private set; } = 600000;

		/// <summary>
		/// Meters between two fixes handed out.
		/// </summary>
		public float SmallestDisplacement { get; private set; }

		public int NumUpdates { get; private set; } = int.MaxValue;

		public LocationRequest SetPriority(int priority)
		{
			Priority = priority;
			return this;
		}

		public LocationRequest SetInterval(long millis)
		{
			Interval = millis;
			return this;
		}

		public LocationRequest SetFastestInterval(long millis)
		{
			FastestInterval = millis;
			return this;
		}

		public LocationRequest SetSmallestDisplacement(float smallestDisplacementMeters)
		{
			SmallestDisplacement = smallestDisplacementMeters;
			return this;
		}

		public LocationRequest SetNumUpdates(int numUpdates)
		{
			NumUpdates = numUpdates;
			return this;
		}
	}

	/// <summary>
	/// One or more fixes, the newest last.
	/// </summary>
	public sealed class LocationResult : Java.Lang.Object
	{
		internal const string ExtraLocationResult = "com.google.android.gms.location.EXTRA_LOCATION_RESULT";

		LocationResult(IList<AndroidLocation> locations)
		{
			Locations = locations;
		}

		public static LocationResult Create(IList<AndroidLocation> locations)
		{
			return new LocationResult(locations);
		}

		public IList<AndroidLocation> Locations { get; private set; }

		public AndroidLocation LastLocation
		{
			get { return Locations.Count == 0 ? null : Locations[Locations.Count - 1]; }
		}

		public static bool HasResult(Intent intent)
		{
			return intent != null && intent.HasExtra(ExtraLocationResult);
		}

		public static LocationResult ExtractResult(Intent intent)
		{
			if (!HasResult(intent))
				return null;
			var locations = new List<AndroidLocation>();
			foreach (var fix in intent.GetStringExtra(ExtraLocationResult).Split('|'))
			{
				var parts = fix.Split(';');
				var location = new AndroidLocation("fused");
				location.Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture);
				location.Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture);
				location.Time = long.Parse(parts[2], CultureInfo.InvariantCulture);
				location.Accuracy = float.Parse(parts[3], CultureInfo.InvariantCulture);
				locations.Add(location);
			}
			return new LocationResult(locations);
		}

		/// <summary>
		/// The extra a PendingIntent carries this result in.
		/// </summary>
		internal string ToExtra()
		{
			return string.Join("|", Locations.Select(l => string.Join(";",
				l.Latitude.ToString("R", CultureInfo.InvariantCulture), l.Longitude.ToString("R", CultureInfo.InvariantCulture),
				l.Time.ToString(CultureInfo.InvariantCulture), l.Accuracy.ToString("R", CultureInfo.InvariantCulture))));
		}
	}

	public class LocationCallback : Java.Lang.Object
	{
		public virtual void OnLocationResult(LocationResult result)
		{
		}
	}

	/// <summary>
	/// The fused location provider: one per phone, whatever client asks.
	/// </summary>
	public class FusedLocationProviderClient : Java.Lang.Object
	{
		class Request
		{
			public LocationRequest LocationRequest;
			public PendingIntent PendingIntent;
			public LocationCallback Callback;
			public Looper Looper;
			public AndroidLocation LastDelivered;
			public int Delivered;
		}

		static readonly List<Request> requests = new List<Request>();
		static AndroidLocation lastLocation;

		internal FusedLocationProviderClient()
		{
		}

		/// <summary>
		/// Called by the device program: the phone is now at this place. Every update request that
		/// wants it gets the fix.
		/// </summary>
		public static void DeliverDeviceLocation(double latitude, double longitude, float accuracy = 10)
		{
			var location = new AndroidLocation("fused");
			location.Latitude = latitude;
			location.Longitude = longitude;
			location.Accuracy = accuracy;
			location.Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			Request[] current;
			lock (requests)
			{
				lastLocation = location;
				current = requests.ToArray();
			}
			foreach (var request in current)
				Deliver(request, location);
		}

		/// <summary>
		/// The phone's latest fix, or null when it has had none.
		/// </summary>
		public Task<AndroidLocation> GetLastLocationAsync()
		{
			lock (requests)
				return Task.FromResult(lastLocation);
		}

		/// <summary>
		/// Fixes go to the pending intent; a request with a matching pending intent is replaced.
		/// </summary>
		public Task RequestLocationUpdatesAsync(LocationRequest request, PendingIntent callbackIntent)
		{
			return Add(new Request { LocationRequest = request, PendingIntent = callbackIntent });
		}

		/// <summary>
		/// Fixes go to the callback on the looper's thread.
		/// </summary>
		public Task RequestLocationUpdatesAsync(LocationRequest request, LocationCallback callback, Looper looper)
		{
			return Add(new Request { LocationRequest = request, Callback = callback, Looper = looper ?? Looper.MainLooper });
		}

		public Task RemoveLocationUpdatesAsync(PendingIntent callbackIntent)
		{
			lock (requests)
				requests.RemoveAll(r => r.PendingIntent != null && r.PendingIntent.Matches(callbackIntent));
			return Task.CompletedTask;
		}

		public Task RemoveLocationUpdatesAsync(LocationCallback callback)
		{
			lock (requests)
				requests.RemoveAll(r => r.Callback == callback);
			return Task.CompletedTask;
		}

		static Task Add(Request request)
		{
			if (Plugin.Permissions.PermissionsImplementation.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location).Result != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
				throw new Java.Lang.RuntimeException("Client must have ACCESS_FINE_LOCATION permission to request location updates");
			AndroidLocation location;
			lock (requests)
			{
				if (request.PendingIntent != null)
					requests.RemoveAll(r => r.PendingIntent != null && r.PendingIntent.Matches(request.PendingIntent));
				else
					requests.RemoveAll(r => r.Callback == request.Callback);
				requests.Add(request);
				location = lastLocation;
			}
			if (location != null)
				Deliver(request, location);
			return Task.CompletedTask;
		}

		static void Deliver(Request request, AndroidLocation location)
		{
			lock (requests)
			{
				if (!requests.Contains(request))
					return;
				if (request.LastDelivered != null && Distance(request.LastDelivered, location) < request.LocationRequest.SmallestDisplacement)
					return;
				request.LastDelivered = location;
				if (++request.Delivered >= request.LocationRequest.NumUpdates)
					requests.Remove(request);
			}

			var result = LocationResult.Create(new List<AndroidLocation> { location });
			if (request.PendingIntent != null)
			{
				var fillIn = new Intent();
				fillIn.PutExtra(LocationResult.ExtraLocationResult, result.ToExtra());
				request.PendingIntent.Send(Application.Context, Result.Ok, fillIn);
			}
			else
			{
				new Handler(request.Looper).Post(() => request.Callback.OnLocationResult(result));
			}
		}

		/// <summary>
		/// Meters between two fixes over the earth's surface.
		/// </summary>
		static double Distance(AndroidLocation a, AndroidLocation b)
		{
			const double earthRadius = 6371000;
			double dLat = (b.Latitude - a.Latitude) * Math.PI / 180;
			double dLng = (b.Longitude - a.Longitude) * Math.PI / 180;
			double h = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
				+ Math.Cos(a.Latitude * Math.PI / 180) * Math.Cos(b.Latitude * Math.PI / 180) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
			return 2 * earthRadius * Math.Asin(Math.Sqrt(h));
		}
	}
}
