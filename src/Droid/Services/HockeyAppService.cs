/*
 * Wraps HockeyApp crash, update and metrics registration for one app identifier set in the
 * constructor; each call does nothing when that identifier is null or empty.
 */
using HockeyApp;
using Android.App;
using Android.Content;
using HockeyApp.Metrics;
using Zalvidor.Services;

namespace Zalvidor.Droid.Services
{
    public class HockeyAppService { 
        string _identifier;
        bool _updatesEnabled;

        public HockeyAppService()
        {
			_identifier = "YOUR_HOCKEYAPP_APP_ID";
        }

        public void RegisterForCrashes(Context context)
        {
            if(!string.IsNullOrEmpty(_identifier)) {
                CrashManager.Register(context, _identifier);
            }
        }

        public void RegisterForUpdates(Activity activity)
        {
            // Update calls also require _updatesEnabled, whose default is false;
            // RegisterForUpdates and UnregisterForUpdates check the same conditions, so they stay
            // paired.
            if (_updatesEnabled && !string.IsNullOrEmpty(_identifier))
            {
                UpdateManager.Register(activity, _identifier);
            }
        }

        public void UnregisterForUpdates()
        {
            if(_updatesEnabled && !string.IsNullOrEmpty(_identifier)) {
                UpdateManager.Unregister();
            }
        }

        public void RegisterForMetrics(Context context, Application app)
        {
            if(!string.IsNullOrEmpty(_identifier)) {
                MetricsManager.Register(context, app, _identifier);
            }
        }
    }
}
