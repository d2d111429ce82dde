/*
 * Adapts the Facebook Android SDK to the shared FacebookService. Initialize loads the SDK, reads
 * any existing token and starts a profile tracker that forwards changes to UserController. Login
 * creates a callback manager for each attempt and registers it with LoginManager. The callback
 * completes a task and removes the manager. Activity results must be passed to OnActivityResult so
 * the pending managers can fire. Initialize has to run before Login or OnActivityResult, because
 * it creates the manager list.
 */
using System;
using Xamarin.Facebook.Login;
using Xamarin.Facebook;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using GalviLor.ServiceLocator;
using Android.Content;
using Zalvidor.Services;
using Android.OS;
using System.Collections.Generic;
using Android.Support.V4.App;

namespace Zalvidor.Droid.Services
{
	public class FacebookServiceAndroid : FacebookService
	{
		List<ICallbackManager> _callbackManagers;
		Xamarin.Facebook.ProfileTracker _profileTracker;

		/// <summary>
		/// Forwards SDK profile changes to the owning service.
		/// </summary>
		class MyProfileTracker : ProfileTracker
		{
			FacebookServiceAndroid _parent;

			public MyProfileTracker(FacebookServiceAndroid parent)
			{
				_parent = parent;
			}

			protected override void OnCurrentProfileChanged(Profile oldProfile, Profile currentProfile)
			{
				_parent.OnCurrentProfileChanged(oldProfile, currentProfile);
			}
		}

		public void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			// Iterates over a copy because a firing login callback removes its manager from
			// _callbackManagers, which would break enumeration of the live list.
			foreach(var callbackManager in new List<ICallbackManager>(_callbackManagers)) {
				callbackManager.OnActivityResult(requestCode, resultCode, data);
			}
		}

		public override void Initialize()
		{
			FacebookSdk.SdkInitialize(new Android.Support.V7.View.ContextThemeWrapper(Application.Context, Resource.Style.AppTheme));
			AccessToken = CreateFacebookAccessToken(Xamarin.Facebook.AccessToken.CurrentAccessToken);
			_callbackManagers = new List<ICallbackManager>();
			_profileTracker = new MyProfileTracker(this);
			_profileTracker.StartTracking();
		}

		public override void OnSessionResumed()
		{
			base.OnSessionResumed();
			// Refreshes the cached token on resume, so a token changed while paused is picked up;
			// a missing SDK token sets AccessToken to null.
			AccessToken = CreateFacebookAccessToken(Xamarin.Facebook.AccessToken.CurrentAccessToken);
		}

		/// <summary>
		/// Folds the three IFacebookCallback outcomes into one delegate: cancel gives (null, true,
		/// null), error gives (null, false, error), and success casts the result to TResult.
		/// </summary>
		class FacebookCallback<TResult> : Java.Lang.Object, IFacebookCallback where TResult : Java.Lang.Object
		{
			public delegate void FacebookCallbackDelegate(TResult result, bool cancelled, Xamarin.Facebook.FacebookException exception);

			FacebookCallbackDelegate _delegate;

			public FacebookCallback(FacebookCallbackDelegate d)
			{
				_delegate = d;
			}

			void IFacebookCallback.OnCancel()
			{
				if(_delegate != null)
					_delegate(null, true, null);
			}

			void IFacebookCallback.OnError(FacebookException error)
			{
				if(_delegate != null)
					_delegate(null, false, error);
			}

			void IFacebookCallback.OnSuccess(Java.Lang.Object result)
			{
				if(_delegate != null)
					_delegate((TResult)result, false, null);
			}
		}

		public override Task Login(object activity)
		{
			var tcs = new TaskCompletionSource<bool>();

			var callbackManager = CreateCallbackManager();
			LoginManager.Instance.RegisterCallback(callbackManager, new FacebookCallback<LoginResult>((result, cancelled, ex) => {
				// The manager is removed before the task completes, whatever the outcome.
				DestroyCallbackManager(callbackManager);
				// An exception takes precedence over cancellation, and only a clean success
				// replaces AccessToken.
				if(ex != null) {
					tcs.SetException(ex);
				} else if(cancelled) {
					tcs.SetCanceled();
				} else {
					AccessToken = CreateFacebookAccessToken(result.AccessToken);
					tcs.SetResult(true);
				}
			}));
			// The login result comes back through the activity, so the task stays pending until
			// OnActivityResult reaches this manager.
			LoginManager.Instance.LogInWithReadPermissions((Activity)activity, GetReadPermissionNames());
			return tcs.Task;
		}

		public override Task Logout()
		{ 
			// Only the SDK session is ended; the cached AccessToken is left as it is.
			LoginManager.Instance.LogOut();
			return Task.FromResult<bool>(true);
		}

		void OnCurrentProfileChanged(Profile oldProfile, Profile currentProfile)
		{
			ServiceLocator.Locate<Zalvidor.Services.UserController>().OnFacebookProfileChanged();
		}

		ICallbackManager CreateCallbackManager()
		{
			var result = CallbackManagerFactory.Create();
			_callbackManagers.Add(result);
			return result;
		}

		void DestroyCallbackManager(ICallbackManager callbackManager)
		{
			_callbackManagers.Remove(callbackManager);
		}

		FacebookAccessToken CreateFacebookAccessToken(Xamarin.Facebook.AccessToken accessToken)
		{
			if(accessToken == null) {
				return null;
			}
			return new FacebookAccessToken(accessToken.Token, accessToken.ApplicationId, accessToken.UserId, accessToken.Permissions,
				accessToken.DeclinedPermissions, ToDateTime(accessToken.Expires), ToDateTime(accessToken.LastRefresh));
		}

		DateTime ToDateTime(Java.Util.Date javaDate)
		{
			return DateTime.MinValue;
		}

		/// <summary>
		/// Queries /me/permissions with the SDK's current token and lets PermissionResultCallback
		/// decide whether onNoPhotosAccess runs; this method returns before the request finishes.
		/// </summary>
		public override void HasPhotoAccessPermission(FacebookAccessToken accessToken, Action onNoPhotosAccess) {
			//  Check that this token has the user_photos permission
			new GraphRequest(Xamarin.Facebook.AccessToken.CurrentAccessToken,
							 "/me/permissions",
							 null,
							 HttpMethod.Get,
							 new PermissionResultCallback(onNoPhotosAccess)).ExecuteAsync();
		}
	}

	public class PermissionResultCallback : Java.Lang.Object, GraphRequest.ICallback
	{
		public Action OnNoPhotoAccess { get; set; }

		public PermissionResultCallback(Action onNoPhotoAccess)
		{
			OnNoPhotoAccess = onNoPhotoAccess;
		}

		/// <summary>
		/// Access counts only when an entry says user_photos with status granted. An empty data
		/// array, any other status or a failed request without an answer calls OnNoPhotoAccess.
		/// </summary>
		public void OnCompleted(GraphResponse response) {
			var data = response.JSONObject?.GetJSONArray("data");
			for(int i = 0; data != null && i < data.Length(); ++i) {
				var permission = data.GetJSONObject(i);
				var name = permission.GetString("permission");
				var status = permission.GetString("status");
				if(name == "user_photos" && status == "granted") {
					return;
				}
			}
			OnNoPhotoAccess();
		}
	}
}
