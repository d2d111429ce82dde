// Stand-in for Plugin.CurrentActivity: keeps the activity the app is showing, which Plugin.Permissions asks.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
	public interface ICurrentActivity
	{
		Activity Activity { get; set; }

		void Init(Application application);

		void Init(Activity activity, Bundle bundle);
	}

	public static class CrossCurrentActivity
	{
		static readonly ICurrentActivity current = new CurrentActivityImplementation();

		public static ICurrentActivity Current
		{
			get { return current; }
		}
	}

	public class CurrentActivityImplementation : Java.Lang.Object, ICurrentActivity, Application.IActivityLifecycleCallbacks
	{
		public Activity Activity { get; set; }

		/// <summary>
		/// Follows the application's activities from now on.
		/// </summary>
		public void Init(Application application)
		{
			application.UnregisterActivityLifecycleCallbacks(this);
			application.RegisterActivityLifecycleCallbacks(this);
		}

		/// <summary>
		/// Only stores the activity, whereas the plugin's Init(Activity, Bundle) also registers
		/// with activity.Application; in this stub only Init(Application) follows later activities.
		/// </summary>
		public void Init(Activity activity, Bundle bundle)
		{
			Activity = activity;
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			Activity = activity;
		}

		public void OnActivityResumed(Activity activity)
		{
			Activity = activity;
		}

		public void OnActivityDestroyed(Activity activity)
		{
			if (Activity == activity)
				Activity = null;
		}

		public void OnActivityStarted(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityStopped(Activity activity)
		{
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}
	}
}
