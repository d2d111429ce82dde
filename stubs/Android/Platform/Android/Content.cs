// Stand-in for Android.Content and Android.Content.PM of Xamarin.Android (Mono.Android): Context, intents,
// receivers, service connections, dialog interfaces and the package manager. Starting components goes
// through DeviceRuntime.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
	/// <summary>The app's environment: resources, system services and starting components.</summary>
	public abstract class Context : Java.Lang.Object
	{
		public const string InputMethodService = "input_method";
		public const string NotificationService = "notification";
		public const string AlarmService = "alarm";

		public virtual Resources Resources { get { return Resources.App; } }

		public virtual Resources.Theme Theme { get { return Resources.App.AppTheme; } }

		public virtual AssetManager Assets { get { return AssetManager.App; } }

		public virtual string PackageName { get { return DeviceRuntime.PackageName; } }

		public virtual PackageManager PackageManager { get { return PackageManager.Instance; } }

		public virtual Context ApplicationContext { get { return DeviceRuntime.Application; } }

		public string GetString(int resId)
		{
			return Resources.GetString(resId);
		}

		public virtual Java.Lang.Object GetSystemService(string name)
		{
			return DeviceRuntime.GetSystemService(name);
		}

		public virtual void StartActivity(Intent intent)
		{
			DeviceRuntime.StartActivity(this as Activity, intent, -1);
		}

		public virtual ComponentName StartService(Intent service)
		{
			return DeviceRuntime.StartService(service);
		}

		/// <summary>
		/// The flags are ignored here and the bind always goes to DeviceRuntime, unlike Android,
		/// where a bind without AutoCreate does not create a service that is not already running.
		/// </summary>
		public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags)
		{
			return DeviceRuntime.BindService(service, conn);
		}
	}

	/// <summary>
	/// Unlike Android's ContextWrapper, nothing here passes calls on to BaseContext: resources,
	/// services and starting components all use Context's app-wide values, whatever base was given.
	/// </summary>
	public class ContextWrapper : Context
	{
		public ContextWrapper()
		{
		}

		public ContextWrapper(Context @base)
		{
			BaseContext = @base;
		}

		public Context BaseContext { get; }
	}

	[Flags]
	public enum Bind
	{
		None = 0,
		AutoCreate = 1,
	}

	[Flags]
	public enum ActivityFlags
	{
		NewTask = 0x10000000,
		ClearTask = 0x00008000,
		ClearTop = 0x04000000,
		SingleTop = 0x20000000,
	}

	/// <summary>A request to start a component, with its extras.</summary>
	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
		public const string ActionMain = "android.intent.action.MAIN";

		Bundle _extras;

		public Intent()
		{
		}

		public Intent(string action)
		{
			Action = action;
		}

		public Intent(string action, Android.Net.Uri uri)
		{
			Action = action;
			Data = uri;
		}

		/// <summary>
		/// packageContext is ignored here, while Android takes the component's package name from
		/// it.
		/// </summary>
		public Intent(Context packageContext, Type type)
		{
			ComponentType = type;
		}

		public Intent(Intent other)
		{
			Action = other.Action;
			Data = other.Data;
			ComponentType = other.ComponentType;
			Flags = other.Flags;
			if (other._extras != null)
				_extras = new Bundle(other._extras);
		}

		public string Action { get; set; }

		public Android.Net.Uri Data { get; set; }

		/// <summary>The app class this intent names explicitly, or null.</summary>
		public Type ComponentType { get; }

		public ActivityFlags Flags { get; private set; }

		/// <summary>A copy of the extras, or null when there are none.</summary>
		public Bundle Extras { get { return _extras == null ? null : new Bundle(_extras); } }

		Bundle EnsureExtras()
		{
			return _extras ?? (_extras = new Bundle());
		}

		public Intent PutExtra(string name, string value)
		{
			EnsureExtras().PutString(name, value);
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			EnsureExtras().PutInt(name, value);
			return this;
		}

		public Intent PutExtra(string name, bool value)
		{
			EnsureExtras().PutBoolean(name, value);
			return this;
		}

		public Intent PutExtra(string name, long value)
		{
			EnsureExtras().PutLong(name, value);
			return this;
		}

		public Intent PutExtra(string name, double value)
		{
			EnsureExtras().PutDouble(name, value);
			return this;
		}

		public Intent PutExtras(Bundle extras)
		{
			EnsureExtras().PutAll(extras);
			return this;
		}

		public bool HasExtra(string name)
		{
			return _extras != null && _extras.ContainsKey(name);
		}

		public string GetStringExtra(string name)
		{
			return _extras?.GetString(name);
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			return _extras == null ? defaultValue : _extras.GetInt(name, defaultValue);
		}

		public bool GetBooleanExtra(string name, bool defaultValue)
		{
			return _extras == null ? defaultValue : _extras.GetBoolean(name, defaultValue);
		}

		public Intent AddFlags(ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}

		/// <summary>The component that would handle this intent, or null when nothing on the device does.</summary>
		public ComponentName ResolveActivity(PackageManager pm)
		{
			// pm is ignored and DeviceRuntime answers, unlike Android, which asks the given
			// package manager.
			return DeviceRuntime.ResolveActivity(this);
		}

		public override string ToString()
		{
			return "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "")
				+ (ComponentType != null ? "cmp=" + ComponentType.Name + " " : "") + (_extras != null && !_extras.IsEmpty ? "extras=" + _extras + " " : "") + "}";
		}
	}

	/// <summary>Names a component: an app class or another app.</summary>
	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName(string packageName, string className)
		{
			PackageName = packageName;
			ClassName = className;
		}

		public string PackageName { get; }

		public string ClassName { get; }

		public override string ToString()
		{
			return PackageName + "/" + ClassName;
		}
	}

	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}

	/// <summary>Receives broadcasts; DeviceRuntime delivers them on the main thread.</summary>
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Name { get; set; }
		public bool Enabled { get; set; }
		public bool Exported { get; set; }
		public string Permission { get; set; }
	}

	public interface IServiceConnection : Android.Runtime.IJavaObject
	{
		void OnServiceConnected(ComponentName name, IBinder service);

		void OnServiceDisconnected(ComponentName name);
	}

	public interface IDialogInterface : Android.Runtime.IJavaObject
	{
		void Cancel();

		void Dismiss();
	}

	public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject
	{
		void OnClick(IDialogInterface dialog, int which);
	}

	public interface IDialogInterfaceOnDismissListener : Android.Runtime.IJavaObject
	{
		void OnDismiss(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
	{
		void OnCancel(IDialogInterface dialog);
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; }
	}
}

namespace Android.Content.PM
{
	/// <summary>Answers about the app's own package.</summary>
	public class PackageManager : Java.Lang.Object
	{
		internal static readonly PackageManager Instance = new PackageManager();

		public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
		{
			// Any package name gets an answer carrying this app's version, and the flags are
			// ignored, unlike Android, which throws NameNotFoundException for a package that is
			// not installed.
			return new PackageInfo { PackageName = packageName, VersionName = DeviceRuntime.VersionName };
		}
	}

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; set; }

		public string VersionName { get; set; }
	}

	[Flags]
	public enum PackageInfoFlags
	{
		None = 0,
	}

	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}

	public enum ScreenOrientation
	{
		Unspecified = -1,
		Landscape = 0,
		Portrait = 1,
	}
}
