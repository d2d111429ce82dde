/*
 * Drives the app's start screens with text commands and checks what each step leaves on the screen
 * and in UserController: a first Facebook login through onboarding to the main screen, a refused
 * and a cancelled login, and a session that survives a restart until logout. The first two tests
 * log in and then out, so they begin on the login screen whatever an earlier test left behind. The
 * shared "app" collection runs the tests one at a time against one phone.
 */
using Xunit;
using Zalvidor.Resources;
using Zalvidor.Services;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The app's start on the phone: log in with Facebook, onboarding, main screen, logout and the
	/// session kept across starts.
	/// </summary>
	[Collection("app")]
	public class AppStartTests
	{
		readonly AppFixture _app;

		public AppStartTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void NewMemberLogsInPassesOnboardingAndReachesTheTabs()
		{
			_app.LoginAs("fb-token-eva");
			_app.Await(() => _app.Locate<UserController>().Logout());
			Assert.Contains("== LoginActivity", _app.Run("screen"));

			// The device account set before the tap decides which Facebook account the login uses;
			// for this one the test expects onboarding and not the main screen.
			_app.Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.DeviceAccountId = "10004");
			_app.Run("tap login_facebook_button");
			_app.Run("wait 2");
			var onboarding = _app.Run("screen");
			Assert.Contains("== OnboardingActivity", onboarding);
			Assert.Contains("Sophie", onboarding);

			_app.Run("tap ViewPager_Pager 3");
			_app.Run("tap Button");
			var main = _app.Run("screen");
			Assert.Contains("== MainActivity", main);
			Assert.Contains("ic_settings_unselected", main);
			Assert.Equal("Sophie", _app.Locate<UserController>().CurrentProfile.FirstName);
		}

		[Fact]
		public void LoginWithoutRequiredFacebookPermissionsIsRefusedAndCancelStaysQuiet()
		{
			_app.LoginAs("fb-token-eva");
			_app.Await(() => _app.Locate<UserController>().Logout());

			_app.Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.DeviceAccountId = "10006");
			_app.Run("tap login_facebook_button");
			var refused = _app.Run("wait 2");
			Assert.Contains(Strings.LoginMissingFacebookPermission, refused + _app.Run("screen"));
			Assert.False(_app.Locate<UserController>().IsLoggedIn);

			_app.Run("back");
			// With no device account set, the login is expected to end on the login screen with no
			// dialog and no session.
			_app.Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.DeviceAccountId = null);
			_app.Run("tap login_facebook_button");
			_app.Run("wait 2");
			var cancelled = _app.Run("screen");
			Assert.Contains("== LoginActivity", cancelled);
			Assert.DoesNotContain("-- dialog", cancelled);
			Assert.False(_app.Locate<UserController>().IsLoggedIn);
		}

		[Fact]
		public void SessionIsRestoredOnTheNextStartUntilLogout()
		{
			_app.LoginAs("fb-token-eva");
			var uuid = _app.Locate<UserController>().CurrentUser.UUID;

			// A new UserController with Init reads what the earlier start stored, so it should see
			// the same user; after logout it must find no session.
			var restarted = _app.Phone.Invoke(() => { var c = new UserController(); c.Init(); return c; });
			Assert.True(restarted.IsLoggedIn);
			Assert.Equal(uuid, restarted.CurrentUser.UUID);

			_app.Await(() => _app.Locate<UserController>().Logout());
			Assert.Contains("== LoginActivity", _app.Run("screen"));
			restarted = _app.Phone.Invoke(() => { var c = new UserController(); c.Init(); return c; });
			Assert.False(restarted.IsLoggedIn);
		}
	}
}
