// The phone stand-in: plays the Android phone the app runs on. It owns the app's main thread, starts the app
// through the Android stand-in's DeviceRuntime, carries out a person's actions (tap, type, back, menu, ...) and
// the phone's own events (location, push, boot, time passing, a Facebook profile change: facebook-profile NAME),
// and prints what the screen shows; while another app is in front, back leaves it and taps are refused. The console
// program (Program.cs) and tests drive it through Phone.Start and Phone.Run.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Gms.Location;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Firebase.Iid;
using Firebase.Messaging;
using Plugin.Media;
using Plugin.Permissions;
using Xamarin.Facebook;

namespace Device
{
	/// <summary>How the phone is set up when it starts.</summary>
	public sealed class PhoneOptions
	{
		/// <summary>The app's private storage folder; null for a fresh temporary one.</summary>
		public string DataPath { get; set; }

		/// <summary>Token or id of the Facebook account (stubs/facebook-accounts.json) signed in on the phone, or null.</summary>
		public string Account { get; set; }

		/// <summary>The picture file the camera returns; null when the user leaves the camera without one.</summary>
		public string CameraPicture { get; set; }

		/// <summary>Whether the user allows location when the app asks.</summary>
		public bool GrantLocation { get; set; } = true;

		/// <summary>Where the phone is when it starts, or null for no fix yet.</summary>
		public (double Latitude, double Longitude)? Location { get; set; }

		/// <summary>How long the main looper must be quiet (and no HTTP request running) to count as idle.</summary>
		public int QuietMillis { get; set; } = 300;
	}

	/// <summary>The phone. One per process, as the Android stand-in is static.</summary>
	public sealed class Phone
	{
		static Phone _started;
		static long _httpActive;

		readonly PhoneOptions _options;
		readonly ConcurrentQueue<Action> _work = new ConcurrentQueue<Action>();
		readonly List<Exception> _crashes = new List<Exception>();
		readonly Thread _thread;
		string _accountId;
		volatile bool _quit;

		Phone(PhoneOptions options)
		{
			_options = options;
			_thread = new Thread(Loop, 16 * 1024 * 1024) { Name = "main", IsBackground = true };
		}

		/// <summary>The app's private storage folder.</summary>
		public string DataPath { get; private set; }

		/// <summary>Whether quit has been run: the phone is off.</summary>
		public bool HasQuit { get { return _quit; } }

		/// <summary>Starts the phone and the app on its own main thread; what the start printed is in Run("").</summary>
		public static Phone Start(PhoneOptions options)
		{
			options = options ?? new PhoneOptions();
			string accountId = options.Account != null ? FacebookAccountId(options.Account) : null;
			if (options.CameraPicture != null && !File.Exists(options.CameraPicture))
				throw new ArgumentException("No picture file " + options.CameraPicture);
			if (Interlocked.CompareExchange(ref _started, new Phone(options), null) != null)
				throw new InvalidOperationException("A phone already runs in this process");
			var phone = _started;
			phone._accountId = accountId;
			phone.DataPath = Path.GetFullPath(options.DataPath ?? Path.Combine(Path.GetTempPath(), "phone-" + Guid.NewGuid().ToString("N")));
			Directory.CreateDirectory(phone.DataPath);
			var ready = new ManualResetEventSlim();
			phone._work.Enqueue(ready.Set);
			phone._thread.Start();
			ready.Wait();
			return phone;
		}

		/// <summary>Runs one command line on the main thread, lets the app settle and returns what the phone printed.</summary>
		public string Run(string commandLine)
		{
			return Invoke(() => Execute(commandLine ?? ""));
		}

		/// <summary>Runs a function on the app's main thread and returns its result (for tests that look at the app).</summary>
		public T Invoke<T>(Func<T> function)
		{
			if (Thread.CurrentThread == _thread)
				return function();
			if (_quit)
				throw new InvalidOperationException("The phone is off");
			var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			_work.Enqueue(() =>
			{
				try
				{
					done.SetResult(function());
				}
				catch (Exception e)
				{
					done.SetException(e);
				}
			});
			return done.Task.GetAwaiter().GetResult();
		}

		// ---- the main thread ----

		void Loop()
		{
			DeviceRuntime.UncaughtException += e => _crashes.Add(e);
			try
			{
				Boot();
			}
			catch (Exception e)
			{
				_crashes.Add(e);
			}
			while (!_quit)
			{
				try
				{
					if (_work.TryDequeue(out var work))
						work();
					else
						DeviceRuntime.RunFor(TimeSpan.FromMilliseconds(20));
				}
				catch (Exception e)
				{
					_crashes.Add(e);
				}
			}
		}

		/// <summary>Sets up the phone's side of the stand-ins, then starts the app as tapping its icon does.</summary>
		void Boot()
		{
			// Private storage is Environment.SpecialFolder.Personal, on .NET here the XDG documents folder.
			Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", DataPath);
			DeviceRuntime.ExternalStoragePath = Path.Combine(DataPath, "sdcard");
			ListenToHttp();
			if (_accountId != null)
				FacebookSdk.DeviceAccountId = _accountId;
			MediaImplementation.DevicePicture = _options.CameraPicture != null ? Path.GetFullPath(_options.CameraPicture) : null;
			PermissionsImplementation.DeviceGrantsLocation = _options.GrantLocation;
			if (_options.Location != null)
				FusedLocationProviderClient.DeliverDeviceLocation(_options.Location.Value.Latitude, _options.Location.Value.Longitude);

			// Firebase keeps one token per install and tells the app when it made a new one.
			var tokenFile = Path.Combine(DataPath, "firebase-token");
			bool newToken = !File.Exists(tokenFile);
			if (newToken)
				File.WriteAllText(tokenFile, FirebaseInstanceId.DeviceToken);
			else
				FirebaseInstanceId.DeviceToken = File.ReadAllText(tokenFile).Trim();

			DeviceRuntime.Start(typeof(Zalvidor.Droid.App).Assembly);
			if (newToken)
				FirebaseInstanceId.DeliverNewToken();
			DeviceRuntime.LaunchMainActivity();
			Settle();
		}

		static string FacebookAccountId(string account)
		{
			var file = FacebookSdk.AccountsFile;
			if (file == null || !File.Exists(file))
				throw new ArgumentException("No Facebook accounts file (stubs/facebook-accounts.json) found");
			using (var document = JsonDocument.Parse(File.ReadAllText(file)))
			{
				foreach (var entry in document.RootElement.EnumerateArray())
				{
					string id = entry.GetProperty("id").GetString();
					if (id == account || (entry.TryGetProperty("token", out var token) && token.GetString() == account))
						return id;
				}
			}
			throw new ArgumentException("No Facebook account " + account + " in " + file);
		}

		/// <summary>Counts the app's HTTP requests in flight, so that idle waits for their answers.</summary>
		static void ListenToHttp()
		{
			var listener = new MeterListener();
			listener.InstrumentPublished = (instrument, l) =>
			{
				if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
					l.EnableMeasurementEvents(instrument);
			};
			listener.SetMeasurementEventCallback<long>((instrument, value, tags, state) => Interlocked.Add(ref _httpActive, value));
			listener.Start();
		}

		/// <summary>Runs the main looper until it is quiet and no HTTP request is waiting for its answer.</summary>
		void Settle()
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			do
				DeviceRuntime.RunUntilIdle(_options.QuietMillis);
			while (Interlocked.Read(ref _httpActive) > 0 && clock.Elapsed < TimeSpan.FromSeconds(60));
		}

		// ---- commands ----

		/// <summary>A person's mistake (no such view, bad number): told, nothing happens.</summary>
		sealed class DeviceException : Exception
		{
			public DeviceException(string message) : base(message)
			{
			}
		}

		string Execute(string line)
		{
			var output = new StringBuilder();
			ReportCrashes(output);
			try
			{
				Command(line.Trim(), output);
			}
			catch (DeviceException e)
			{
				output.AppendLine("! " + e.Message);
			}
			catch (Exception e)
			{
				_crashes.Add(e);
			}
			if (!_quit)
			{
				try
				{
					Settle();
				}
				catch (Exception e)
				{
					_crashes.Add(e);
				}
			}
			ReportCrashes(output);
			return output.ToString();
		}

		void ReportCrashes(StringBuilder output)
		{
			foreach (var crash in _crashes)
			{
				var e = crash;
				while ((e is TargetInvocationException || (e is AggregateException a && a.InnerExceptions.Count == 1)) && e.InnerException != null)
					e = e.InnerException;
				output.AppendLine("!! crash: " + e.ToString().Replace("\n", "\n   "));
			}
			_crashes.Clear();
		}

		void Command(string line, StringBuilder output)
		{
			var words = Words(line);
			if (words.Count == 0)
				return;
			if (DeviceRuntime.OtherAppIntents.Count > 0 && new[] { "tap", "type", "key", "menu", "refresh", "drag" }.Contains(words[0].ToLowerInvariant()))
				throw new DeviceException("another app is in front (back leaves it)");
			switch (words[0].ToLowerInvariant())
			{
				case "screen":
					Screen(output);
					break;
				case "tap":
					Need(words, 2, "tap ID [N]");
					Tap(words);
					break;
				case "type":
					Need(words, 2, "type ID TEXT");
					Type(words[1], Rest(line, 2));
					break;
				case "key":
					Need(words, 3, "key ID search|done|go|send|next");
					if (!Enum.TryParse<ImeAction>(words[2], true, out var action))
						throw new DeviceException("no keyboard key " + words[2]);
					TextView(words[1]).OnEditorAction(action);
					break;
				case "back":
					DeviceRuntime.Back();
					break;
				case "menu":
					Need(words, 2, "menu ID");
					Menu(Rest(line, 1));
					break;
				case "refresh":
					Refresh(words.Count > 1 ? words[1] : null);
					break;
				case "drag":
					Need(words, 4, "drag ID FROM TO  or  drag MAP LAT LNG");
					Drag(words);
					break;
				case "location":
					var place = Rest(line, 1).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
					if (place.Length != 2)
						throw new DeviceException("usage: location LAT LNG");
					FusedLocationProviderClient.DeliverDeviceLocation(Number(place[0]), Number(place[1]));
					break;
				case "push":
					var data = new Dictionary<string, string>();
					foreach (var pair in words.Skip(1))
					{
						int equals = pair.IndexOf('=');
						if (equals <= 0)
							throw new DeviceException("usage: push KEY=VALUE ...");
						data[pair.Substring(0, equals)] = pair.Substring(equals + 1);
					}
					FirebaseMessaging.DeliverPush(data);
					break;
				case "notification":
					Need(words, 2, "notification N");
					DeviceRuntime.TapNotification(Index(words[1], DeviceRuntime.Notifications.Count, "notification"));
					break;
				case "boot":
					DeviceRuntime.Boot();
					break;
				case "launch":
					// The app icon: starts the app when it shows no screen, else brings its screens in front of other apps.
					if (DeviceRuntime.Activities.Count == 0)
						DeviceRuntime.LaunchMainActivity();
					else
						DeviceRuntime.OtherAppIntents.ForEach(other => DeviceRuntime.Back());
					break;
				case "wait":
					Need(words, 2, "wait SECONDS");
					DeviceRuntime.RunFor(TimeSpan.FromSeconds(Number(words[1])));
					break;
				case "facebook-profile":
					// The person changes their name on Facebook: Facebook's side of the accounts (kept by the backend
					// replacement) takes it, then the SDK gives the app the profile again.
					var token = AccessToken.CurrentAccessToken ?? throw new DeviceException("no Facebook account is signed in");
					string name = Rest(line, 1);
					if (name.Length == 0)
						throw new DeviceException("usage: facebook-profile NAME");
					using (var http = new System.Net.Http.HttpClient())
						System.Net.Http.Json.HttpClientJsonExtensions.PutAsJsonAsync(http, Environment.GetEnvironmentVariable("ZALVIDOR_API_URL") + "facebook/me", new { accessToken = token.Token, name }).GetAwaiter().GetResult().EnsureSuccessStatusCode();
					Profile.CurrentProfile = new Profile(token.UserId, name.Split(' ')[0], name);
					break;
				case "quit":
					_quit = true;
					break;
				default:
					throw new DeviceException("unknown command " + words[0] + " (screen, tap, type, key, back, menu, refresh, drag, location, push, notification, boot, launch, wait, facebook-profile, quit)");
			}
		}

		/// <summary>Splits a line at spaces; '...' or "..." keeps spaces and loses its quotes.</summary>
		static List<string> Words(string line)
		{
			var words = new List<string>();
			var word = new StringBuilder();
			bool inWord = false;
			char quote = '\0';
			foreach (char c in line)
			{
				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
					else
						word.Append(c);
				}
				else if (c == '"' || c == '\'')
				{
					quote = c;
					inWord = true;
				}
				else if (char.IsWhiteSpace(c))
				{
					if (inWord)
						words.Add(word.ToString());
					word.Clear();
					inWord = false;
				}
				else
				{
					word.Append(c);
					inWord = true;
				}
			}
			if (inWord)
				words.Add(word.ToString());
			return words;
		}

		/// <summary>The line after its first n words, as typed (one pair of surrounding quotes removed).</summary>
		static string Rest(string line, int n)
		{
			var rest = line.Trim();
			for (int i = 0; i < n; i++)
			{
				int space = rest.IndexOfAny(new[] { ' ', '\t' });
				rest = space < 0 ? "" : rest.Substring(space + 1).TrimStart();
			}
			if (rest.Length >= 2 && (rest[0] == '"' || rest[0] == '\'') && rest[rest.Length - 1] == rest[0])
				rest = rest.Substring(1, rest.Length - 2);
			return rest;
		}

		static void Need(List<string> words, int count, string usage)
		{
			if (words.Count < count)
				throw new DeviceException("usage: " + usage);
		}

		static double Number(string text)
		{
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
				throw new DeviceException("not a number: " + text);
			return value;
		}

		/// <summary>A 1-based number on screen as a 0-based index below count.</summary>
		static int Index(string text, int count, string what)
		{
			if (!int.TryParse(text, out var n) || n < 1 || n > count)
				throw new DeviceException("no " + what + " " + text + (count == 0 ? " (there are none)" : " (1.." + count + ")"));
			return n - 1;
		}

		// ---- acting on views ----

		/// <summary>What takes taps: the top dialog when one is open, else the top activity's window.</summary>
		View TouchRoot()
		{
			var dialog = DeviceRuntime.TopDialog;
			if (dialog != null)
				return dialog.ContentView;
			var activity = DeviceRuntime.TopActivity;
			if (activity == null)
				throw new DeviceException("the app shows no screen");
			return activity.ContentView;
		}

		/// <summary>The visible view with this id name (in list item n when given).</summary>
		View Find(string name, int? item = null)
		{
			var root = TouchRoot();
			var found = root == null ? new List<View>() : Visible(root).Where(v => NameOf(v) == name).ToList();
			if (found.Count == 0)
				throw new DeviceException("no view [" + name + "] on screen" + (root == null || DeviceRuntime.TopDialog != null ? " (a dialog is open)" : ""));
			if (item == null)
				return found[0];
			var inItem = found.FirstOrDefault(v => ItemNumber(v) == item);
			if (inItem == null)
				throw new DeviceException("no view [" + name + "] in list item " + item);
			return inItem;
		}

		/// <summary>The 1-based number of the list item the view is in, or null.</summary>
		static int? ItemNumber(View view)
		{
			for (var child = view; child?.Parent is View parent; child = parent)
			{
				if (parent is RecyclerView list)
					return list.IndexOfChild(child) + 1;
			}
			return null;
		}

		static IEnumerable<View> Visible(View view)
		{
			if (view.Visibility != ViewStates.Visible)
				yield break;
			yield return view;
			foreach (var child in Children(view))
			{
				foreach (var shown in Visible(child))
					yield return shown;
			}
		}

		/// <summary>The children on screen: of a pager only its current page.</summary>
		static IEnumerable<View> Children(View view)
		{
			if (view is ViewPager pager)
			{
				if (pager.CurrentPageView != null)
					yield return pager.CurrentPageView;
			}
			else if (view is ViewGroup group)
			{
				for (int i = 0; i < group.ChildCount; i++)
					yield return group.GetChildAt(i);
			}
		}

		static string NameOf(View view)
		{
			if (view.Id == View.NoId || view.Id == 0)
				return null;
			try
			{
				return view.Resources.GetResourceEntryName(view.Id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		static MapView MapIn(View view)
		{
			return Visible(view).OfType<MapView>().FirstOrDefault();
		}

		void Tap(List<string> words)
		{
			var dialog = DeviceRuntime.TopDialog;
			if (dialog != null)
			{
				string said = string.Join(" ", words.Skip(1));
				if (words[1] == "dialog" && words.Count > 2)
				{
					dialog.Click(Index(words[2], dialog.Items?.Length ?? 0, "dialog item"));
					return;
				}
				var button = dialog.Buttons.FirstOrDefault(b => string.Equals(b.Text, said, StringComparison.OrdinalIgnoreCase))
					?? dialog.Buttons.FirstOrDefault(b => string.Equals(said, b.Which == -1 ? "positive" : b.Which == -2 ? "negative" : "neutral", StringComparison.OrdinalIgnoreCase));
				if (button != null)
				{
					dialog.Click(button.Which);
					return;
				}
			}
			string name = words[1];
			if (words.Count < 3)
			{
				Touch(Find(name));
				return;
			}
			var view = Find(name);
			var map = view is ViewGroup ? MapIn(view) : null;
			switch (view)
			{
				case RecyclerView list:
					Touch(list.GetChildAt(Index(words[2], list.ChildCount, "item")));
					return;
				case TabLayout tabs:
					tabs.GetTabAt(Index(words[2], tabs.TabCount, "tab")).Select();
					return;
				case ViewPager pager:
					pager.SetCurrentItem(Index(words[2], pager.Adapter?.Count ?? 0, "page"), true);
					return;
				case NumberPicker picker:
					picker.PerformValueChange((int)Number(words[2]));
					return;
			}
			if (map != null)
			{
				var marker = map.Map.Markers[Index(words[2], map.Map.Markers.Count, "marker")];
				if (marker.IsInfoWindowShown)
					map.Map.TapInfoWindow(marker);
				else
					map.Map.TapMarker(marker);
				return;
			}
			if (!int.TryParse(words[2], out var item))
				throw new DeviceException("usage: tap ID [N]");
			Touch(Find(name, item));
		}

		/// <summary>A finger on the view: its touch handlers, else a click on it or its nearest clickable parent; none, nothing.</summary>
		static void Touch(View view)
		{
			if (!view.Enabled)
				throw new DeviceException("[" + NameOf(view) + "] is disabled");
			bool handled = view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0));
			handled |= view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 0, 0));
			if (handled)
				return;
			for (var target = view; target != null; target = target.Parent as View)
			{
				if (target.Clickable)
				{
					target.PerformClick();
					return;
				}
			}
		}

		TextView TextView(string name)
		{
			if (!(Find(name) is TextView field))
				throw new DeviceException("[" + name + "] takes no text");
			return field;
		}

		void Type(string name, string text)
		{
			var field = TextView(name);
			if (!field.Enabled)
				throw new DeviceException("[" + name + "] is disabled");
			field.RequestFocus();
			field.Text = text;
		}

		void Menu(string name)
		{
			var activity = DeviceRuntime.TopActivity ?? throw new DeviceException("the app shows no screen");
			if (DeviceRuntime.TopDialog != null)
				throw new DeviceException("a dialog is open");
			var item = MenuItems(activity).FirstOrDefault(i => NameOf(i.ItemId) == name || string.Equals(i.TitleFormatted, name, StringComparison.OrdinalIgnoreCase));
			if (item == null || !DeviceRuntime.SelectMenuItem(item.ItemId))
				throw new DeviceException("no menu item " + name);
		}

		static IEnumerable<IMenuItem> MenuItems(Activity activity)
		{
			var menu = activity.OptionsMenu;
			for (int i = 0; i < menu.Size(); i++)
			{
				var item = menu.GetItem(i);
				if (item.IsVisible)
					yield return item;
			}
		}

		static string NameOf(int id)
		{
			try
			{
				return Android.Content.Res.Resources.System.GetResourceEntryName(id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		void Refresh(string name)
		{
			var start = name != null ? Find(name) : Visible(TouchRoot()).OfType<SwipeRefreshLayout>().FirstOrDefault();
			for (var view = start; view != null; view = view.Parent as View)
			{
				if (view is SwipeRefreshLayout pull)
				{
					pull.PerformRefresh();
					return;
				}
			}
			throw new DeviceException("nothing to pull to refresh there");
		}

		/// <summary>Drags list item FROM to place TO by its view ID (a drag handle), or the map ID to LAT LNG.</summary>
		void Drag(List<string> words)
		{
			var view = Find(words[1]);
			var map = view is ViewGroup ? MapIn(view) : null;
			if (map != null)
			{
				map.Map.MoveCamera(CameraUpdateFactory.NewLatLng(new LatLng(Number(words[2]), Number(words[3]))));
				return;
			}
			// The finger goes down on the view in item FROM; the app's touch handler starts the drag.
			view = Find(words[1], (int)Number(words[2]));
			var list = view.Parent as View;
			while (list != null && !(list is RecyclerView))
				list = list.Parent as View;
			var helper = (list as RecyclerView)?.ItemTouchHelper ?? throw new DeviceException("[" + words[1] + "] is not in a list that drags");
			view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, 0, 0));
			bool moved = helper.MoveDraggedTo(Index(words[3], ((RecyclerView)list).ChildCount, "place"));
			view.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, 0, 0));
			if (!moved)
				throw new DeviceException("the item did not move to place " + words[3]);
		}

		// ---- the screen ----

		void Screen(StringBuilder output)
		{
			var otherApp = DeviceRuntime.OtherAppIntents.LastOrDefault();
			var activity = otherApp == null ? DeviceRuntime.TopActivity : null;
			output.AppendLine(otherApp != null ? "== other app: " + otherApp + " ==" : activity != null ? "== " + activity.GetType().Name + " ==" : "== (no app screen) ==");
			if (activity != null)
			{
				try
				{
					var items = MenuItems(activity).Select(i => (NameOf(i.ItemId) != null ? "[" + NameOf(i.ItemId) + "] " : "") + Quote(i.TitleFormatted) + (i.IsEnabled ? "" : " (disabled)")).ToList();
					if (items.Count > 0)
						output.AppendLine("menu: " + string.Join("  ", items));
				}
				catch (Exception e)
				{
					_crashes.Add(e);
				}
				Describe(activity.ContentView, output, 0);
			}
			foreach (var dialog in otherApp == null ? DeviceRuntime.Dialogs : new Dialog[0])
			{
				var head = new StringBuilder("-- dialog");
				if (dialog.Title != null)
					head.Append(" " + Quote(dialog.Title));
				if (dialog.Message != null)
					head.Append(": " + Quote(dialog.Message));
				foreach (var button in dialog.Buttons.OrderBy(b => -b.Which))
					head.Append(" [" + button.Text + "]");
				output.AppendLine(head.ToString());
				for (int i = 0; i < (dialog.Items?.Length ?? 0); i++)
					output.AppendLine("   " + (i + 1) + ". " + dialog.Items[i]);
				if (dialog.ContentView != null)
					Describe(dialog.ContentView, output, 3);
			}
			if (DeviceRuntime.KeyboardShown)
				output.AppendLine("-- keyboard is up");
			foreach (var toast in DeviceRuntime.Toasts)
				output.AppendLine("-- toast: " + Quote(toast));
			DeviceRuntime.Toasts.Clear();
			for (int i = 0; i < DeviceRuntime.Notifications.Count; i++)
			{
				var notification = DeviceRuntime.Notifications[i].Notification;
				output.AppendLine("-- notification " + (i + 1) + ": " + Quote(notification.ContentTitle) + " " + Quote(notification.BigText ?? notification.ContentText));
			}
		}

		static void Describe(View view, StringBuilder output, int indent)
		{
			if (view.Visibility != ViewStates.Visible)
				return;
			var line = Line(view);
			if (line != null)
				output.Append(' ', indent).AppendLine(line);
			if (view is RecyclerView list)
			{
				for (int i = 0; i < list.ChildCount; i++)
				{
					output.Append(' ', indent + 2).AppendLine((i + 1) + ".");
					Describe(list.GetChildAt(i), output, indent + 4);
				}
				return;
			}
			if (view is MapView map)
			{
				var markers = map.Map.Markers;
				for (int i = 0; i < markers.Count; i++)
					output.Append(' ', indent + 2).AppendLine((i + 1) + ". marker " + Quote(markers[i].Title) + (markers[i].Snippet != null ? " " + Quote(markers[i].Snippet) : "") + (markers[i].IsInfoWindowShown ? " (info window open)" : ""));
				return;
			}
			if (view is TabLayout || view is NumberPicker)
				return;
			foreach (var child in Children(view))
				Describe(child, output, indent);
		}

		/// <summary>One view as a person sees it, or null for a view that shows nothing itself.</summary>
		static string Line(View view)
		{
			string name = NameOf(view);
			string id = name != null ? "[" + name + "] " : "";
			string type = view.GetType().Name;
			bool clickable = view.Clickable;
			string text;
			switch (view)
			{
				case RecyclerView list:
					text = id + "list, " + (list.GetAdapter()?.ItemCount ?? 0) + " items";
					break;
				case TabLayout tabs:
					var shown = new List<string>();
					for (int i = 0; i < tabs.TabCount; i++)
					{
						var tab = tabs.GetTabAt(i);
						shown.Add((i + 1) + ". " + (tab.Text != null ? Quote(tab.Text) : "<" + tab.Icon?.Source + ">") + (tab.IsSelected ? " (selected)" : ""));
					}
					text = id + "tabs: " + string.Join("  ", shown);
					break;
				case ViewPager pager:
					text = id + "page " + (pager.CurrentItem + 1) + " of " + (pager.Adapter?.Count ?? 0);
					break;
				case NumberPicker picker:
					text = id + "NumberPicker " + picker.Value + " (" + picker.MinValue + ".." + picker.MaxValue + ")";
					break;
				case MapView map:
					// Named by the container the map fragment is in.
					for (var parent = view.Parent as View; name == null && parent != null; parent = parent.Parent as View)
						name = NameOf(parent);
					var target = map.Map.CameraPosition.Target;
					text = (name != null ? "[" + name + "] " : "") + "map at " + target.Latitude.ToString("0.######", CultureInfo.InvariantCulture) + "," + target.Longitude.ToString("0.######", CultureInfo.InvariantCulture);
					break;
				case Toolbar toolbar:
					text = toolbar.ShowsTitle && toolbar.Title != null ? id + "Toolbar " + Quote(toolbar.Title) : null;
					break;
				case SwipeRefreshLayout pull:
					text = id + "pull to refresh" + (pull.Refreshing ? " (refreshing)" : "");
					break;
				case ProgressBar progress:
					text = id + type + (progress.Indeterminate ? " (busy)" : " " + progress.Progress + "/" + progress.Max);
					break;
				case CompoundButton check:
					text = id + type + " " + Quote(check.Text) + (check.Checked ? " on" : " off");
					break;
				case EditText field:
					text = id + type + " " + Quote(field.Text) + (field.Hint != null ? " hint " + Quote(field.Hint) : "");
					break;
				case TextView label:
					text = label.Text.Length > 0 || (name != null && (clickable || view is Button)) ? id + type + " " + Quote(label.Text) : null;
					break;
				case ImageView image:
					text = image.Source != null || name != null ? id + type + (image.Source != null ? " <" + image.Source + ">" : "") : null;
					break;
				case ViewGroup _:
					text = name != null && clickable ? id + type : null;
					break;
				default:
					text = name != null && (clickable || (type != "View" && type != "Space")) ? id + type : null;
					break;
			}
			if (text == null)
				return null;
			if (!view.Enabled)
				text += " (disabled)";
			if (view.Alpha < 1)
				text += " (alpha " + view.Alpha.ToString("0.##", CultureInfo.InvariantCulture) + ")";
			return text;
		}

		static string Quote(string text)
		{
			return "\"" + (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
		}
	}
}
