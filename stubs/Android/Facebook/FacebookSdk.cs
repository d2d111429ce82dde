// Stand-in for Xamarin.Facebook (the Facebook SDK for Android): the SDK, the access token, the profile and its
// tracker. Facebook's side is the accounts file stubs/facebook-accounts.json (shared with the backend
// replacement). The device program sets FacebookSdk.DeviceAccountId to the id of the account signed in to
// Facebook on the phone (and FacebookSdk.AccountsFile if the file is elsewhere). As the SDK does, the current
// access token is kept in the app's private storage and read back when the SDK starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;
using Android.OS;

namespace Xamarin.Facebook
{
	public sealed class FacebookSdk : Java.Lang.Object
	{
		static string accountsFile;

		/// <summary>
		/// The accounts file; by default stubs/facebook-accounts.json in the current folder or the
		/// program's folder, or a folder above them.
		/// </summary>
		public static string AccountsFile
		{
			get { return accountsFile ?? (accountsFile = FindAccountsFile()); }
			set { accountsFile = value; }
		}

		/// <summary>
		/// Set by the device program: the account signed in to Facebook on the phone, or null.
		/// </summary>
		public static string DeviceAccountId { get; set; }

		/// <summary>
		/// The app's Facebook application id, from its facebook_app_id string; null when the app has none.
		/// </summary>
		public static string ApplicationId { get; private set; }

		public static void SdkInitialize(Context applicationContext)
		{
			var resources = applicationContext.Resources;
			int id = resources.GetIdentifier("facebook_app_id", "string", applicationContext.PackageName);
			try
			{
				ApplicationId = id != 0 ? resources.GetString(id) : null;
			}
			catch (Android.Content.Res.Resources.NotFoundException)
			{
				ApplicationId = null;
			}
			AccessToken.LoadCurrent();
		}

		internal static FacebookAccount FindAccount(Func<FacebookAccount, bool> predicate)
		{
			if (AccountsFile == null || !File.Exists(AccountsFile))
				return null;
			var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
			var accounts = JsonSerializer.Deserialize<List<FacebookAccount>>(File.ReadAllText(AccountsFile), options);
			return accounts.FirstOrDefault(predicate);
		}

		static string FindAccountsFile()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (var folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
				{
					var file = Path.Combine(folder.FullName, "stubs", "facebook-accounts.json");
					if (File.Exists(file))
						return file;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A member's data on Facebook, as the accounts file holds it.
	/// </summary>
	class FacebookAccount
	{
		public string Id { get; set; }
		public string Token { get; set; }
		public string Name { get; set; }
		public string FirstName { get; set; }
		public Dictionary<string, string> Permissions { get; set; } = new Dictionary<string, string>();
		public List<FacebookAlbum> Albums { get; set; } = new List<FacebookAlbum>();
	}

	class FacebookAlbum
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public List<FacebookPhoto> Photos { get; set; } = new List<FacebookPhoto>();
	}

	class FacebookPhoto
	{
		public string Id { get; set; }
		public string Source { get; set; }
		public string Thumbnail { get; set; }
	}

	public class AccessToken : Java.Lang.Object
	{
		const string StoreFile = "com.facebook.AccessTokenManager.json";

		static AccessToken current;

		internal AccessToken(string token, string applicationId, string userId, ICollection<string> permissions, ICollection<string> declinedPermissions)
		{
			Token = token;
			ApplicationId = applicationId;
			UserId = userId;
			Permissions = permissions;
			DeclinedPermissions = declinedPermissions;
			LastRefresh = new Java.Util.Date(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			Expires = new Java.Util.Date(DateTimeOffset.UtcNow.AddDays(60).ToUnixTimeMilliseconds());
		}

		/// <summary>
		/// The token of the signed in member, kept in the app's storage; null when signed out.
		/// </summary>
		public static AccessToken CurrentAccessToken
		{
			get { return current; }
			set
			{
				current = value;
				string file = StorePath();
				if (value == null)
					File.Delete(file);
				else
					File.WriteAllText(file, JsonSerializer.Serialize(new[] { value.UserId, string.Join(",", value.Permissions), string.Join(",", value.DeclinedPermissions) }));
			}
		}

		public string Token { get; private set; }

		public string ApplicationId { get; private set; }

		public string UserId { get; private set; }

		public ICollection<string> Permissions { get; private set; }

		public ICollection<string> DeclinedPermissions { get; private set; }

		public Java.Util.Date Expires { get; private set; }

		public Java.Util.Date LastRefresh { get; private set; }

		/// <summary>
		/// Reads back the stored token; it is gone when its account is.
		/// </summary>
		internal static void LoadCurrent()
		{
			string file = StorePath();
			if (!File.Exists(file))
				return;
			var stored = JsonSerializer.Deserialize<string[]>(File.ReadAllText(file));
			var account = FacebookSdk.FindAccount(a => a.Id == stored[0]);
			if (account != null)
				current = new AccessToken(account.Token, FacebookSdk.ApplicationId, account.Id, Split(stored[1]), Split(stored[2]));
		}

		static List<string> Split(string list)
		{
			return list.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		static string StorePath()
		{
			return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), StoreFile);
		}
	}

	public class Profile : Java.Lang.Object
	{
		static Profile current;

		public Profile(string id, string firstName, string name)
		{
			Id = id;
			FirstName = firstName;
			Name = name;
		}

		/// <summary>
		/// Setting it to another profile, or the same one with other names (as when Facebook gives the profile
		/// again after the user changed it), tells every tracking ProfileTracker on the main thread.
		/// </summary>
		public static Profile CurrentProfile
		{
			get { return current; }
			set
			{
				var old = current;
				current = value;
				if (old?.Id != value?.Id || old?.FirstName != value?.FirstName || old?.Name != value?.Name)
					ProfileTracker.Notify(old, value);
			}
		}

		public string Id { get; private set; }

		public string FirstName { get; private set; }

		public string Name { get; private set; }
	}

	/// <summary>
	/// Hears of changes of the current profile while tracking; it tracks from its creation on.
	/// </summary>
	public abstract class ProfileTracker : Java.Lang.Object
	{
		static readonly List<ProfileTracker> trackers = new List<ProfileTracker>();

		protected ProfileTracker()
		{
			StartTracking();
		}

		public bool IsTracking
		{
			get { lock (trackers) return trackers.Contains(this); }
		}

		public void StartTracking()
		{
			lock (trackers)
				if (!trackers.Contains(this))
					trackers.Add(this);
		}

		public void StopTracking()
		{
			lock (trackers)
				trackers.Remove(this);
		}

		protected abstract void OnCurrentProfileChanged(Profile oldProfile, Profile currentProfile);

		internal static void Notify(Profile oldProfile, Profile currentProfile)
		{
			ProfileTracker[] current;
			lock (trackers)
				current = trackers.ToArray();
			new Handler(Looper.MainLooper).Post(() =>
			{
				foreach (var tracker in current)
					if (tracker.IsTracking)
						tracker.OnCurrentProfileChanged(oldProfile, currentProfile);
			});
		}
	}

	public class FacebookException : Java.Lang.RuntimeException
	{
		public FacebookException(string message) : base(message)
		{
		}
	}
}
