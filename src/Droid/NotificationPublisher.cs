/*
 * Receives the alarms set for delayed notifications by AndroidSystemNotificationService. It reads
 * the stored fields back out of the extras and calls ScheduleSystemNotification without a delay,
 * so the notification is shown at once. It then tells LocationService the time it was shown.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Zalvidor.Droid
{
    [BroadcastReceiver]
    public class NotificationPublisher : BroadcastReceiver
    {
        public static string NOTIFICATION = "notification";

        public static string NOTIFICATION_TITLE = "title";
        public static string NOTIFICATION_MESSAGE = "message";
        public static string NOTIFICATION_PICTURE_URL = "picture_url";
        public static string NOTIFICATION_TAG = "tag";
        public static string NOTIFICATION_ACTION = "action";
        public static string NOTIFICATION_ID = "notification_id";

        public override void OnReceive(Context context, Intent intent)
        {
            Bundle bundle = intent.Extras;
            if (bundle != null)
            {
                string title = bundle.GetString(NOTIFICATION_TITLE);
                string message = bundle.GetString(NOTIFICATION_MESSAGE);
                string pictureUrl = bundle.GetString(NOTIFICATION_PICTURE_URL);
                string tag = bundle.GetString(NOTIFICATION_TAG);
                int notificationId = bundle.GetInt(NOTIFICATION_ID);
                // GetInt gives 0 when no action was stored, so a notification without an action
                // still passes action value 0.
                int action = bundle.GetInt(NOTIFICATION_ACTION);

                global::GalviLor.ServiceLocator.ServiceLocator.Locate<Zalvidor.Services.ISystemNotificationService>().ScheduleSystemNotification(
                    title,
                    message,
                    pictureUrl,
                    tag,
                    notificationId,
                    (Zalvidor.Services.SystemNotificationAction)action
                );
            }

            // This runs even when the intent had no extras and nothing was shown.
            global::GalviLor.ServiceLocator.ServiceLocator.Locate<Zalvidor.Services.LocationService>().NotificationIsShown(DateTime.UtcNow);
        }
    }
}
