/*
 * Sets up the application process and turns chat events into system notifications while the app is
 * in the background. OnCreate registers the Context and several services, then bootstraps the
 * platform services, so the later UserController and ChatService lookups depend on that order. The
 * activity lifecycle callbacks keep a started-activity counter that the chat handlers read to
 * decide whether to notify. Each handler formats a localized text and passes it to
 * ShowSystemNotification, which posts through the manager created in OnCreate. Any activity resume
 * clears those notifications again.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Google.Places;
using GalviLor;
using GalviLor.Droid.Fonts;
using GalviLor.Logging;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Activities;
using Zalvidor.Droid.Services;
using Zalvidor.Droid.Utils;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;

namespace Zalvidor.Droid
{
	[Application]
	public class App : Application, Application.IActivityLifecycleCallbacks
	{
		/// <summary>
		/// Goes up on every started activity and down on every stopped one. When moving from
		/// activity A to B, B starts before A stops, so the count goes 1, 2, 1 and does not drop to
		/// zero during the switch.
		/// </summary>
		int _startedActivityCount;
		/// <summary>
		/// Set in OnCreate, which finishes before any activity resumes. Both OnActivityResumed and
		/// ShowSystemNotification use it.
		/// </summary>
		NotificationManagerCompat _notificationManager;

		/// <summary>
		/// Xamarin.Android calls this constructor when the Java runtime creates the managed
		/// Application peer.
		/// </summary>
		public App (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		public override void OnCreate()
		{
			base.OnCreate();

			// Needed by the CrossCurrentActivity plugin
			Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this);

			// Notification channels must exist before posting on Android 8 and later.
			// ShowSystemNotification posts to the channel named by the NotificationChannelId
			// resource.
			AndroidSystemNotificationService.CreateRequiredNotificationChannels(this);

			// Fixes the culture used by the resource strings, so notification texts come out in
			// this culture whatever the device locale is.
			Strings.Culture = CultureInfo.CreateSpecificCulture("nl-NL");

			Com.Appsflyer.AppsFlyerLib.Instance.SetGCMProjectNumber(this, Zalvidor.Resources.Strings.GCMSenderId);
			Com.Appsflyer.AppsFlyerLib.Instance.StartTracking(this, "YOUR_APPSFLYER_DEV_KEY");
			Com.Appsflyer.AppsFlyerLib.Instance.RegisterConversionListener(this, new AppsFlyerConversionDelegate());

			AppsFlyerUtil.Context = this;
			// Registers the application itself as Context, so services that are resolved later can
			// reach it through the locator.
			ServiceLocator.Register<Context>(this);

			ServiceLocator.Register<HockeyAppService>();
			ServiceLocator.Locate<HockeyAppService>().RegisterForCrashes(this);
			ServiceLocator.Locate<HockeyAppService>().RegisterForMetrics(this, this);
			ServiceLocator.Register<TypefaceManager>(TypefaceManager.GetFactory(Resource.Array.fonts));

			// The Android implementations are passed as type arguments, along with a log printer.
			// The UserController and ChatService lookups below rely on this call having run first.
			Bootstrapper.Bootstrap<AndroidMainThreadService, AndroidLocalStorageService, 
				AndroidDB, FacebookServiceAndroid, AndroidImageService, AndroidInAppNotificationService, 
				AndroidSystemNotificationService, AndroidSubscriptionService>(new XLogAndroidPrinter());

			ServiceLocator.Locate<UserController>().OnFacebookSessionResumed();

			// From this point on, the start and stop callbacks maintain _startedActivityCount.
			RegisterActivityLifecycleCallbacks(this);

			RegisterChatEventHandlers();

			_notificationManager = NotificationManagerCompat.From(this);

			GeolocationHelper.StartLocationService();

			PlacesApi.Initialize(this, GetString(Resource.String.google_maps_key));
		}

		public override void OnTerminate()
		{
			base.OnTerminate();

			UnregisterActivityLifecycleCallbacks(this);
		}

		/// <summary>
		/// True while at least one activity has been started and not yet stopped.
		/// </summary>
		public bool IsApplicationInForeground {
			get { return this._startedActivityCount > 0; }
		}

		public void ReturnToLoginActivity()
		{
			// NewTask lets this start from the application context. ClearTask removes the
			// activities already in the task, so the login screen ends up alone.
			Intent loginIntent = new Intent(Application.Context, typeof(LoginActivity))
				.AddFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
			StartActivity(loginIntent);
		}

		#region IActivityLifecycleCallbacks implementation

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
		}

		public void OnActivityResumed(Activity activity)
		{
			// Resuming any activity removes every notification this app has posted, including
			// those from ShowSystemNotification.
			_notificationManager.CancelAll();
		}

		public void OnActivityStarted(Activity activity)
		{
			this._startedActivityCount++;
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle instanceSate)
		{
		}

		public void OnActivityStopped(Activity activity)
		{
			this._startedActivityCount--;
		}

		#endregion

		void RegisterChatEventHandlers()
		{
			ChatService chatService = ServiceLocator.Locate<ChatService>();

			chatService.ReceivedMatchEvent += OnReceivedMatch;
			chatService.ReceivedUnMatchEvent += OnReceivedUnMatch;
			chatService.ReceivedSuperLikeEvent += OnReceivedSuperLike;
			chatService.ReceivedSuperLikeIgnoredEvent += OnReceivedSuperLikeIgnored;
			chatService.ChatMessageAddedEvent += OnChatMessageAdded;

			// The handlers are attached before the refresh, so events raised by the refresh can
			// already produce notifications.
			chatService.RefreshInBackgroundIfNecessary();
		}

		void OnReceivedMatch(Message message, Profile profile)
		{
			// Every handler starts with this guard: nothing is shown while an activity is visible
			// or when the event came from the current user.
			if (this.IsApplicationInForeground || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}
			// Profile may be null. The name argument is then null and formats as empty text.
			string matchText = string.Format(Strings.RemoteMatchNotificationTextFormat, profile?.FirstName);
			ShowSystemNotification(matchText, profile?.UserUUID, ISystemNotificationService.MatchNotificationId, SystemNotificationAction.ViewChat, profile?.UserUUID);
		}

		void OnReceivedUnMatch(Message message, Profile profile)
		{
			if (this.IsApplicationInForeground || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}
			string unMatchText = string.Format(Strings.RemoteUnMatchNotificationTextFormat, profile?.FirstName);
			// No id is passed, so MainActivity receives only the action extra.
			ShowSystemNotification(unMatchText, profile?.UserUUID, ISystemNotificationService.UnMatchNotificationId, SystemNotificationAction.ViewChatOverview);
		}

		void OnReceivedSuperLike(Message message, Profile profile)
		{
			if (this.IsApplicationInForeground || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}
			string superLikeText = string.Format(Strings.SuperLikeNotificationTextFormat, profile?.FirstName);
			// Uses the chat notification id with the sender's UUID as tag, so this notification
			// replaces that user's message notification, and the other way round.
			ShowSystemNotification(superLikeText, profile?.UserUUID, ISystemNotificationService.ChatNotificationId, SystemNotificationAction.ViewChat, profile?.UserUUID);
		}

		void OnReceivedSuperLikeIgnored(Message message, Profile profile)
		{
			if (this.IsApplicationInForeground || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}
			string superLikeIgnoredText = string.Format(Strings.SuperLikeIgnoredNotificationTextFormat, profile?.FirstName);
			ShowSystemNotification(superLikeIgnoredText, profile?.UserUUID, ISystemNotificationService.ChatNotificationId, SystemNotificationAction.ViewChatOverview);
		}

		void OnChatMessageAdded(Chat chat, Message message)
		{
			if (this.IsApplicationInForeground || message.FromUserUUID == message.MyUserUUID)
			{
				return;
			}
			string messageText;
			// With UnreadMessageCount 3, the multiple-messages text gets the count 3 and the name.
			// With 1 or 0, the single-message text is used.
			if (chat.UnreadMessageCount > 1)
			{
				messageText = string.Format(Strings.RemoteMultipleMessagesNotificationTextFormat, chat.UnreadMessageCount, chat.OtherProfile?.FirstName);
			}
			else
			{
				messageText = string.Format(Strings.RemoteMessageNotificationTextFormat, chat.OtherProfile?.FirstName);
			}
			// The other user's UUID is the tag, so each conversation keeps a single notification
			// that is updated on every new message.
			ShowSystemNotification(messageText, chat.OtherProfile?.UserUUID, ISystemNotificationService.ChatNotificationId, SystemNotificationAction.ViewChat, chat.OtherProfile?.UserUUID);
		}

		void ShowSystemNotification(string message, string notificationTag, int notificationId, SystemNotificationAction? action = null, string id = null)
		{
			Intent intent = new Intent(this, typeof(MainActivity))
				.AddFlags(ActivityFlags.ClearTop);
			if (action.HasValue)
			{
				// MainActivity reads these two extra keys. The action is stored as its int value.
				intent.PutExtra("Zalvidor.Droid.Activities.MainActivity.Action", (int)action.Value);
			}
			if (id != null)
			{
				intent.PutExtra("Zalvidor.Droid.Activities.MainActivity.Id", id);
			}
			// The request code differs per tag and id, so each notification keeps its own extras
			// instead of getting the pending intent of an earlier one back.
			PendingIntent pendingIntent = PendingIntent.GetActivity(this, (notificationTag + notificationId).GetHashCode(), intent,
				PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);
			// On Android 8 and later the channel's settings decide importance and alerts. The
			// defaults and priority set here take effect on older versions.
			NotificationCompat.Builder builder = new NotificationCompat.Builder(this, GetString(Resource.String.NotificationChannelId))
				.SetDefaults(NotificationCompat.DefaultAll)
				.SetCategory(Notification.CategoryMessage)
				.SetSmallIcon(Resource.Drawable.ic_zalvidor_notification)
				.SetColor(ContextCompat.GetColor(this, Resource.Color.primary))
				.SetContentTitle(Strings.AppName)
				.SetContentText(message)
				.SetTicker(message)
				.SetAutoCancel(true)
				.SetContentIntent(pendingIntent)
				.SetOnlyAlertOnce(false)
				.SetPriority(NotificationCompat.PriorityHigh);
			// Posting with a tag and id pair that is already shown replaces that notification
			// instead of adding another one.
			this._notificationManager.Notify(notificationTag, notificationId, builder.Build());
		}
	}
}
