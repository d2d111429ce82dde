/*
 * Shows local notifications either at once or after a delay in seconds. A delayed one is packed
 * into the extras of a broadcast for NotificationPublisher and set as an alarm.
 * NotificationPublisher later calls ScheduleSystemNotification again with no delay. An immediate
 * one opens MainActivity with the optional action. When a picture URL is given, Picasso loads the
 * picture first and it is posted as the large icon. Only the last alarm intent is remembered, for
 * CancelScheduledSystemNotification. On Android O and later, CreateRequiredNotificationChannels
 * has to run first, because the builder posts to that channel id.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Square.Picasso;
using Zalvidor.Droid.Activities;
using Zalvidor.Resources;
using Zalvidor.Services;
using NotificationCompat = Android.Support.V4.App.NotificationCompat;

namespace Zalvidor.Droid
{
    public class AndroidSystemNotificationService : ISystemNotificationService
    {
		public static void CreateRequiredNotificationChannels(Context context)
		{
			// Notification channels exist only from API 26; older versions need none.
			if (Build.VERSION.SdkInt < BuildVersionCodes.O) return;
			
			var channelId = context.GetString(Resource.String.NotificationChannelId);
			var channelName = context.GetString(Resource.String.NotificationChannelName);
			var importance = NotificationImportance.Default;
			var channel = new NotificationChannel(channelId, channelName, importance);

			var notificationManager = (NotificationManager)context.GetSystemService(Context.NotificationService);
			notificationManager.CreateNotificationChannel(channel);
		}
		
		public override void ScheduleSystemNotification(string title, string message, string pictureUrl, string notificationTag, int notificationId, SystemNotificationAction? action = null, int delay = 0)
        {
	        // All work is posted to the main thread because Picasso's Into must be called there.
	        new Handler(Looper.MainLooper).Post(
				() =>
				{
					var context = Application.Context;
					
					// Delay is in seconds: 30 sets the alarm to the current elapsed time plus
					// 30000 ms.
					if (delay > 0)
					{
						var alarmIntent = new Intent(context, typeof(NotificationPublisher));
						alarmIntent.PutExtra(NotificationPublisher.NOTIFICATION_TITLE, title);
						alarmIntent.PutExtra(NotificationPublisher.NOTIFICATION_MESSAGE, message);
						alarmIntent.PutExtra(NotificationPublisher.NOTIFICATION_TAG, notificationTag);
						alarmIntent.PutExtra(NotificationPublisher.NOTIFICATION_ID, notificationId);
						if (pictureUrl != null)
						{
							alarmIntent.PutExtra(NotificationPublisher.NOTIFICATION_PICTURE_URL, pictureUrl);
						}
						if (action != null)
						{
							alarmIntent.PutExtra(NotificationPublisher.NOTIFICATION_ACTION, (int)action.Value);
						}

						// Request code 0 with UpdateCurrent gives every delayed notification the
						// same PendingIntent, so a new schedule overwrites the previous extras and
						// replaces its alarm.
						_alarmPendingIntent = PendingIntent.GetBroadcast(context, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);

						var alarmManager = context.GetSystemService(Context.AlarmService).JavaCast<AlarmManager>();
						// Elapsed time counts deep sleep, and the wakeup type wakes the device
						// when the alarm is due.
						alarmManager.Set(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + delay * 1000, _alarmPendingIntent);
					}
					else
					{
						var intent = new Intent(context, typeof(MainActivity));
						intent.AddFlags(ActivityFlags.ClearTop);
						if (action != null)
						{
							intent.PutExtra(MainActivity.ACTION, (int)action.Value);
						}
						// OneShot lets the content intent be used only once. The request code differs
						// per tag and id, so each notification keeps its own extras.
						var pendingIntent = PendingIntent.GetActivity(context, (notificationTag + notificationId).GetHashCode(), intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

						var channelId = context.GetString(Resource.String.NotificationChannelId);
						var notificationBuilder = new NotificationCompat.Builder(context, channelId)
							.SetDefaults((int)NotificationDefaults.All)
							.SetCategory(Notification.CategoryMessage)
							.SetSmallIcon(Resource.Drawable.ic_notification)
							.SetStyle(new NotificationCompat.BigTextStyle().BigText(message))
							.SetColor(ContextCompat.GetColor(context, Resource.Color.ZalvidorSalmon))
							.SetContentTitle(title ?? Strings.AppName)
							.SetContentText(message)
							.SetTicker(message)
							.SetAutoCancel(true)
							.SetContentIntent(pendingIntent)
							.SetOnlyAlertOnce(false)
							.SetPriority(NotificationCompat.PriorityHigh);

						// Declared first so that the callback can refer to its own target when it
						// removes it from the list.
						Target target = null;
						target = new Target((Bitmap bitmap) =>
						{
							// Removing the target lets it be collected once the picture has been
							// handled.
							_loadingTargets.Remove(target);
							if (bitmap != null)
							{
								// The picture is squared to the platform's large-icon width so
								// that it is not stretched.
								var largeIconSize = context.Resources.GetDimensionPixelSize(Android.Resource.Dimension.NotificationLargeIconWidth);
								var largeIcon = BitmapUtils.CreateSquaredBitmap(bitmap, largeIconSize);
								notificationBuilder.SetLargeIcon(largeIcon);
							}

			                var notification = notificationBuilder.Build();

			                // Posting again with the same tag and id replaces the notification
			                // already shown.
			                NotificationManagerCompat.From(context).Notify(notificationTag, notificationId, notification);
						});

		                if (String.IsNullOrEmpty(pictureUrl))
						{
							// With no picture, the callback runs at once with null and the
							// notification is posted without a large icon.
							target.Continue();
						}
						else
						{
							// Picasso holds the target only weakly, so it is kept until the picture
							// has loaded or failed.
							_loadingTargets.Add(target);
							Picasso.With(context).Load(pictureUrl).Into(target);
						}
					}
				}
			);
        }

		public override void CancelScheduledSystemNotification()
		{
			if (_alarmPendingIntent != null)
			{
				var context = Application.Context;
				var alarmManager = context.GetSystemService(Context.AlarmService).JavaCast<AlarmManager>();
				alarmManager.Cancel(_alarmPendingIntent);
				_alarmPendingIntent = null;
			}
		}

		/// <summary>
		/// Turns Picasso's callbacks into one action: a loaded picture passes the bitmap, while a
		/// failure or Continue passes null, so the notification is posted in every case.
		/// </summary>
		class Target : Java.Lang.Object, ITarget
        {
            private Action<Bitmap> _callback;

            public Target(Action<Bitmap> callback)
            {
                _callback = callback;
            }

            public void Continue()
            {
                _callback(null);
            }

            public void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom from)
            {
                _callback(bitmap);
            }

            public void OnBitmapFailed(Drawable errorDrawable)
            {
                _callback(null);
            }

            public void OnPrepareLoad(Drawable placeHolderDrawable)
            {
            }
        }

        /// <summary>
        /// Set only in the delayed branch and cleared after cancelling.
        /// </summary>
        private PendingIntent _alarmPendingIntent;

        /// <summary>
        /// Targets whose notification waits for its picture.
        /// </summary>
        private readonly List<Target> _loadingTargets = new List<Target>();
    }
}
