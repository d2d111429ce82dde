/*
 * Handles incoming Firebase messages. A timeline_appearances message with args becomes a system
 * notification, and every message then triggers a chat refresh on the main thread.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Firebase.Messaging;
using Android.Util;
using Zalvidor.Services;
using GalviLor.ServiceLocator;
using Newtonsoft.Json;
using Zalvidor.Model;
using Android.OS;

namespace Zalvidor.Droid.Services
{
	[Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
	public class PushMessageListenerService : FirebaseMessagingService
	{
		class TimelineAppearance
		{
			public string Name { get; set; }
			public int Count { get; set; }
		}

		const string KEY_ARGS = "args";
		const string KEY_TYPE = "type";
		const string VALUE_TYPE_TIMELINE_APPEARANCE = "timeline_appearances";

		Handler _handler = new Handler(Looper.MainLooper);

		public override void OnMessageReceived(RemoteMessage message)
		{
			base.OnMessageReceived(message);

			var data = message.Data;
			if(data != null && data.ContainsKey(KEY_TYPE) && VALUE_TYPE_TIMELINE_APPEARANCE == data[KEY_TYPE] && data.ContainsKey(KEY_ARGS)) {
				var str = data[KEY_ARGS];
				// A malformed args value or a notification failure is swallowed, and the chat
				// refresh below still runs.
				try {
					// ["Name",1]
					var arr = JsonConvert.DeserializeObject<object[]>(str);
					// Convert.ToInt32 accepts the long that Json.NET produces for integer
					// elements, so ["Name",3] yields Count 3.
					var appearance = new TimelineAppearance {
						Name = (string)arr[0],
						Count = Convert.ToInt32(arr[1])
					};

					var notificator = ServiceLocator.Locate<ISystemNotificationService>();
					var notificationMessage = notificator.GetTimelineAppearanceNotificationMessage(appearance.Name, appearance.Count);
					notificator.ScheduleSystemNotification(null, notificationMessage, null, "tag", notificationId: ISystemNotificationService.TimelineAppearanceNotificationId);
				} catch(Exception) {
				}
			}

			var chatService = ServiceLocator.Locate<ChatService>();
			if(Looper.MyLooper() == Looper.MainLooper) {
				DoRefresh(chatService);
			} else {
				// Off the main thread, the caller blocks until the posted refresh finishes. The
				// lock is taken before posting, so Wait is reached first. Wait releases lck so the
				// main thread can Enter, and Pulse wakes this thread after Refresh completes.
				object lck = new object();
				lock(lck) {
					_handler.Post(async () => {
						Monitor.Enter(lck);
						try {
							await chatService.Refresh();
						} finally {
							Monitor.Pulse(lck);
							Monitor.Exit(lck);
						}
					});
					Monitor.Wait(lck);
				}
			}
		}

		async void DoRefresh(ChatService chatService)
		{
			await chatService.Refresh();
		}
	}
}
