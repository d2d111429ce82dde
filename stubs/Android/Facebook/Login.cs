// Stand-in for Xamarin.Facebook.Login and the SDK's callback manager (the Facebook SDK for Android). A login opens
// the SDK's FacebookActivity for a result, as the SDK does. There the phone's Facebook account (set by the device
// program in FacebookSdk.DeviceAccountId) grants the asked permissions that its entry in the accounts file grants;
// with no account the user leaves the dialog, which cancels the login. The result comes back through the asking
// activity's OnActivityResult, which hands it to the callback manager.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace Xamarin.Facebook
{
	public interface IFacebookCallback : Android.Runtime.IJavaObject
	{
		void OnCancel();

		void OnError(FacebookException error);

		void OnSuccess(Java.Lang.Object result);
	}

	public interface ICallbackManager : Android.Runtime.IJavaObject
	{
		/// <summary>
		/// True when the result was one of the SDK's.
		/// </summary>
		bool OnActivityResult(int requestCode, int resultCode, Intent data);
	}

	public static class CallbackManagerFactory
	{
		public static ICallbackManager Create()
		{
			return new CallbackManager();
		}
	}

	class CallbackManager : Java.Lang.Object, ICallbackManager
	{
		readonly Dictionary<int, System.Action<int, Intent>> _callbacks = new Dictionary<int, System.Action<int, Intent>>();

		internal void Register(int requestCode, System.Action<int, Intent> callback)
		{
			_callbacks[requestCode] = callback;
		}

		public bool OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			if (!_callbacks.TryGetValue(requestCode, out var callback))
				return false;
			callback(resultCode, data);
			return true;
		}
	}

	/// <summary>
	/// The SDK's login dialog: the phone's Facebook account answers at once.
	/// </summary>
	[Activity]
	public class FacebookActivity : Activity
	{
		internal const string ExtraPermissions = "com.facebook.permissions";
		internal const string ExtraUserId = "com.facebook.user_id";

		/// <summary>
		/// The dialog answers as soon as it shows.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			var accountId = FacebookSdk.DeviceAccountId;
			var account = accountId == null ? null : FacebookSdk.FindAccount(a => a.Id == accountId);
			if (account == null)
			{
				SetResult(Result.Canceled);
			}
			else
			{
				var data = new Intent();
				data.PutExtra(ExtraUserId, account.Id);
				data.PutExtra(ExtraPermissions, Intent.GetStringExtra(ExtraPermissions));
				SetResult(Result.Ok, data);
			}
			Finish();
		}
	}
}

namespace Xamarin.Facebook.Login
{
	public class LoginResult : Java.Lang.Object
	{
		internal LoginResult(AccessToken accessToken)
		{
			AccessToken = accessToken;
		}

		public AccessToken AccessToken { get; private set; }
	}

	public class LoginManager : Java.Lang.Object
	{
		/// <summary>
		/// The request code of the login dialog's result.
		/// </summary>
		internal const int LoginRequestCode = 64206;

		static readonly LoginManager instance = new LoginManager();

		public static LoginManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// The callback hears how the next login through this callback manager ends.
		/// </summary>
		public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
		{
			((CallbackManager)callbackManager).Register(LoginRequestCode, (resultCode, data) => OnLoginResult(resultCode, data, callback));
		}

		public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
		{
			activity.StartActivityForResult(LoginIntent(activity, permissions), LoginRequestCode);
		}

		/// <summary>
		/// Asks the member to sign in again with the permissions of the current token; the result goes
		/// to the fragment.
		/// </summary>
		public void ResolveError(Android.Support.V4.App.Fragment fragment, GraphResponse response)
		{
			var permissions = AccessToken.CurrentAccessToken?.Permissions ?? new List<string>();
			fragment.StartActivityForResult(LoginIntent(fragment.Activity, permissions), LoginRequestCode);
		}

		/// <summary>
		/// Forgets the token and the profile.
		/// </summary>
		public void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			Profile.CurrentProfile = null;
		}

		static Intent LoginIntent(Context context, ICollection<string> permissions)
		{
			var intent = new Intent(context, typeof(FacebookActivity));
			intent.PutExtra(FacebookActivity.ExtraPermissions, string.Join(",", permissions));
			return intent;
		}

		/// <summary>
		/// A granted login makes the account's token the current one, with the asked permissions
		/// its account grants and the others declined, and then sets its profile.
		/// </summary>
		static void OnLoginResult(int resultCode, Intent data, IFacebookCallback callback)
		{
			if (resultCode != (int)Result.Ok || data == null)
			{
				callback?.OnCancel();
				return;
			}

			var userId = data.GetStringExtra(FacebookActivity.ExtraUserId);
			var account = FacebookSdk.FindAccount(a => a.Id == userId);
			if (account == null)
			{
				callback?.OnError(new FacebookException("Login failed: unknown user " + userId));
				return;
			}

			var asked = (data.GetStringExtra(FacebookActivity.ExtraPermissions) ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries);
			var granted = asked.Where(p => account.Permissions.TryGetValue(p, out var status) && status == "granted").ToList();
			var declined = asked.Except(granted).ToList();
			var token = new AccessToken(account.Token, FacebookSdk.ApplicationId, account.Id, granted, declined);
			AccessToken.CurrentAccessToken = token;
			callback?.OnSuccess(new LoginResult(token));
			Profile.CurrentProfile = new Profile(account.Id, account.FirstName, account.Name);
		}
	}
}
