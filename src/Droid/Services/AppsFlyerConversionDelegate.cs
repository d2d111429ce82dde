/*
 * Implements AppsFlyer's conversion listener as a Java object so the SDK can call back into it.
 * Every callback only writes to XLog: received data at debug level, failures at warning level.
 */
using System.Collections.Generic;
using GalviLor.Logging;

namespace Zalvidor.Droid.Services
{
	/// <summary>
	/// Receives AppsFlyer's install attribution; the app only logs it.
	/// </summary>
	public class AppsFlyerConversionDelegate : Java.Lang.Object, Com.Appsflyer.IAppsFlyerConversionListener
	{
		public void OnInstallConversionDataLoaded(IDictionary<string, string> conversionData)
		{
			// string.Join over a dictionary joins its KeyValuePairs, each printed as "[key,
			// value]".
			XLog.D("Install conversion: " + string.Join(", ", conversionData));
		}

		public void OnInstallConversionFailure(string errorMessage)
		{
			XLog.W("Install conversion failed: " + errorMessage);
		}

		public void OnAppOpenAttribution(IDictionary<string, string> attributionData)
		{
			XLog.D("App open attribution: " + string.Join(", ", attributionData));
		}

		public void OnAttributionFailure(string errorMessage)
		{
			XLog.W("App open attribution failed: " + errorMessage);
		}
	}
}
