using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Services;
using Zalvidor.Droid.Utils;
using Zalvidor.Services;

namespace Zalvidor.Droid.Activities
{
	/// <summary>
	/// The start screen. With a stored session it goes straight on to the main screen; otherwise
	/// the user logs in with Facebook and then sees the onboarding, whose last page opens the main
	/// screen.
	/// </summary>
	[Activity(Label = "Zalvidor", MainLauncher = true, Theme = "@style/Theme.Zalvidor", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class LoginActivity : BaseActivity
	{
		View _loginButton;
		View _progressBar;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			if (ServiceLocator.Locate<UserController>().IsLoggedIn)
			{
				StartActivity(new Intent(this, typeof(MainActivity)));
				Finish();
				return;
			}

			SetContentView(Resource.Layout.activity_login);

			_loginButton = FindViewById(Resource.Id.login_facebook_button);
			_progressBar = FindViewById(Resource.Id.progress_bar);
			_progressBar.Visibility = ViewStates.Gone;
			_loginButton.Click += OnLoginClicked;
		}

		/// <summary>
		/// The Facebook login screen answers here; the Facebook service completes the login.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			((FacebookServiceAndroid)ServiceLocator.Locate<FacebookService>()).OnActivityResult(requestCode, (int)resultCode, data);
		}

		async void OnLoginClicked(object sender, EventArgs e)
		{
			// Disabled while logging in, so a second tap does not start a second login.
			_loginButton.Enabled = false;
			_progressBar.Visibility = ViewStates.Visible;

			try
			{
				var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
				await ServiceLocator.Locate<UserController>().Login(this, position);
			}
			catch (TaskCanceledException)
			{
				// The user closed the Facebook login; the screen stays as it was.
			}
			catch (Exception ex)
			{
				ViewUtils.ShowAlert(this, ex);
			}

			_loginButton.Enabled = true;
			_progressBar.Visibility = ViewStates.Gone;

			if (ServiceLocator.Locate<UserController>().IsLoggedIn)
			{
				StartActivity(new Intent(this, typeof(OnboardingActivity)));
				Finish();
			}
		}
	}
}
