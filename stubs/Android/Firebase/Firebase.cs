// Stand-in for Firebase.Iid and Firebase.Messaging (Firebase Cloud Messaging for Android). The phone's push
// token is FirebaseInstanceId.DeviceToken. The device program calls FirebaseInstanceId.DeliverNewToken() when
// Firebase has a (new) token for the app, which starts the app's INSTANCE_ID_EVENT service as Firebase does,
// and FirebaseMessaging.DeliverPush(data) to deliver a push message to the app's MESSAGING_EVENT service.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Iid
{
	public class FirebaseInstanceId : Java.Lang.Object
	{
		internal const string ActionInstanceIdEvent = "com.google.firebase.INSTANCE_ID_EVENT";

		static readonly FirebaseInstanceId instance = new FirebaseInstanceId();

		public static FirebaseInstanceId Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The push token Firebase gave this app on this phone.
		/// </summary>
		public static string DeviceToken { get; set; } = "fcm-" + Guid.NewGuid().ToString("N");

		public string Token
		{
			get { return DeviceToken; }
		}

		/// <summary>
		/// Called by the device program: Firebase tells the app that its token is new.
		/// </summary>
		public static void DeliverNewToken()
		{
			Application.Context.StartService(new Intent(ActionInstanceIdEvent));
		}
	}

	/// <summary>
	/// Hears of a new push token.
	/// </summary>
	public class FirebaseInstanceIdService : Service
	{
		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			if (intent?.Action == FirebaseInstanceId.ActionInstanceIdEvent)
				OnTokenRefresh();
			StopSelf();
			return StartCommandResult.NotSticky;
		}

		public virtual void OnTokenRefresh()
		{
		}
	}
}

namespace Firebase.Messaging
{
	public class FirebaseMessaging : Java.Lang.Object
	{
		internal const string ActionMessagingEvent = "com.google.firebase.MESSAGING_EVENT";

		static readonly FirebaseMessaging instance = new FirebaseMessaging();
		static readonly HashSet<string> topics = new HashSet<string>();

		public static FirebaseMessaging Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The topics the app has subscribed to, for the device to show.
		/// </summary>
		public static ICollection<string> SubscribedTopics
		{
			get { lock (topics) return new List<string>(topics); }
		}

		/// <summary>
		/// A leading "/topics/" is dropped; a name with other characters than letters, digits and
		/// -_.~% is refused.
		/// </summary>
		public void SubscribeToTopic(string topic)
		{
			if (topic != null && topic.StartsWith("/topics/", StringComparison.Ordinal))
				topic = topic.Substring("/topics/".Length);
			if (topic == null || !Regex.IsMatch(topic, "^[a-zA-Z0-9-_.~%]{1,900}$"))
				throw new ArgumentException("Invalid topic name: " + topic);
			lock (topics)
				topics.Add(topic);
		}

		/// <summary>
		/// Called by the device program: a push message with this data arrives for the app.
		/// </summary>
		public static void DeliverPush(IDictionary<string, string> data)
		{
			var intent = new Intent(ActionMessagingEvent);
			foreach (var entry in data)
				intent.PutExtra(entry.Key, entry.Value);
			Application.Context.StartService(intent);
		}
	}

	/// <summary>
	/// A push message: its data pairs.
	/// </summary>
	public class RemoteMessage : Java.Lang.Object
	{
		internal RemoteMessage(IDictionary<string, string> data)
		{
			Data = data;
		}

		public IDictionary<string, string> Data { get; private set; }
	}

	/// <summary>
	/// Receives push messages, each off the main thread, as Firebase does.
	/// </summary>
	public class FirebaseMessagingService : Service
	{
		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			if (intent?.Action != FirebaseMessaging.ActionMessagingEvent)
			{
				StopSelf();
				return StartCommandResult.NotSticky;
			}

			var data = new Dictionary<string, string>();
			var extras = intent.Extras;
			if (extras != null)
				foreach (var key in extras.KeySet())
					data[key] = extras.GetString(key);
			var message = new RemoteMessage(data);
			Android.DeviceRuntime.RunInBackground(() =>
			{
				try
				{
					OnMessageReceived(message);
				}
				finally
				{
					new Handler(Looper.MainLooper).Post(StopSelf);
				}
			});
			return StartCommandResult.NotSticky;
		}

		public virtual void OnMessageReceived(RemoteMessage message)
		{
		}
	}
}
