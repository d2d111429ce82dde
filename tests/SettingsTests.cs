/*
 * Drives the app's settings tab through the shared app fixture and checks each change in three
 * places: the server's settings endpoint, the member row stored on the phone and the view model's
 * own properties. Every test first goes through SettingsTab, which logs out any current member and
 * logs in with the given token, so the tab starts from the server's settings. Tests that change
 * settings first read them with a second client for the same member. They put them back in a
 * finally block, because the fixture is shared by the "app" collection and later tests would
 * otherwise see the changed filters. View models and database reads run on the phone thread
 * through Phone.Invoke.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Xunit;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The settings tab on the phone as Daan: search filters and check-in delay, subscription rows,
	/// legal pages, logging out; deleting an account as a new member (Sophie); then the rules of
	/// SettingsViewModel's update queue and the gender and age checks.
	/// </summary>
	[Collection("app")]
	public class SettingsTests
	{
		/// <summary>
		/// Fixture shared by every test class in the "app" collection, so state a test leaves
		/// behind here is seen by the others.
		/// </summary>
		readonly AppFixture _app;

		public SettingsTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void FiltersAndDelayReachTheServerAreKeptAndChangeTheTimeline()
		{
			// A second client for the same member that talks to the server directly; the snapshot
			// it reads here is the value written back in finally.
			var daan = _app.Other("fb-token-daan");
			var before = daan.Send(HttpMethod.Get, "settings");
			try
			{
				SettingsTab("fb-token-daan");
				// The two taps flip the gender switches; the server must then hold male only, so
				// from the seeded start this pair leaves men on and women off.
				_app.Run("tap settings_row_looking_for_men");
				_app.Run("tap settings_row_looking_for_women");
				_app.Run("tap settings_row_looking_for_age_range");
				// Each picker takes its value after the row name; the minimum is set before the
				// maximum, so 40 never lands under the old minimum.
				_app.Run("tap settings_row_looking_for_age_range_edit_min 30");
				_app.Run("tap settings_row_looking_for_age_range_edit_max 40");
				_app.Run("tap settings_row_looking_for_age_range_edit_button");
				// The delay row is tapped once, after which the server must hold PT3H, an ISO 8601
				// duration of three hours; the tap's output and a fresh dump are joined so both
				// are searched.
				var screen = _app.Run("tap settings_row_privacy_delay") + _app.Run("screen");
				// The "!!" marker that the dumps use for failures such as "!! crash" may appear in
				// neither output.
				Assert.DoesNotContain("!!", screen);
				Assert.Contains("[settings_row_looking_for_age_range_nr_2] TextView \"40\"", screen);

				var server = daan.Send(HttpMethod.Get, "settings");
				// GetRawText keeps the JSON form, so the array must hold exactly the one string
				// and nothing else.
				Assert.Equal("[\"male\"]", server.GetProperty("genderPreference").GetRawText());
				Assert.Equal(30, server.GetProperty("ageRange").GetProperty("min").GetInt32());
				Assert.Equal(40, server.GetProperty("ageRange").GetProperty("max").GetInt32());
				Assert.Equal("PT3H", server.GetProperty("checkInDelay").GetString());

				// What the app reads back after a restart.
				var stored = StoredUser();
				// The stored row must carry the same three values as the server; the tuple
				// compares them at once.
				Assert.Equal((30, 40, "PT3H"), (stored.SettingMinAge, stored.SettingMaxAge, stored.SettingCheckInDelay));
				// The preference is stored as one '|'-joined string; empty parts are dropped
				// before comparing, so a leading or trailing separator makes no difference.
				Assert.Equal(new[] { "male" }, stored.SettingGenderPreference.Split('|', StringSplitOptions.RemoveEmptyEntries));

				// Built on the phone thread; GetMoreItems is awaited so the first page has loaded
				// before the checks.
				var timelines = _app.Phone.Invoke(() => new MultipleTimelinesViewModel());
				_app.Await(() => timelines.GetMoreItems());
				Assert.NotEmpty(timelines.TimelineItems);
				// Every item must meet all three filters; 30 and 40 are inclusive bounds.
				Assert.All(timelines.TimelineItems, item => Assert.True(item.Profile.Gender == "male" && item.Profile.Age >= 30 && item.Profile.Age <= 40));
			}
			finally
			{
				// Writes back the settings read before the test, even when an assertion failed.
				daan.Send(HttpMethod.Put, "settings", before);
			}
		}

		[Fact]
		public void WithoutSubscriptionTheFeatureRowsShowSwitchesAndOpenTheStore()
		{
			// No row id ending in "_check]" may appear, and the hero filter row carries a switch
			// instead.
			var screen = SettingsTab("fb-token-daan");
			Assert.DoesNotContain("_check]", screen);
			Assert.Contains("[settings_row_subscriptions_feature_hero_filter_switch]", screen);
			Assert.Contains("[settings_row_subscriptions_start_label]", screen);

			_app.Run("tap settings_row_subscriptions_feature_hero_filter");
			var store = _app.Run("screen");
			// The hero filter row opens the store on page 3 of 4, the same page the timeline's
			// hero filter button opens.
			Assert.Contains("== StoreActivity", store);
			Assert.Contains("[viewPager] page 3 of 4", store);
			// Back returns to the settings tab, so the start row can be tapped next.
			_app.Run("back");
			_app.Run("tap settings_row_subscriptions_start");
			Assert.Contains("== StoreActivity", _app.Run("screen"));
			// Leaves the store so the app is back on the settings tab for the next test.
			_app.Run("back");
		}

		[Fact]
		public void LegalAndHelpRowsOpenTheirPagesInTheBrowser()
		{
			SettingsTab("fb-token-daan");
			// Each pair holds the row id suffix and the URL resource string that the VIEW intent
			// handed to another app must carry.
			foreach (var (row, url) in new[] { ("terms_conditions", Strings.TermsConditionsUrl), ("privacy_policy", Strings.PrivacyPolicyUrl), ("contact", Strings.ContactUrl), ("FAQ", Strings.FAQUrl) })
			{
				_app.Run("tap settings_row_" + row);
				// The whole intent line must match, so a URL with anything added would fail.
				Assert.Contains("== other app: Intent { act=android.intent.action.VIEW dat=" + url + " } ==", _app.Run("screen"));
				_app.Run("back");
			}
		}

		[Fact]
		public void LogoutAfterConfirmingEndsTheSessionAndShowsTheLogin()
		{
			SettingsTab("fb-token-daan");
			// The access token is read from the phone's store before logging out, so the server
			// can afterwards be asked whether it still accepts it.
			var accessToken = _app.Phone.Invoke(() => _app.Locate<IDB>().GetString("DefaultWebApi.AccessToken"));
			_app.Run("tap settings_row_logout");
			// Answering no must leave the main screen in place and the session running.
			_app.Run("tap " + Strings.GenericNo);
			Assert.Contains("== MainActivity", _app.Run("screen"));

			_app.Run("tap settings_row_logout");
			_app.Run("tap " + Strings.GenericYes);
			Assert.Contains("== LoginActivity", _app.Run("screen"));
			// After yes, the controller, the Facebook access token and the stored session id must
			// all be cleared.
			Assert.False(_app.Locate<UserController>().IsLoggedIn);
			Assert.Null(_app.Phone.Invoke(() => Xamarin.Facebook.AccessToken.CurrentAccessToken));
			Assert.Null(_app.Phone.Invoke(() => _app.Locate<IDB>().GetString("UserController.SessionUUID")));
			var client = new HttpClient();
			client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", accessToken);
			// A separate HttpClient sends the old bearer token to the user endpoint; a 401 shows
			// that the server ended the session too, not only the app.
			Assert.Equal(401, (int)client.GetAsync(_app.Url + "user?v=6").Result.StatusCode);
		}

		[Fact]
		public void DeletingTheAccountAfterConfirmingRemovesTheMember()
		{
			// Sophie is new: her login makes the member, so no seeded member is lost.
			SettingsTab("fb-token-sophie");
			// The uuid is read before deleting, so the profile can be looked up once the member is
			// gone.
			var uuid = _app.Locate<UserController>().CurrentUser.UUID;
			_app.Run("tap settings_row_delete_account");
			_app.Run("tap " + Strings.GenericNo);
			// Declining keeps the member logged in.
			Assert.True(_app.Locate<UserController>().IsLoggedIn);

			_app.Run("tap settings_row_delete_account");
			_app.Run("tap " + Strings.SettingsDeleteAccountConfirmDelete);
			Assert.Contains("== LoginActivity", _app.Run("screen"));
			Assert.False(_app.Locate<UserController>().IsLoggedIn);
			Assert.Null(_app.Phone.Invoke(() => Xamarin.Facebook.AccessToken.CurrentAccessToken));
			// Another member asks for the deleted profile; Send must throw rather than return,
			// with 404 in the message.
			var gone = Assert.Throws<HttpRequestException>(() => _app.Other("fb-token-daan").Send(HttpMethod.Get, "users/" + uuid + "/profile"));
			Assert.Contains("404", gone.Message);
		}

		[Fact]
		public void QueuedUpdatesAreSentOneByOneInOrder()
		{
			var daan = _app.Other("fb-token-daan");
			var before = daan.Send(HttpMethod.Get, "settings");
			try
			{
				SettingsTab("fb-token-daan");
				// Two range changes are queued back to back on the phone thread, before either
				// request can answer; the test checks that they are applied in call order.
				var settings = _app.Phone.Invoke(() =>
				{
					var vm = new SettingsViewModel();
					vm.SetLookingForAgeRange(30, 40);
					vm.SetLookingForAgeRange(25, 35);
					return vm;
				});
				// An empty command runs before the server is read, as other tests do after queuing
				// work on the phone.
				_app.Run("");
				var server = daan.Send(HttpMethod.Get, "settings").GetProperty("ageRange");
				// 25..35 on the server, in the stored row and in the view model: the later call
				// won everywhere, so the two updates were not reordered.
				Assert.Equal((25, 35), (server.GetProperty("min").GetInt32(), server.GetProperty("max").GetInt32()));
				Assert.Equal((25, 35), (StoredUser().SettingMinAge, StoredUser().SettingMaxAge));
				Assert.Equal((25, 35), (settings.LookingForMinAge, settings.LookingForMaxAge));
			}
			finally
			{
				daan.Send(HttpMethod.Put, "settings", before);
			}
		}

		[Fact]
		public void WithNoStoredGenderPreferenceSwitchingOneOnSendsIt()
		{
			var daan = _app.Other("fb-token-daan");
			var before = daan.Send(HttpMethod.Get, "settings");
			try
			{
				SettingsTab("fb-token-daan");
				var settings = _app.Phone.Invoke(() =>
				{
					// The stored preference is cleared before the view model is built, so it
					// starts with no gender chosen.
					_app.Locate<UserController>().CurrentUser.SettingGenderPreference = null;
					var vm = new SettingsViewModel();
					vm.SetLookingForWomen(true);
					return vm;
				});
				_app.Run("");
				Assert.True(settings.LookingForWomen);
				// Only female is sent; nothing from the missing value ends up in the list.
				Assert.Equal("[\"female\"]", daan.Send(HttpMethod.Get, "settings").GetProperty("genderPreference").GetRawText());
			}
			finally
			{
				daan.Send(HttpMethod.Put, "settings", before);
			}
		}

		[Fact]
		public void AFailedUpdateRollsBackEveryPendingChangeAndReportsIt()
		{
			SettingsTab("fb-token-daan");
			// The starting values are read on the phone thread and kept, so they can be compared
			// after the rollback.
			var (vm, min, max, delayed) = _app.Phone.Invoke(() =>
			{
				var created = new SettingsViewModel();
				return (created, created.LookingForMinAge, created.LookingForMaxAge, created.CheckInDelayed);
			});
			Exception told = null;
			int refreshed = 0;
			// Handlers are attached before the changes are queued. With a stored range of 30..40
			// the call sends 40..29, a minimum above the maximum.
			var applied = _app.Phone.Invoke(() =>
			{
				vm.ExceptionHandler += e => told = e;
				vm.SettingsRefreshedEvent += () => refreshed++;
				// The server refuses a minimum above the maximum; the delay waits behind it.
				vm.SetLookingForAgeRange(max, min - 1);
				vm.SetCheckInDelayed(!delayed);
				// Read at once: both changes already show in the view model before any request has
				// answered.
				return (vm.LookingForMinAge, vm.CheckInDelayed);
			});
			// The view model applies changes before the server confirms them: it holds the new
			// minimum and the flipped delay.
			Assert.Equal((max, !delayed), applied);
			_app.Run("");

			Assert.IsType<WebApiServerException>(told);
			// One refresh event covers the whole rollback, not one per change.
			Assert.Equal(1, refreshed);
			// Both the refused range and the queued delay change are undone, so the second change
			// falls with the first.
			Assert.Equal((min, max, delayed), (vm.LookingForMinAge, vm.LookingForMaxAge, vm.CheckInDelayed));
			var server = _app.Other("fb-token-daan").Send(HttpMethod.Get, "settings");
			Assert.Equal(min, server.GetProperty("ageRange").GetProperty("min").GetInt32());
			// The server keeps the old delay; PT0S, a zero ISO 8601 duration, is read as no delay.
			Assert.Equal(delayed, server.GetProperty("checkInDelay").GetString() != "PT0S");
		}

		[Fact]
		public void TheLastGenderCannotBeTurnedOffAndTheAgePickersKeepMinimumBelowMaximum()
		{
			var screen = SettingsTab("fb-token-daan");
			// Exactly one switch is expected to be on; when the men switch is off, women is taken
			// as the one left.
			var only = screen.Contains("[settings_row_looking_for_men_switch] SwitchCompat \"\" on") ? "men" : "women";
			screen = _app.Run("tap settings_row_looking_for_" + only) + _app.Run("screen");
			// Turning off the last one is refused: the switch stays on and an error dialog says at
			// least one must stay.
			Assert.Contains("[settings_row_looking_for_" + only + "_switch] SwitchCompat \"\" on", screen);
			Assert.Contains("-- dialog \"" + Strings.ErrorAlertTitle + "\": \"" + Strings.SettingsLookingForAtLeastOneMessage + "\"", screen);
			_app.Run("tap " + Strings.ErrorAlertOK);

			_app.Run("tap settings_row_looking_for_age_range");
			_app.Run("tap settings_row_looking_for_age_range_edit_min 50");
			// A maximum of 20 under a minimum of 50 pulls the minimum picker down to 20, and its
			// label follows; the picker's range is 18 to 99.
			_app.Run("tap settings_row_looking_for_age_range_edit_max 20");
			screen = _app.Run("screen");
			Assert.Contains("[settings_row_looking_for_age_range_edit_min] NumberPicker 20 (18..99)", screen);
			Assert.Contains("[settings_row_looking_for_age_range_nr_1] TextView \"20\"", screen);
			// Tapping the row again closes the editor.
			_app.Run("tap settings_row_looking_for_age_range");
		}

		/// <summary>The member freshly logged in (settings as the server has them), on the settings tab.</summary>
		string SettingsTab(string facebookToken)
		{
			// Logging out first makes the login below start a fresh session whose settings come
			// from the server, not from an earlier test's member.
			var controller = _app.Locate<UserController>();
			if (controller.IsLoggedIn)
			{
				_app.Await(() => controller.Logout());
			}
			_app.LoginAs(facebookToken);
			// The settings tab is index 4 of the tab layout.
			_app.Run("tap tab_layout 4");
			return _app.Run("screen");
		}

		/// <summary>The current member's row in the app's database.</summary>
		User StoredUser()
		{
			// The uuid is read off the phone thread and captured by the lambda that runs on it.
			var uuid = _app.Locate<UserController>().CurrentUser.UUID;
			return _app.Phone.Invoke(() =>
			{
				User user = null;
				// First throws when no row has the uuid; Execute hands over the connection and the
				// lambda sets user.
				_app.Locate<IDB>().Execute(conn => user = conn.Table<User>().First(u => u.UUID == uuid));
				return user;
			});
		}
	}
}
