/*
 * Sends analytics events to the AppsFlyer SDK. Every LogEvent overload ends in the dictionary
 * overload. The fixed-arity versions pack up to three key/value pairs into a dictionary. The
 * dictionary overload checks the event name, converts each value to a Java object and calls
 * AppsFlyerLib.Instance.TrackEvent. The static Context property is shared by all calls and handed
 * to TrackEvent each time. The nested classes hold the event names, parameter keys and parameter
 * values that callers pass in.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Com.Appsflyer;

namespace Zalvidor.Util
{
	public static class AppsFlyerUtil
	{

		/// <summary>
		/// Gets or sets the context to use for logging events.
		/// </summary>
		public static Context Context { get; set; }

		/// <summary>
		/// Sets the user ID (Zalvidor user UUID) to log events under.
		/// </summary>
		public static void SetCustomerUserId(string customerUserId)
		{
			// Goes straight to the SDK singleton and, unlike event logging, does not use Context.
			AppsFlyerLib.Instance.SetCustomerUserId(customerUserId);
		}

		/// <summary>
		/// Records an event with no parameters.
		/// </summary>
		public static void LogEvent(string eventName)
		{
			// The null literal binds to the dictionary overload, the only two-argument one, which
			// treats null parameters as none.
			LogEvent(eventName, null);
		}

		/// <summary>
		/// Records an event with one parameter.
		/// </summary>
		public static void LogEvent(string eventName, string parameterKey, object parameterValue)
		{
			// Unused pair slots are passed as null keys, which the three-pair overload skips.
			LogEvent(eventName, parameterKey, parameterValue, null, null, null, null);
		}

		/// <summary>
		/// Records an event with two parameters.
		/// </summary>
		public static void LogEvent(string eventName, string parameterKey1, object parameterValue1, string parameterKey2, object parameterValue2)
		{
			LogEvent(eventName, parameterKey1, parameterValue1, parameterKey2, parameterValue2, null, null);
		}

		/// <summary>
		/// Records an event with three parameters.
		/// </summary>
		public static void LogEvent(string eventName, string parameterKey1, object parameterValue1, string parameterKey2, object parameterValue2, string parameterKey3, object parameterValue3)
		{
			// A null key drops its pair even if it has a value, and two equal non-null keys make
			// Dictionary.Add throw ArgumentException. Example: ("e", "a", 1, null, 5, "b", 2.0)
			// yields {a: 1, b: 2.0}.
			IDictionary<string, object> parameters = new Dictionary<string, object>();
			if (parameterKey1 != null)
				parameters.Add(parameterKey1, parameterValue1);
			if (parameterKey2 != null)
				parameters.Add(parameterKey2, parameterValue2);
			if (parameterKey3 != null)
				parameters.Add(parameterKey3, parameterValue3);
			LogEvent(eventName, parameters);
		}

		/// <summary>
		/// Records an event with the given dictionary of parameters.
		/// </summary>
		public static void LogEvent(string eventName, IDictionary<string, object> parameters)
		{
			// The name is checked before any conversion, so an empty name fails even when there
			// are no parameters.
			if (String.IsNullOrEmpty(eventName))
				throw new ArgumentException("Invalid event name", nameof(eventName));

			IDictionary<string, Java.Lang.Object> javaParameters = new Dictionary<string, Java.Lang.Object>();
			if (parameters != null)
			{
				foreach (var parameter in parameters)
				{
					Java.Lang.Object javaValue;

					// Only null, string, int, long, float and double are accepted. Boxed values
					// match their exact type only, so a short, bool or decimal throws instead of
					// being widened.
					if (parameter.Value == null)
						javaValue = null;
					else if (parameter.Value is string)
						javaValue = new Java.Lang.String((string)parameter.Value);
					else if (parameter.Value is int)
						javaValue = new Java.Lang.Integer((int)parameter.Value);
					else if (parameter.Value is long)
						javaValue = new Java.Lang.Long((long)parameter.Value);
					else if (parameter.Value is float)
						javaValue = new Java.Lang.Float((float)parameter.Value);
					else if (parameter.Value is double)
						javaValue = new Java.Lang.Double((double)parameter.Value);
					else
						throw new Exception("Don't know how to convert value of type " + parameter.Value.GetType().FullName + " to a Java.Lang.Object.");

					// Keys are copied unchanged, and a null value is added as a null Java entry.
					javaParameters.Add(parameter.Key, javaValue);
				}
			}
			// Context is read at the moment of the call, so assigning it later affects every
			// following event.
			AppsFlyerLib.Instance.TrackEvent(Context, eventName, javaParameters);
		}

		public static class Events
		{
			public const string CompleteRegistration = "af_complete_registration";
			public const string ListView = "af_list_view";
			public const string InitiatedCheckout = "af_initiated_checkout";
			public const string Purchase = "af_purchase";

			public const string CheckIn = "zalvidor_check_in";
			public const string Superlike = "zalvidor_superlike";
			public const string RateUser = "zalvidor_rate_user";
			public const string DeleteAccount = "zalvidor_delete_account";

			public const string BackgroundLocationsTopPicks = "zalvidor_background_locations_top_picks";
			public const string BackgroundLocationsNotificationShown = "zalvidor_background_locations_notification_shown";
			public const string BackgroundLocationsNotificationOpened = "zalvidor_background_locations_notification_opened";
		}

		public static class Parameters
		{
			// AppsFlyer recommended keys
			public const string RegistrationMethod = "af_registration_method";
			public const string ContentType = "af_content_type";
			public const string ContentId = "af_content_id";
			public const string Price = "af_price";
			public const string Currency = "af_currency";
			public const string Quantity = "af_quantity";

			// Zalvidor keys
			public const string UserRating = "zalvidor_user_rating";
			public const string BackgroundLocationsTopPicksCount = "zalvidor_background_locations_top_picks_count";
		}

		public static class Values
		{
			public const string Facebook = "facebook";

			public const string SubscriptionProducts = "subscription_products";

			public const string RemoteCheckIn = "remote_check_in";
			public const string TrendingCheckIn = "trending_check_in";
			public const string Superlike = "superlike";
		}

	}
}
