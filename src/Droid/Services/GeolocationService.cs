/*
 * A started and bindable Android service whose binder hands callers the service instance. Starting
 * it, or connecting through GeolocationServiceConnection, begins location tracking via
 * LocationService on the main thread.
 */
using Android.App;
using Android.Content;
using Android.OS;
using GalviLor.ServiceLocator;
using Zalvidor.Services;

namespace Zalvidor.Droid.Services
{
    public class GeolocationServiceBinder : Binder
    {
        /// <summary>
        /// Gives a bound client in the same process direct access to the service object.
        /// </summary>
        public GeolocationService Service { get; }

        public bool IsBound { get; set; }

        public GeolocationServiceBinder(GeolocationService service)
        {
            Service = service;
        }
    }

    [Service]
    public class GeolocationService : Service
    {
        IBinder binder;

        public override IBinder OnBind(Intent intent)
        {
            binder = new GeolocationServiceBinder(this);
            return binder;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            StartLocationUpdates();
            // Sticky lets the system recreate the service after it is killed, which runs
            // StartLocationUpdates again.
            return StartCommandResult.Sticky;
        }

        public void StartLocationUpdates()
        {
            // The work is posted to the main looper; tracking starts only once permissions are
            // confirmed, and otherwise nothing happens.
            new Handler(Looper.MainLooper).Post(async () =>
            {
                if (await GeolocationHelper.HasPermissions())
                {
                    await ServiceLocator.Locate<LocationService>().StartTrackingAsync();
                }
            });
        }

        public void StopLocationUpdates()
        {
            new Handler(Looper.MainLooper).Post(async () =>
            {
                await ServiceLocator.Locate<LocationService>().StopTrackingAsync();
            });
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnTaskRemoved(Intent rootIntent)
        {
            base.OnTaskRemoved(rootIntent);
        }
	}
}
