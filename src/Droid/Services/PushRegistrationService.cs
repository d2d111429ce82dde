/*
 * Handles token registration on the IntentService worker thread: reads the current Firebase token,
 * stores it on UserController and subscribes to the global and release topics.
 */
using System;
using Android.App;
using Android.Content;
using Firebase.Iid;
using Firebase.Messaging;
using GalviLor.ServiceLocator;

namespace Zalvidor.Droid.Services
{
	[Service(Exported = false)]
	class PushRegistrationService : IntentService
	{
		static object locker = new object();

		public PushRegistrationService() : base("PushRegistrationService")
		{
		}

		protected override void OnHandleIntent(Intent intent)
		{
			try {
				// The static lock serializes handling across overlapping intents, and any
				// exception ends the run silently.
				lock(locker) {
					var token = FirebaseInstanceId.Instance.Token;
					SendRegistrationToAppServer(token);
					Subscribe(token);
				}
			} catch(Exception) {
			}
		}

		void SendRegistrationToAppServer(string token)
		{
			ServiceLocator.Locate<Zalvidor.Services.UserController>().PushToken = token;
		}

		void Subscribe(string token)
		{
			var configuration = "release";
			var topics = new[] { "/topics/global", "/topics/" + configuration };
			var messaging = FirebaseMessaging.Instance;
			foreach(var topic in topics) {
				// Each topic is tried separately so one failure does not skip the rest.
				try {
					messaging.SubscribeToTopic(topic);
				} catch(Exception) {
				}
			}
		}
	}
}
