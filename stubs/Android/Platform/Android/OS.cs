// Stand-in for Android.OS of Xamarin.Android (Mono.Android): Build values, Bundle, Environment, the main Looper
// with Handler, SystemClock and binders.
using System;
using System.Collections.Generic;

namespace Android.OS
{
	/// <summary>What the device says it is; the device program may change these before the app starts.</summary>
	public static class Build
	{
		public static string Model = "Pixel 7";
		public static string Manufacturer = "Google";

		public static class VERSION
		{
			public static BuildVersionCodes SdkInt = BuildVersionCodes.P;
			public static string Release = "9";
		}
	}

	public enum BuildVersionCodes
	{
		Lollipop = 21,
		M = 23,
		N = 24,
		O = 26,
		P = 28,
	}

	public class BaseBundle : Java.Lang.Object
	{
		protected readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		public bool ContainsKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public ICollection<string> KeySet()
		{
			return Values.Keys;
		}

		public object Get(string key)
		{
			return Values.TryGetValue(key, out var value) ? value : null;
		}

		protected T GetValue<T>(string key, T defaultValue)
		{
			return Values.TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
		}

		public void PutString(string key, string value)
		{
			Values[key] = value;
		}

		public void PutInt(string key, int value)
		{
			Values[key] = value;
		}

		public void PutLong(string key, long value)
		{
			Values[key] = value;
		}

		public void PutBoolean(string key, bool value)
		{
			Values[key] = value;
		}

		public void PutDouble(string key, double value)
		{
			Values[key] = value;
		}

		public void PutStringArray(string key, string[] value)
		{
			Values[key] = value;
		}

		public string GetString(string key)
		{
			return GetValue<string>(key, null);
		}

		public string GetString(string key, string defaultValue)
		{
			return GetValue(key, defaultValue);
		}

		public int GetInt(string key)
		{
			return GetValue(key, 0);
		}

		public int GetInt(string key, int defaultValue)
		{
			return GetValue(key, defaultValue);
		}

		public long GetLong(string key, long defaultValue)
		{
			return GetValue(key, defaultValue);
		}

		public bool GetBoolean(string key, bool defaultValue)
		{
			return GetValue(key, defaultValue);
		}

		public double GetDouble(string key)
		{
			return GetValue(key, 0d);
		}

		public double GetDouble(string key, double defaultValue)
		{
			return GetValue(key, defaultValue);
		}

		public string[] GetStringArray(string key)
		{
			return GetValue<string[]>(key, null);
		}
	}

	/// <summary>String-keyed values passed between components.</summary>
	public sealed class Bundle : BaseBundle
	{
		public Bundle()
		{
		}

		public Bundle(Bundle other)
		{
			if (other != null)
				PutAll(other);
		}

		public bool IsEmpty { get { return Values.Count == 0; } }

		public void PutAll(Bundle other)
		{
			foreach (var pair in other.Values)
				Values[pair.Key] = pair.Value;
		}

		public void Remove(string key)
		{
			Values.Remove(key);
		}

		public override string ToString()
		{
			var parts = new List<string>();
			foreach (var pair in Values)
				parts.Add(pair.Key + "=" + (pair.Value is string[] array ? "[" + string.Join(", ", array) + "]" : pair.Value));
			return "{" + string.Join(", ", parts) + "}";
		}
	}

	public static class Environment
	{
		/// <summary>The shared storage folder: DeviceRuntime.ExternalStoragePath.</summary>
		public static Java.IO.File ExternalStorageDirectory { get { return new Java.IO.File(global::Android.DeviceRuntime.ExternalStoragePath); } }
	}

	public static class SystemClock
	{
		static readonly System.Diagnostics.Stopwatch Clock = System.Diagnostics.Stopwatch.StartNew();

		/// <summary>Milliseconds since the device started.</summary>
		public static long ElapsedRealtime()
		{
			return Clock.ElapsedMilliseconds;
		}
	}

	/// <summary>
	/// A message queue run by one thread. The main looper is run by the device program through
	/// DeviceRuntime.RunUntilIdle / RunFor.
	/// </summary>
	public sealed class Looper : Java.Lang.Object
	{
		readonly object _lock = new object();
		readonly List<(long Due, long Seq, Action Action)> _queue = new List<(long, long, Action)>();
		long _seq;
		int _threadId;

		internal Looper()
		{
		}

		static readonly Looper _main = new Looper();

		public static Looper MainLooper { get { return _main; } }

		/// <summary>The looper of the current thread: only the main thread has one.</summary>
		public static Looper MyLooper()
		{
			return _main.IsCurrentThread ? _main : null;
		}

		internal bool IsCurrentThread { get { return _threadId == System.Environment.CurrentManagedThreadId; } }

		internal int ThreadId { get { return _threadId; } }

		/// <summary>Makes the calling thread the main thread and gives it the looper's SynchronizationContext.</summary>
		internal void Prepare()
		{
			_threadId = System.Environment.CurrentManagedThreadId;
			System.Threading.SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
		}

		internal long LastEnqueued { get; private set; }

		internal void Enqueue(Action action, long delayMillis)
		{
			lock (_lock)
			{
				_queue.Add((SystemClock.ElapsedRealtime() + delayMillis, _seq++, action));
				LastEnqueued = SystemClock.ElapsedRealtime();
				System.Threading.Monitor.PulseAll(_lock);
			}
		}

		/// <summary>Takes the next message that is due, or null.</summary>
		internal Action TakeDue()
		{
			lock (_lock)
			{
				int best = -1;
				long now = SystemClock.ElapsedRealtime();
				for (int i = 0; i < _queue.Count; i++)
				{
					if (_queue[i].Due <= now && (best < 0 || _queue[i].Due < _queue[best].Due || (_queue[i].Due == _queue[best].Due && _queue[i].Seq < _queue[best].Seq)))
						best = i;
				}
				if (best < 0)
					return null;
				var action = _queue[best].Action;
				_queue.RemoveAt(best);
				return action;
			}
		}

		/// <summary>Waits until a message is posted or the time passes.</summary>
		internal void WaitForMessage(int millis)
		{
			lock (_lock)
			{
				System.Threading.Monitor.Wait(_lock, millis);
			}
		}

		/// <summary>Due time of the earliest message, or null when the queue is empty.</summary>
		internal long? NextDue()
		{
			lock (_lock)
			{
				long? next = null;
				foreach (var item in _queue)
				{
					if (next == null || item.Due < next)
						next = item.Due;
				}
				return next;
			}
		}
	}

	/// <summary>Makes <c>await</c> on the main thread continue on the main looper, as on Android.</summary>
	sealed class LooperSynchronizationContext : System.Threading.SynchronizationContext
	{
		readonly Looper _looper;

		public LooperSynchronizationContext(Looper looper)
		{
			_looper = looper;
		}

		public override void Post(System.Threading.SendOrPostCallback d, object state)
		{
			_looper.Enqueue(() => d(state), 0);
		}

		public override void Send(System.Threading.SendOrPostCallback d, object state)
		{
			if (_looper.IsCurrentThread)
			{
				d(state);
				return;
			}
			using (var done = new System.Threading.ManualResetEventSlim())
			{
				_looper.Enqueue(() =>
				{
					try
					{
						d(state);
					}
					finally
					{
						done.Set();
					}
				}, 0);
				done.Wait();
			}
		}

		public override System.Threading.SynchronizationContext CreateCopy()
		{
			return this;
		}
	}

	/// <summary>Posts work to a looper.</summary>
	public class Handler : Java.Lang.Object
	{
		readonly Looper _looper;

		public Handler(Looper looper)
		{
			_looper = looper;
		}

		public bool Post(Action action)
		{
			_looper.Enqueue(action, 0);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			_looper.Enqueue(action, delayMillis);
			return true;
		}
	}

	public interface IBinder : Android.Runtime.IJavaObject
	{
	}

	public class Binder : Java.Lang.Object, IBinder
	{
	}
}
