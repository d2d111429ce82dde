/*
 * Receives fused location results sent as intents and copies the last location into the shared
 * LocationService as a plugin Position.
 */
using System;
using Android.App;
using Android.Content;
using Android.Gms.Location;
using Android.OS;
using Zalvidor.Services;
using AndroidLocation = Android.Locations.Location;
using PluginLocation = Plugin.Geolocator.Abstractions.Position;

namespace Zalvidor.Droid
{
	[Service(
		Exported = false,
		Enabled = true)]
	[IntentFilter(new[] { "nl.zalvidor.zalvidor.LocationIntentService" })]
	public class LocationIntentService : IntentService
	{
		private IBinder binder;

		// Each bind creates a new binder that hands out this service instance.
		public override IBinder OnBind(Intent intent)
		{
			//Service binding logic
			this.binder = new LocationIntentServiceBinder(this);
			return this.binder;
		}

		protected override void OnHandleIntent(Intent intent)
		{
			// Intents without a location result are ignored, as are results that have no last
			// location.
			if (LocationResult.HasResult(intent))
			{
				LocationResult locationResult = LocationResult.ExtractResult(intent);
				AndroidLocation location = locationResult.LastLocation;
				if (location != null)
				{
					LocationService locationService = global::GalviLor.ServiceLocator.ServiceLocator.Locate<LocationService>();
					PluginLocation position = new PluginLocation();
					position.Latitude = location.Latitude;
					position.Longitude = location.Longitude;
					// Location.Time is milliseconds since the Unix epoch in UTC.
					position.Timestamp = DateTimeOffset.FromUnixTimeMilliseconds(location.Time);
					position.Accuracy = location.Accuracy;
					locationService.CurrentPosition = position;
				}
            }
        }
	}

	public class LocationIntentServiceBinder: Binder
	{
		private readonly LocationIntentService service;

		public LocationIntentServiceBinder(LocationIntentService service)
		{
			this.service = service;
		}

		public LocationIntentService GetLocationIntentService()
		{
			return this.service;
		}
	}
}
