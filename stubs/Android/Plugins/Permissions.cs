// Stand-in for Plugin.Permissions (Android, the enum-based API) and Plugin.Permissions.Abstractions.
// The phone's user answers the permission dialog: storage is granted, location as the device program
// sets PermissionsImplementation.DeviceGrantsLocation. The answer reaches the asking activity's
// OnRequestPermissionsResult, which hands it back here, as on Android. The answers are kept in the app's
// private storage (standing in for the system's record), so they hold when the app starts again.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.CurrentActivity;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
	public enum Permission
	{
		Unknown,
		Location,
		Storage
	}

	public enum PermissionStatus
	{
		Denied,
		Disabled,
		Granted,
		Restricted,
		Unknown
	}

	public interface IPermissions
	{
		Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

		Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);

		Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
	}
}

namespace Plugin.Permissions
{
	public static class CrossPermissions
	{
		public static IPermissions Current => PermissionsImplementation.Current;
	}

	public class PermissionsImplementation : IPermissions
	{
		const int PermissionCode = 25;

		static readonly PermissionsImplementation current = new PermissionsImplementation();

		static bool deviceGrantsLocation = true;

		public static PermissionsImplementation Current => current;

		/// <summary>
		/// Set by the device program: whether the phone's user allows location when the app asks.
		/// Setting it to false also takes a given location permission back, as the phone's settings do.
		/// </summary>
		public static bool DeviceGrantsLocation
		{
			get => deviceGrantsLocation;
			set
			{
				deviceGrantsLocation = value;
				if (!value)
					lock (current.granted)
					{
						current.granted.Remove(Permission.Location);
						current.Save();
					}
			}
		}

		readonly HashSet<Permission> granted = new HashSet<Permission> { Permission.Storage };
		readonly HashSet<Permission> denied = new HashSet<Permission>();
		TaskCompletionSource<Dictionary<Permission, PermissionStatus>> tcs;
		Dictionary<Permission, PermissionStatus> results;

		public PermissionsImplementation()
		{
			if (System.IO.File.Exists(StorePath()))
				foreach (var line in System.IO.File.ReadAllLines(StorePath()).Select(l => l.Split(' ')))
					(line[0] == "granted" ? granted : denied).Add(System.Enum.Parse<Permission>(line[1]));
		}

		static string StorePath()
		{
			return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "permissions");
		}

		void Save()
		{
			System.IO.File.WriteAllLines(StorePath(), granted.Select(p => "granted " + p).Concat(denied.Select(p => "denied " + p)));
		}

		public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
		{
			lock (granted)
				return Task.FromResult(granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Denied);
		}

		/// <summary>
		/// True once the user has denied the permission and it is still not granted.
		/// </summary>
		public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
		{
			lock (granted)
				return Task.FromResult(denied.Contains(permission) && !granted.Contains(permission));
		}

		/// <summary>
		/// Asks the current activity for the permissions not yet granted. The task completes when the
		/// activity passes the answer to OnRequestPermissionsResult.
		/// </summary>
		public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
		{
			if (tcs != null && !tcs.Task.IsCompleted)
				return tcs.Task;

			results = new Dictionary<Permission, PermissionStatus>();
			var ask = new List<Permission>();
			foreach (var permission in permissions)
			{
				if (CheckPermissionStatusAsync(permission).Result == PermissionStatus.Granted)
					results[permission] = PermissionStatus.Granted;
				else
					ask.Add(permission);
			}
			if (ask.Count == 0)
				return Task.FromResult(results);

			var activity = CrossCurrentActivity.Current.Activity;
			if (activity == null)
			{
				foreach (var permission in ask)
					results[permission] = PermissionStatus.Unknown;
				return Task.FromResult(results);
			}

			tcs = new TaskCompletionSource<Dictionary<Permission, PermissionStatus>>();
			var names = ask.SelectMany(ManifestNames).ToArray();
			// The permission dialog: the user's answer reaches the activity on the main thread.
			new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() =>
			{
				var grants = names.Select(name => Answer(ForName(name)) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied).ToArray();
				activity.OnRequestPermissionsResult(PermissionCode, names, grants);
			});
			return tcs.Task;
		}

		/// <summary>
		/// Called by the activity with the dialog's answer.
		/// </summary>
		public void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
		{
			if (requestCode != PermissionCode || tcs == null)
				return;

			for (int i = 0; i < permissions.Length; i++)
			{
				var permission = ForName(permissions[i]);
				var status = grantResults[i] == Android.Content.PM.Permission.Granted ? PermissionStatus.Granted : PermissionStatus.Denied;
				if (!results.ContainsKey(permission) || status == PermissionStatus.Denied)
					results[permission] = status;
			}
			tcs.TrySetResult(results);
		}

		/// <summary>
		/// The user's answer in the dialog; it stays as the permission's state.
		/// </summary>
		bool Answer(Permission permission)
		{
			bool allow = permission == Permission.Storage || (permission == Permission.Location && deviceGrantsLocation);
			lock (granted)
			{
				if (allow)
					granted.Add(permission);
				else
					denied.Add(permission);
				Save();
			}
			return allow;
		}

		static IEnumerable<string> ManifestNames(Permission permission)
		{
			switch (permission)
			{
				case Permission.Location:
					return new[] { "android.permission.ACCESS_COARSE_LOCATION", "android.permission.ACCESS_FINE_LOCATION" };
				case Permission.Storage:
					return new[] { "android.permission.READ_EXTERNAL_STORAGE", "android.permission.WRITE_EXTERNAL_STORAGE" };
				default:
					return new string[0];
			}
		}

		static Permission ForName(string name)
		{
			if (name.Contains("LOCATION"))
				return Permission.Location;
			if (name.Contains("EXTERNAL_STORAGE"))
				return Permission.Storage;
			return Permission.Unknown;
		}
	}
}
