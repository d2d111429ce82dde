/*
 * Connection callbacks for binding to GeolocationService. On connect it keeps the binder, marks it
 * bound, raises ServiceConnected and then starts location updates. On disconnect it clears the
 * bound flag.
 */
using Android.Content;
using Android.OS;
using System;

namespace Zalvidor.Droid.Services
{
	public class ServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }

    public class GeolocationServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public GeolocationServiceBinder Binder
        {
            get;
            set;
        }

        public event EventHandler<ServiceConnectedEventArgs> ServiceConnected;

        public GeolocationServiceConnection(GeolocationServiceBinder binder)
        {
            if (binder != null)
                Binder = binder;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // Any other binder type is ignored, so no event fires and updates do not start.
            GeolocationServiceBinder serviceBinder = service as GeolocationServiceBinder;
            if (serviceBinder != null)
            {
                Binder = serviceBinder;
                Binder.IsBound = true;
    
                // Listeners run before updates start, and the event carries the raw IBinder.
                ServiceConnected?.Invoke(this, new ServiceConnectedEventArgs { Binder = service });
                
                serviceBinder.Service.StartLocationUpdates();
            }
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            Binder.IsBound = false;
        }
    }
}
