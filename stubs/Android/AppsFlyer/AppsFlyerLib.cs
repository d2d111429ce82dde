// Stand-in for Com.Appsflyer (AppsFlyer's Android SDK binding): attribution and event tracking, which has no
// service here, so every call is taken and nothing more is done.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Com.Appsflyer
{
	/// <summary>
	/// Receives conversion data; none comes here.
	/// </summary>
	public interface IAppsFlyerConversionListener : Android.Runtime.IJavaObject
	{
	}

	public class AppsFlyerLib : Java.Lang.Object
	{
		static readonly AppsFlyerLib instance = new AppsFlyerLib();

		public static AppsFlyerLib Instance
		{
			get { return instance; }
		}

		public void StartTracking(Application application, string devKey)
		{
		}

		public void RegisterConversionListener(Context context, IAppsFlyerConversionListener conversionDataListener)
		{
		}

		public void SetGCMProjectNumber(Context context, string projectNumber)
		{
		}

		public void SetCustomerUserId(string id)
		{
		}

		public void TrackEvent(Context context, string eventName, IDictionary<string, Java.Lang.Object> eventValues)
		{
		}
	}
}
