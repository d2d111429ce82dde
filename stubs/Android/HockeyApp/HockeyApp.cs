// Stand-in for HockeyApp (HockeySDK.Xamarin for Android): crash reports, update checks and usage metrics,
// which have no service here, so every call is taken and nothing more is done.
using Android.App;
using Android.Content;

namespace HockeyApp
{
	public class CrashManager : Java.Lang.Object
	{
		public static void Register(Context context, string appIdentifier)
		{
		}
	}

	public class UpdateManager : Java.Lang.Object
	{
		public static void Register(Activity activity, string appIdentifier)
		{
		}

		public static void Unregister()
		{
		}
	}
}

namespace HockeyApp.Metrics
{
	public class MetricsManager : Java.Lang.Object
	{
		/// <summary>
		/// Metrics are on once registered.
		/// </summary>
		public static void Register(Context context, Application application, string appIdentifier)
		{
			IsUserMetricsEnabled = true;
		}

		public static bool IsUserMetricsEnabled { get; private set; }

		public static void TrackEvent(string eventName)
		{
		}
	}
}
