// Stand-in for Android.App of Xamarin.Android (Mono.Android): Application, Activity with its lifecycle, services,
// the manifest attributes, dialogs, pending intents, alarms and notifications. DeviceRuntime drives them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
	/// <summary>The app process object; DeviceRuntime creates the app's [Application] subclass first.</summary>
	public class Application : ContextWrapper
	{
		internal readonly List<IActivityLifecycleCallbacks> LifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

		public Application()
		{
		}

		/// <summary>
		/// Both arguments are ignored and no Java peer is bound, unlike Xamarin.Android, where this
		/// constructor wraps an existing Java object.
		/// </summary>
		protected Application(IntPtr javaReference, JniHandleOwnership transfer)
		{
		}

		/// <summary>The application context.</summary>
		public static Context Context { get { return DeviceRuntime.Application; } }

		public virtual void OnCreate()
		{
		}

		public virtual void OnTerminate()
		{
		}

		public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			LifecycleCallbacks.Add(callback);
		}

		public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
		{
			LifecycleCallbacks.Remove(callback);
		}

		public interface IActivityLifecycleCallbacks : IJavaObject
		{
			void OnActivityCreated(Activity activity, Bundle savedInstanceState);
			void OnActivityStarted(Activity activity);
			void OnActivityResumed(Activity activity);
			void OnActivityPaused(Activity activity);
			void OnActivityStopped(Activity activity);
			void OnActivitySaveInstanceState(Activity activity, Bundle outState);
			void OnActivityDestroyed(Activity activity);
		}
	}

	public enum Result
	{
		Canceled = 0,
		Ok = -1,
		FirstUser = 1,
	}

	/// <summary>Where an activity is in its lifecycle.</summary>
	public enum ActivityState
	{
		Initialized,
		Created,
		Started,
		Resumed,
		Paused,
		Stopped,
		Destroyed,
	}

	/// <summary>
	/// A screen. DeviceRuntime creates it from an intent and runs its lifecycle; its views come from
	/// SetContentView and live under ContentView.
	/// </summary>
	public class Activity : ContextThemeWrapper
	{
		View _currentFocus;
		internal Activity Caller;
		internal int RequestCode = -1;
		internal Result ResultCode = Result.Canceled;
		internal Intent ResultData;

		public Activity()
		{
			ContentView = new Android.Widget.FrameLayout(this);
			ContentView.Id = global::Android.Resource.Id.Content;
		}

		public virtual Intent Intent { get; set; }

		/// <summary>The window's content: the layout set by SetContentView is its child.</summary>
		public ViewGroup ContentView { get; }

		public ActivityState State { get; internal set; }

		public bool IsFinishing { get; internal set; }

		public bool IsDestroyed { get { return State == ActivityState.Destroyed; } }

		public virtual LayoutInflater LayoutInflater { get { return LayoutInflater.From(this); } }

		public virtual MenuInflater MenuInflater { get { return new MenuInflater(this); } }

		public View CurrentFocus { get { return _currentFocus != null && _currentFocus.IsAttachedTo(ContentView) ? _currentFocus : null; } }

		internal void SetFocus(View view)
		{
			_currentFocus = view;
		}

		public void SetContentView(int layoutResID)
		{
			ContentView.RemoveAllViews();
			LayoutInflater.Inflate(layoutResID, ContentView, true);
		}

		public void SetContentView(View view)
		{
			ContentView.RemoveAllViews();
			ContentView.AddView(view);
		}

		public View FindViewById(int id)
		{
			return ContentView.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)ContentView.FindViewById(id);
		}

		/// <summary>Runs the action now on the main thread, otherwise posts it to the main looper.</summary>
		public void RunOnUiThread(Action action)
		{
			if (Looper.MyLooper() == Looper.MainLooper)
				action();
			else
				new Handler(Looper.MainLooper).Post(action);
		}

		public void SetResult(Result resultCode)
		{
			ResultCode = resultCode;
			ResultData = null;
		}

		public void SetResult(Result resultCode, Intent data)
		{
			ResultCode = resultCode;
			ResultData = data;
		}

		public override void StartActivity(Intent intent)
		{
			DeviceRuntime.StartActivity(this, intent, -1);
		}

		public virtual void StartActivityForResult(Intent intent, int requestCode)
		{
			DeviceRuntime.StartActivity(this, intent, requestCode);
		}

		/// <summary>Ends the activity; its result goes to the caller's OnActivityResult.</summary>
		public virtual void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			DeviceRuntime.FinishActivity(this);
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
			DeviceRuntime.DispatchLifecycle(this, c => c.OnActivityCreated(this, savedInstanceState));
		}

		protected virtual void OnStart()
		{
			DeviceRuntime.DispatchLifecycle(this, c => c.OnActivityStarted(this));
		}

		protected virtual void OnRestart()
		{
		}

		protected virtual void OnResume()
		{
			DeviceRuntime.DispatchLifecycle(this, c => c.OnActivityResumed(this));
		}

		protected virtual void OnPause()
		{
			DeviceRuntime.DispatchLifecycle(this, c => c.OnActivityPaused(this));
		}

		protected virtual void OnStop()
		{
			DeviceRuntime.DispatchLifecycle(this, c => c.OnActivityStopped(this));
		}

		protected virtual void OnDestroy()
		{
			DeviceRuntime.DispatchLifecycle(this, c => c.OnActivityDestroyed(this));
		}

		protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
		}

		public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
		{
		}

		// Called by DeviceRuntime; the subclasses of the Support library hook their fragments in here.
		internal virtual void PerformCreate(Bundle savedInstanceState)
		{
			State = ActivityState.Created;
			OnCreate(savedInstanceState);
		}

		internal virtual void PerformStart()
		{
			State = ActivityState.Started;
			OnStart();
		}

		internal void PerformRestart()
		{
			OnRestart();
		}

		internal virtual void PerformResume()
		{
			State = ActivityState.Resumed;
			OnResume();
			ContentView.DispatchAttached(true);
			if (_optionsMenu == null)
				InvalidateOptionsMenu();
		}

		internal virtual void PerformPause()
		{
			State = ActivityState.Paused;
			OnPause();
		}

		internal virtual void PerformStop()
		{
			State = ActivityState.Stopped;
			OnStop();
		}

		internal virtual void PerformDestroy()
		{
			State = ActivityState.Destroyed;
			OnDestroy();
			ContentView.DispatchAttached(false);
		}

		internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
		{
			OnActivityResult(requestCode, resultCode, data);
		}

		Menu _optionsMenu;
		bool _optionsMenuInvalid = true;

		/// <summary>The options menu (of the action bar), rebuilt on the main looper after InvalidateOptionsMenu.</summary>
		public IMenu OptionsMenu
		{
			get
			{
				if (_optionsMenu == null)
					_optionsMenu = new Menu();
				if (_optionsMenuInvalid)
				{
					_optionsMenuInvalid = false;
					_optionsMenu.Clear();
					CreateOptionsMenu(_optionsMenu);
				}
				return _optionsMenu;
			}
		}

		public void InvalidateOptionsMenu()
		{
			if (_optionsMenuInvalid && _optionsMenu != null)
				return;
			_optionsMenuInvalid = true;
			new Handler(Looper.MainLooper).Post(() =>
			{
				if (_optionsMenuInvalid && State >= ActivityState.Created && State < ActivityState.Destroyed)
					_ = OptionsMenu;
			});
		}

		/// <summary>Builds the options menu; the Support activity asks its fragments.</summary>
		internal virtual void CreateOptionsMenu(IMenu menu)
		{
		}

		/// <summary>Hands a chosen menu item to whoever handles it.</summary>
		internal virtual bool SelectOptionsItem(IMenuItem item)
		{
			return false;
		}

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Theme { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public bool Exported { get; set; }
		public bool Enabled { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions)
		{
			Actions = actions;
		}

		public string[] Actions { get; }
	}

	public enum StartCommandResult
	{
		NotSticky = 2,
		Sticky = 1,
		RedeliverIntent = 3,
	}

	[Flags]
	public enum StartCommandFlags
	{
		None = 0,
		Redelivery = 1,
		Retry = 2,
	}

	/// <summary>A background component; DeviceRuntime creates it on the first start or bind.</summary>
	public abstract class Service : ContextWrapper
	{
		public virtual void OnCreate()
		{
		}

		public abstract IBinder OnBind(Intent intent);

		public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			return StartCommandResult.Sticky;
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void OnTaskRemoved(Intent rootIntent)
		{
		}

		public void StopSelf()
		{
			DeviceRuntime.StopService(this);
		}
	}

	/// <summary>Handles each started intent in turn off the main thread, then stops itself.</summary>
	public abstract class IntentService : Service
	{
		readonly Queue<Intent> _pending = new Queue<Intent>();
		bool _running;

		/// <summary>
		/// The name is ignored in this stub; on Android it names the worker thread.
		/// </summary>
		protected IntentService(string name)
		{
		}

		protected IntentService()
		{
		}

		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			lock (_pending)
			{
				_pending.Enqueue(intent);
				if (_running)
					return StartCommandResult.NotSticky;
				_running = true;
			}
			DeviceRuntime.RunInBackground(HandleAll);
			return StartCommandResult.NotSticky;
		}

		void HandleAll()
		{
			while (true)
			{
				Intent intent;
				lock (_pending)
				{
					if (_pending.Count == 0)
					{
						_running = false;
						break;
					}
					intent = _pending.Dequeue();
				}
				OnHandleIntent(intent);
			}
			new Handler(Looper.MainLooper).Post(StopSelf);
		}

		protected abstract void OnHandleIntent(Intent intent);
	}

	[Flags]
	public enum PendingIntentFlags
	{
		OneShot = 0x40000000,
		NoCreate = 0x20000000,
		CancelCurrent = 0x10000000,
		UpdateCurrent = 0x08000000,
	}

	/// <summary>An intent to be sent later by someone else: an activity start or a broadcast.</summary>
	public sealed class PendingIntent : Java.Lang.Object
	{
		internal enum Kind
		{
			Activity,
			Broadcast,
			Service,
		}

		/// <summary>
		/// The factory methods below ignore the context and always build a new object, with the
		/// flags merely stored. On Android, flags such as NoCreate, UpdateCurrent or CancelCurrent
		/// decide whether an existing pending intent is returned or changed, and with NoCreate the
		/// result can be null. Here the result is never null.
		/// </summary>
		PendingIntent(Kind kind, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			TargetKind = kind;
			RequestCode = requestCode;
			Intent = intent;
			Flags = flags;
		}

		internal Kind TargetKind { get; }

		public int RequestCode { get; }

		public Intent Intent { get; }

		public PendingIntentFlags Flags { get; }

		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(Kind.Activity, requestCode, intent, flags);
		}

		public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(Kind.Broadcast, requestCode, intent, flags);
		}

		public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
		{
			return new PendingIntent(Kind.Service, requestCode, intent, flags);
		}

		/// <summary>Same target as another pending intent (kind, request code, action, component).</summary>
		public bool Matches(PendingIntent other)
		{
			return other != null && other.TargetKind == TargetKind && other.RequestCode == RequestCode
				&& other.Intent.Action == Intent.Action && other.Intent.ComponentType == Intent.ComponentType;
		}

		/// <summary>Performs the operation: starts the activity or service, or delivers the broadcast.</summary>
		public void Send()
		{
			Send(null, Result.Ok, null);
		}

		/// <summary>Performs the operation with the fill-in intent's extras added to the intent.</summary>
		public void Send(Context context, Result code, Intent intent)
		{
			var sent = new Intent(Intent);
			if (intent?.Extras != null)
				sent.PutExtras(intent.Extras);
			switch (TargetKind)
			{
				case Kind.Activity:
					DeviceRuntime.StartActivity(null, sent, -1);
					break;
				case Kind.Broadcast:
					DeviceRuntime.SendBroadcast(sent);
					break;
				case Kind.Service:
					DeviceRuntime.StartService(sent);
					break;
			}
		}
	}

	public enum AlarmType
	{
		RtcWakeup = 0,
		Rtc = 1,
		ElapsedRealtimeWakeup = 2,
		ElapsedRealtime = 3,
	}

	/// <summary>Fires pending intents at a time; the device's looper sends them when due.</summary>
	public class AlarmManager : Java.Lang.Object
	{
		public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
		{
			long elapsed = type == AlarmType.ElapsedRealtime || type == AlarmType.ElapsedRealtimeWakeup
				? triggerAtMillis
				: SystemClock.ElapsedRealtime() + (triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			DeviceRuntime.SetAlarm(elapsed, operation);
		}

		public void Cancel(PendingIntent operation)
		{
			DeviceRuntime.CancelAlarm(operation);
		}
	}

	public enum NotificationImportance
	{
		None = 0,
		Min = 1,
		Low = 2,
		Default = 3,
		High = 4,
	}

	[Flags]
	public enum NotificationDefaults
	{
		Sound = 1,
		Vibrate = 2,
		Lights = 4,
		All = -1,
	}

	public class NotificationChannel : Java.Lang.Object
	{
		public NotificationChannel(string id, string name, NotificationImportance importance)
		{
			Id = id;
			Name = name;
			Importance = importance;
		}

		public string Id { get; }

		public string Name { get; }

		public NotificationImportance Importance { get; }

		public string Description { get; set; }
	}

	/// <summary>A notification as built by NotificationCompat.Builder.</summary>
	public class Notification : Java.Lang.Object
	{
		public const string CategoryMessage = "msg";

		public string ChannelId { get; internal set; }
		public string ContentTitle { get; internal set; }
		public string ContentText { get; internal set; }
		public string BigText { get; internal set; }
		public string TickerText { get; internal set; }
		public string Category { get; internal set; }
		public int SmallIcon { get; internal set; }
		public int Color { get; internal set; }
		public int Defaults { get; internal set; }
		public int Priority { get; internal set; }
		public bool AutoCancel { get; internal set; }
		public bool OnlyAlertOnce { get; internal set; }
		public bool HasLargeIcon { get; internal set; }
		public PendingIntent ContentIntent { get; internal set; }
	}

	/// <summary>Posts notifications to the device.</summary>
	public class NotificationManager : Java.Lang.Object
	{
		public void CreateNotificationChannel(NotificationChannel channel)
		{
			// A channel with the same id is replaced outright, importance included. Android
			// instead keeps an existing channel and updates only its name, its description and, in
			// limited cases, its importance.
			DeviceRuntime.NotificationChannels[channel.Id] = channel;
		}

		public void Notify(string tag, int id, Notification notification)
		{
			DeviceRuntime.PostNotification(tag, id, notification);
		}

		public void Cancel(string tag, int id)
		{
			DeviceRuntime.CancelNotification(tag, id);
		}

		public void CancelAll()
		{
			DeviceRuntime.Notifications.Clear();
		}
	}

	public enum DialogFragmentStyle
	{
		Normal = 0,
		NoTitle = 1,
		NoFrame = 2,
		NoInput = 3,
	}

	[Flags]
	public enum PopBackStackFlags
	{
		None = 0,
		Inclusive = 1,
	}
}
