// Part of the Android stand-in: the phone's side of the platform. DeviceRuntime plays the Android system for the
// app: it creates the [Application] class, starts activities, services and receivers from intents, keeps the
// activity stack, dialogs, toasts, notifications, alarms and other apps' intents, and runs the one main
// looper. The console device program (stubs/Device) and tests drive the app only through this class and the
// public members of the views.
//
// API for the device program (all calls on the thread that called Start, the main thread):
//   Settings (before Start):
//     ResourcesPath        folder with the app's Android resources (layout/, menu/, values/, drawable*/ ...);
//                          default <app base dir>/Resources (src/Droid/Resources copied to the output).
//     ManifestPath         AndroidManifest.xml; default <app base dir>/AndroidManifest.xml (package, versionName,
//                          receivers' intent filters). Optional.
//     ExternalStoragePath  what Android.OS.Environment.ExternalStorageDirectory gives; default <Personal>/sdcard.
//     OtherAppSchemes      URI schemes other apps on the phone handle (browser, store, maps ...).
//   Start(appAssembly)     makes this thread the main thread (with its SynchronizationContext), creates the app's
//                          [Application] class and calls OnCreate (the app assembly is found if not given).
//   LaunchMainActivity()   starts the [Activity(MainLauncher = true)] class, as tapping the app icon does.
//   RunUntilIdle(quietMillis)  runs the main looper (and due alarms) until nothing has been posted for quietMillis
//                          and no background work of the stand-in (intent services) is running.
//   RunFor(duration)       runs the main looper for that long (a "wait").
//   Post(action)           runs an action on the main looper.
//   Activities / TopActivity   the activity stack, bottom to top (finished ones are gone).
//   Dialogs / TopDialog    open dialogs, oldest first (AlertDialogs and DialogFragments' dialogs).
//   Toasts                 texts of toasts shown; the device clears it after printing.
//   Notifications          posted notifications (tag, id, Notification); TapNotification(index) sends the
//                          content intent and removes an auto-cancel one.
//   OtherAppIntents        other apps in front of the app, as the intents handed to them (ACTION_VIEW of a URL,
//                          store, maps); nothing runs them. The app's top activity is paused and stopped while one
//                          is in front; an activity the app starts comes in front of them all.
//   Back()                 the back key: leaves the last other app (the app's top activity resumes when none is left),
//                          else cancels the top dialog if cancelable, else the top activity's OnBackPressed.
//   SelectMenuItem(itemId) taps an options menu item of the top activity (Activity.OptionsMenu lists them).
//   SendBroadcast(intent)  delivers to the app's receivers; Boot() sends BOOT_COMPLETED.
//   Alarms                 pending alarms (elapsed-realtime due time, PendingIntent); fired by the looper when due.
//   RunningServices        services created and not yet destroyed.
//   KeyboardShown          whether the soft keyboard is up.
//   Logcat                 where Android.Util.Log writes (default: nothing).
//   UncaughtException      when set, exceptions thrown by looper messages go to it and the looper goes on;
//                          otherwise they are rethrown from RunUntilIdle / RunFor (the app "crashes").
//   For library stand-ins: DeliverActivityResult(activity, requestCode, result, data) hands a result (e.g. from a
//   login or camera screen) to an activity's OnActivityResult on the main looper.
// What the screen shows and how a person acts on it, through the views' own public members:
//   Activity.ContentView (the window's views), Activity.OptionsMenu (IMenu: ItemId, TitleFormatted, IsVisible),
//   Dialog.Title / Message / Items / Buttons / ContentView and Dialog.Click(which: -1 positive, -2 negative,
//   -3 neutral, or an item index); View.Id with Resources.GetResourceEntryName(id), View.IsShown, TextView.Text /
//   Hint, ImageView.Source, CompoundButton.Checked, NumberPicker.Value, Toolbar.Title, TabLayout.GetTabAt(i)
//   (Text, Icon.Source, IsSelected), ViewPager.CurrentPageView, RecyclerView children (one per item, in order).
//   Taps: View.PerformClick (a CompoundButton toggles), View.DispatchTouchEvent(new MotionEvent(...)); typing:
//   TextView.Text = ..., TextView.OnEditorAction(ImeAction); TabLayout.Tab.Select(); ViewPager.SetCurrentItem;
//   SwipeRefreshLayout.PerformRefresh(); NumberPicker.PerformValueChange(n); a drag: the app's own touch handler
//   calls ItemTouchHelper.StartDrag, then RecyclerView.ItemTouchHelper.MoveDraggedTo(position).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;

namespace Android
{
	/// <summary>A notification on the device's notification shade.</summary>
	public sealed class PostedNotification
	{
		internal PostedNotification(string tag, int id, Notification notification)
		{
			Tag = tag;
			Id = id;
			Notification = notification;
		}

		public string Tag { get; }

		public int Id { get; }

		public Notification Notification { get; internal set; }
	}

	/// <summary>An alarm set through AlarmManager.</summary>
	public sealed class Alarm
	{
		internal Alarm(long dueElapsedMillis, PendingIntent operation)
		{
			DueElapsedMillis = dueElapsedMillis;
			Operation = operation;
		}

		/// <summary>Due time in SystemClock.ElapsedRealtime milliseconds.</summary>
		public long DueElapsedMillis { get; }

		public PendingIntent Operation { get; }
	}

	public static class DeviceRuntime
	{
		static Assembly _appAssembly;
		static Type _applicationType;
		static readonly List<Activity> _activities = new List<Activity>();
		static readonly List<Dialog> _dialogs = new List<Dialog>();
		static readonly List<Alarm> _alarms = new List<Alarm>();
		static readonly Dictionary<Type, Service> _services = new Dictionary<Type, Service>();
		static readonly AlarmManager _alarmManager = new AlarmManager();
		static readonly NotificationManager _notificationManager = new NotificationManager();
		static readonly InputMethodManager _inputMethodManager = new InputMethodManager();
		static int _backgroundWork;
		static int _startId;
		static XDocument _manifest;

		public static string ResourcesPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		public static string ManifestPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");

		public static string ExternalStoragePath { get; set; } = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create), "sdcard");

		public static List<string> OtherAppSchemes { get; } = new List<string> { "http", "https", "market", "geo", "mailto", "tel" };

		public static Application Application { get; private set; }

		public static IReadOnlyList<Activity> Activities { get { return _activities; } }

		public static Activity TopActivity { get { return _activities.Count > 0 ? _activities[_activities.Count - 1] : null; } }

		public static IReadOnlyList<Dialog> Dialogs { get { return _dialogs; } }

		public static Dialog TopDialog { get { return _dialogs.Count > 0 ? _dialogs[_dialogs.Count - 1] : null; } }

		public static List<string> Toasts { get; } = new List<string>();

		public static List<PostedNotification> Notifications { get; } = new List<PostedNotification>();

		public static Dictionary<string, NotificationChannel> NotificationChannels { get; } = new Dictionary<string, NotificationChannel>();

		public static List<Intent> OtherAppIntents { get; } = new List<Intent>();

		public static IReadOnlyList<Alarm> Alarms { get { return _alarms; } }

		public static IReadOnlyCollection<Service> RunningServices { get { return _services.Values; } }

		public static bool KeyboardShown { get; set; }

		public static TextWriter Logcat { get; set; } = TextWriter.Null;

		public static event Action<Exception> UncaughtException;

		/// <summary>The assembly holding the app's [Application] class.</summary>
		public static Assembly AppAssembly
		{
			get
			{
				if (_appAssembly == null)
				{
					var entry = Assembly.GetEntryAssembly();
					if (entry != null)
					{
						foreach (var name in entry.GetReferencedAssemblies())
						{
							try
							{
								Assembly.Load(name);
							}
							catch (Exception)
							{
							}
						}
					}
					foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						if (assembly.IsDynamic || assembly == typeof(DeviceRuntime).Assembly)
							continue;
						Type[] types;
						try
						{
							types = assembly.GetTypes();
						}
						catch (ReflectionTypeLoadException e)
						{
							types = e.Types.Where(t => t != null).ToArray();
						}
						_applicationType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
						if (_applicationType != null)
						{
							_appAssembly = assembly;
							break;
						}
					}
				}
				return _appAssembly;
			}
		}

		/// <summary>The app's Resource class: "Resource" in the namespace of its [Application] class.</summary>
		public static Type ResourceClass
		{
			get
			{
				var assembly = AppAssembly;
				return assembly?.GetType(_applicationType.Namespace + ".Resource");
			}
		}

		static XDocument Manifest
		{
			get
			{
				if (_manifest == null && File.Exists(ManifestPath))
					_manifest = XDocument.Load(ManifestPath);
				return _manifest;
			}
		}

		public static string PackageName
		{
			get
			{
				var package = (string)Manifest?.Root.Attribute("package");
				return package ?? AppAssembly?.GetName().Name.ToLowerInvariant();
			}
		}

		public static string VersionName
		{
			get { return (string)Manifest?.Root.Attribute(Android.Content.Res.Resources.AndroidNs + "versionName") ?? "1.0"; }
		}

		/// <summary>
		/// Makes this thread the main thread, creates the [Application] class and calls its OnCreate. The app is
		/// the loaded (or referenced) assembly with an [Application] class, or the given one.
		/// </summary>
		public static void Start(Assembly appAssembly = null)
		{
			Looper.MainLooper.Prepare();
			// The app's private folder (Personal, i.e. $HOME/Documents): .NET gives "" while it is missing.
			System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create);
			Directory.CreateDirectory(ExternalStoragePath);
			if (appAssembly != null)
			{
				_appAssembly = appAssembly;
				_applicationType = appAssembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null);
			}
			if (AppAssembly == null || _applicationType == null)
				throw new InvalidOperationException("No [Application] class is loaded");
			var ctor = _applicationType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
			Application = ctor != null
				? (Application)ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
				: (Application)Activator.CreateInstance(_applicationType, true);
			Application.OnCreate();
		}

		/// <summary>Starts the MainLauncher activity, as the launcher icon does.</summary>
		public static void LaunchMainActivity()
		{
			var main = AppAssembly.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
			if (main == null)
				throw new InvalidOperationException("No [Activity(MainLauncher = true)] class in the app");
			var intent = new Intent(Application, main) { Action = Intent.ActionMain };
			StartActivity(null, intent.AddFlags(ActivityFlags.NewTask), -1);
		}

		public static void Post(Action action)
		{
			Looper.MainLooper.Enqueue(action, 0);
		}

		/// <summary>Runs the main looper until it has been quiet for quietMillis (at most timeoutMillis in all).</summary>
		public static void RunUntilIdle(int quietMillis = 300, int timeoutMillis = 60000)
		{
			var looper = Looper.MainLooper;
			long deadline = SystemClock.ElapsedRealtime() + timeoutMillis;
			long lastWork = SystemClock.ElapsedRealtime();
			while (true)
			{
				if (RunOne())
				{
					lastWork = SystemClock.ElapsedRealtime();
					continue;
				}
				long now = SystemClock.ElapsedRealtime();
				if (Volatile.Read(ref _backgroundWork) > 0 || looper.LastEnqueued > lastWork)
					lastWork = Math.Max(lastWork, Volatile.Read(ref _backgroundWork) > 0 ? now : looper.LastEnqueued);
				if (now - lastWork >= quietMillis || now >= deadline)
					return;
				looper.WaitForMessage((int)Math.Max(1, Math.Min(quietMillis - (now - lastWork), WaitUntilNext(now))));
			}
		}

		/// <summary>Runs the main looper for the given time.</summary>
		public static void RunFor(TimeSpan duration)
		{
			long end = SystemClock.ElapsedRealtime() + (long)duration.TotalMilliseconds;
			while (true)
			{
				if (RunOne())
					continue;
				long now = SystemClock.ElapsedRealtime();
				if (now >= end)
					return;
				Looper.MainLooper.WaitForMessage((int)Math.Max(1, Math.Min(end - now, WaitUntilNext(now))));
			}
		}

		static long WaitUntilNext(long now)
		{
			long next = long.MaxValue;
			var due = Looper.MainLooper.NextDue();
			if (due != null)
				next = due.Value - now;
			foreach (var alarm in _alarms)
				next = Math.Min(next, alarm.DueElapsedMillis - now);
			return Math.Max(1, Math.Min(next, 100));
		}

		/// <summary>Fires one due alarm or runs one due message; false when there was none.</summary>
		static bool RunOne()
		{
			var alarm = _alarms.FirstOrDefault(a => a.DueElapsedMillis <= SystemClock.ElapsedRealtime());
			if (alarm != null)
			{
				_alarms.Remove(alarm);
				Guard(alarm.Operation.Send);
				return true;
			}
			var action = Looper.MainLooper.TakeDue();
			if (action == null)
				return false;
			Guard(action);
			return true;
		}

		static void Guard(Action action)
		{
			var handler = UncaughtException;
			if (handler == null)
			{
				action();
				return;
			}
			try
			{
				action();
			}
			catch (Exception e)
			{
				handler(e);
			}
		}

		/// <summary>Runs work off the main thread; RunUntilIdle waits for it.</summary>
		internal static void RunInBackground(Action work)
		{
			Interlocked.Increment(ref _backgroundWork);
			System.Threading.Tasks.Task.Run(() =>
			{
				try
				{
					work();
				}
				catch (Exception e)
				{
					Post(() => throw new TargetInvocationException(e));
				}
				finally
				{
					Interlocked.Decrement(ref _backgroundWork);
				}
			});
		}

		internal static Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case Context.AlarmService: return _alarmManager;
				case Context.NotificationService: return _notificationManager;
				case Context.InputMethodService: return _inputMethodManager;
				default: return null;
			}
		}

		// ---- activities ----

		/// <summary>The component for an intent: an app activity, another app, or null when nothing handles it.</summary>
		internal static ComponentName ResolveActivity(Intent intent)
		{
			if (intent.ComponentType != null)
				return typeof(Activity).IsAssignableFrom(intent.ComponentType) ? new ComponentName(PackageName, intent.ComponentType.FullName) : null;
			var scheme = intent.Data?.Scheme;
			if (intent.Action == Intent.ActionView && scheme != null && OtherAppSchemes.Contains(scheme))
				return new ComponentName(scheme, intent.Action);
			return null;
		}

		internal static void StartActivity(Activity caller, Intent intent, int requestCode)
		{
			if (ResolveActivity(intent) == null)
				throw new ActivityNotFoundException("No Activity found to handle " + intent);
			if (intent.ComponentType == null)
			{
				OtherAppIntents.Add(intent);
				Post(() =>
				{
					var top = TopActivity;
					if (top?.State == ActivityState.Resumed)
						top.PerformPause();
					if (top?.State == ActivityState.Paused)
						top.PerformStop();
				});
				return;
			}
			Post(() => Launch(caller, intent, requestCode));
		}

		static void Launch(Activity caller, Intent intent, int requestCode)
		{
			var type = intent.ComponentType;
			var launchMode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? Android.Content.PM.LaunchMode.Multiple;
			var top = TopActivity;
			var toFinish = new List<Activity>();
			OtherAppIntents.Clear();

			if ((intent.Flags & ActivityFlags.ClearTask) != 0)
			{
				toFinish.AddRange(_activities);
			}
			else
			{
				var existing = _activities.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
				bool reuse = existing != null && (launchMode == Android.Content.PM.LaunchMode.SingleTask || launchMode == Android.Content.PM.LaunchMode.SingleInstance
					|| (launchMode == Android.Content.PM.LaunchMode.SingleTop && existing == top)
					|| ((intent.Flags & ActivityFlags.ClearTop) != 0 && (intent.Flags & ActivityFlags.SingleTop) != 0));
				if (existing != null && (reuse || (intent.Flags & ActivityFlags.ClearTop) != 0))
				{
					int index = _activities.IndexOf(existing);
					toFinish.AddRange(_activities.Skip(index + 1));
					if (!reuse)
						toFinish.Add(existing);
				}
				if (existing != null && reuse)
				{
					// Brought to the front: what is above it finishes and it resumes.
					foreach (var activity in toFinish.AsEnumerable().Reverse())
					{
						activity.IsFinishing = true;
						if (activity.State == ActivityState.Resumed)
							activity.PerformPause();
						_activities.Remove(activity);
					}
					Resume(existing);
					foreach (var activity in toFinish.AsEnumerable().Reverse())
						StopAndDestroy(activity);
					return;
				}
			}

			foreach (var activity in toFinish)
				activity.IsFinishing = true;
			if (top != null && top.State == ActivityState.Resumed)
				top.PerformPause();

			var created = (Activity)Activator.CreateInstance(type, true);
			created.Intent = intent;
			created.Caller = caller;
			created.RequestCode = requestCode;
			_activities.Add(created);
			created.PerformCreate(null);
			if (created.IsFinishing)
			{
				// Finish() in OnCreate: it goes straight to OnDestroy and the previous screen comes back.
				_activities.Remove(created);
				created.PerformDestroy();
				RemoveDialogsOf(created);
				if (top != null && !top.IsFinishing && top.State == ActivityState.Paused)
					top.PerformResume();
			}
			else
			{
				created.PerformStart();
				// Finish() in OnStart (e.g. from a fragment's OnCreateView): no OnResume, as on Android.
				if (!created.IsFinishing)
					created.PerformResume();
			}

			foreach (var activity in toFinish)
			{
				_activities.Remove(activity);
				StopAndDestroy(activity);
			}
			if (top != null && !top.IsFinishing && top.State == ActivityState.Paused && TopActivity != top)
				top.PerformStop();
		}

		static void StopAndDestroy(Activity activity)
		{
			if (activity.State == ActivityState.Resumed)
				activity.PerformPause();
			if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started)
				activity.PerformStop();
			if (activity.State != ActivityState.Destroyed)
				activity.PerformDestroy();
			RemoveDialogsOf(activity);
		}

		static void RemoveDialogsOf(Activity activity)
		{
			_dialogs.RemoveAll(d => d.OwnerActivity == activity);
		}

		internal static void FinishActivity(Activity activity)
		{
			Post(() =>
			{
				if (activity.State == ActivityState.Destroyed || !_activities.Contains(activity))
					return;
				bool wasTop = activity == TopActivity;
				if (activity.State == ActivityState.Resumed)
					activity.PerformPause();
				_activities.Remove(activity);
				var caller = activity.Caller;
				if (activity.RequestCode >= 0 && caller != null && caller.State != ActivityState.Destroyed)
					caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
				var next = TopActivity;
				if (wasTop && next != null)
					Resume(next);
				StopAndDestroy(activity);
			});
		}

		/// <summary>An activity coming back in front: a stopped one restarts and starts, then it resumes.</summary>
		static void Resume(Activity activity)
		{
			if (activity.State == ActivityState.Stopped)
			{
				activity.PerformRestart();
				activity.PerformStart();
			}
			if (activity.State != ActivityState.Resumed)
				activity.PerformResume();
		}

		/// <summary>Gives an activity a result for one of its requests, as when another screen returns.</summary>
		public static void DeliverActivityResult(Activity activity, int requestCode, Result resultCode, Intent data)
		{
			Post(() => activity.PerformActivityResult(requestCode, resultCode, data));
		}

		internal static void DispatchLifecycle(Activity activity, Action<Application.IActivityLifecycleCallbacks> call)
		{
			if (Application == null)
				return;
			foreach (var callback in Application.LifecycleCallbacks.ToArray())
				call(callback);
		}

		/// <summary>The back key.</summary>
		public static void Back()
		{
			Post(() =>
			{
				if (OtherAppIntents.Count > 0)
				{
					OtherAppIntents.RemoveAt(OtherAppIntents.Count - 1);
					if (OtherAppIntents.Count == 0 && TopActivity != null)
						Resume(TopActivity);
					return;
				}
				var dialog = TopDialog;
				if (dialog != null)
				{
					if (dialog.Cancelable)
						dialog.Cancel();
					return;
				}
				TopActivity?.OnBackPressed();
			});
		}

		/// <summary>Taps an item of the top activity's options menu; false when it has no such visible, enabled item.</summary>
		public static bool SelectMenuItem(int itemId)
		{
			var activity = TopActivity;
			var item = activity?.OptionsMenu.FindItem(itemId);
			if (item == null || !item.IsVisible || !item.IsEnabled)
				return false;
			Post(() => activity.SelectOptionsItem(item));
			return true;
		}

		// ---- dialogs, notifications, alarms ----

		internal static void ShowDialog(Dialog dialog)
		{
			if (!_dialogs.Contains(dialog))
				_dialogs.Add(dialog);
		}

		internal static void RemoveDialog(Dialog dialog)
		{
			_dialogs.Remove(dialog);
		}

		internal static void PostNotification(string tag, int id, Notification notification)
		{
			var posted = Notifications.Find(n => n.Tag == tag && n.Id == id);
			if (posted != null)
				posted.Notification = notification;
			else
				Notifications.Add(new PostedNotification(tag, id, notification));
		}

		internal static void CancelNotification(string tag, int id)
		{
			Notifications.RemoveAll(n => n.Tag == tag && n.Id == id);
		}

		/// <summary>Taps a notification: its content intent is sent; an auto-cancel one goes away.</summary>
		public static void TapNotification(int index)
		{
			var posted = Notifications[index];
			if (posted.Notification.AutoCancel)
				Notifications.Remove(posted);
			posted.Notification.ContentIntent?.Send();
		}

		internal static void SetAlarm(long dueElapsedMillis, PendingIntent operation)
		{
			CancelAlarm(operation);
			_alarms.Add(new Alarm(dueElapsedMillis, operation));
		}

		internal static void CancelAlarm(PendingIntent operation)
		{
			_alarms.RemoveAll(a => a.Operation.Matches(operation));
		}

		// ---- services and receivers ----

		static IEnumerable<Type> AppTypes<TAttribute>() where TAttribute : Attribute
		{
			return AppAssembly.GetTypes().Where(t => !t.IsAbstract && t.GetCustomAttribute<TAttribute>() != null);
		}

		static IEnumerable<string> FilterActions(Type type)
		{
			return type.GetCustomAttributes<IntentFilterAttribute>().SelectMany(f => f.Actions);
		}

		static Type FindService(Intent intent)
		{
			if (intent.ComponentType != null)
				return intent.ComponentType;
			return AppTypes<ServiceAttribute>().FirstOrDefault(t => FilterActions(t).Contains(intent.Action));
		}

		static Service GetOrCreateService(Type type)
		{
			if (!_services.TryGetValue(type, out var service))
			{
				service = (Service)Activator.CreateInstance(type, true);
				_services[type] = service;
				service.OnCreate();
			}
			return service;
		}

		internal static ComponentName StartService(Intent intent)
		{
			var type = FindService(intent);
			if (type == null)
				return null;
			Post(() => GetOrCreateService(type).OnStartCommand(intent, StartCommandFlags.None, ++_startId));
			return new ComponentName(PackageName, type.FullName);
		}

		internal static bool BindService(Intent intent, IServiceConnection connection)
		{
			var type = FindService(intent);
			if (type == null)
				return false;
			Post(() =>
			{
				var binder = GetOrCreateService(type).OnBind(intent);
				if (binder != null)
					connection.OnServiceConnected(new ComponentName(PackageName, type.FullName), binder);
			});
			return true;
		}

		internal static void StopService(Service service)
		{
			Post(() =>
			{
				var type = service.GetType();
				if (_services.TryGetValue(type, out var running) && running == service)
				{
					_services.Remove(type);
					service.OnDestroy();
				}
			});
		}

		/// <summary>Receiver classes for an intent: named by it, or with the action in an [IntentFilter] or the manifest.</summary>
		static IEnumerable<Type> FindReceivers(Intent intent)
		{
			if (intent.ComponentType != null)
				return new[] { intent.ComponentType };
			var receivers = AppTypes<BroadcastReceiverAttribute>().ToList();
			var manifestNames = Manifest?.Descendants("receiver")
				.Where(r => r.Descendants("action").Any(a => (string)a.Attribute(Android.Content.Res.Resources.AndroidNs + "name") == intent.Action))
				.Select(r => (string)r.Attribute(Android.Content.Res.Resources.AndroidNs + "name"))
				.ToList() ?? new List<string>();
			return receivers.Where(t => FilterActions(t).Contains(intent.Action)
				|| manifestNames.Contains(t.GetCustomAttribute<BroadcastReceiverAttribute>().Name)
				|| manifestNames.Contains(t.FullName));
		}

		public static void SendBroadcast(Intent intent)
		{
			Post(() =>
			{
				foreach (var type in FindReceivers(intent).ToList())
				{
					var receiver = (BroadcastReceiver)Activator.CreateInstance(type, true);
					receiver.OnReceive(Application, intent);
				}
			});
		}

		/// <summary>The phone has started: BOOT_COMPLETED goes to the receivers that listen for it.</summary>
		public static void Boot()
		{
			SendBroadcast(new Intent(Intent.ActionBootCompleted));
		}
	}
}
