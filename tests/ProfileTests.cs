/*
 * Drives the own-profile tab on the phone, while `_bram`, logged in with the same token, reads and
 * changes the same account on the server to check what the phone shows and saves. Check-ins for
 * the deletion tests are made server-side by `CheckInTwiceAt`, with the fixture clock moved back
 * so both are accepted. View-model tests check the rules for pictures, check-in counts and a
 * profile update finished after logout. `Leave` brings the phone back to MainActivity after tests
 * that open other screens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The own profile tab on the phone: the profile with its check-ins, deleting check-ins, editing
	/// the text and the pictures, and the rules they rest on.
	/// </summary>
	[Collection("app")]
	public class ProfileTests
	{
		/// <summary>
		/// Used both to log the phone in and for the server-side member, so both act on one
		/// account.
		/// </summary>
		const string Token = "fb-token-bram";

		readonly AppFixture _app;
		readonly AppFixture.Member _bram;

		public ProfileTests(AppFixture app)
		{
			_app = app;
			_app.LoginAs(Token);
			_bram = _app.Other(Token);
		}

		[Fact]
		public void OwnProfileShowsPicturesTextStarsAndCheckInsAndPullFetchesTheProfile()
		{
			// The pull refreshes the tab before anything is counted.
			var before = _app.Screen("tap tab_layout 3", "refresh");
			Assert.Matches(@"\[deck_card_pager\] page 1 of \d", before);
			Assert.Equal(5, Regex.Matches(before, "star_progress_").Count);
			var checkIns = _bram.Send(HttpMethod.Get, "check_ins").GetProperty("results").GetArrayLength();
			// The profile shows one check-in row for each check-in the server holds.
			Assert.Equal(checkIns, Regex.Matches(before, @"\[check_in_place\]").Count);

			// Changed at the server: only the pull's PUT profile brings it to the header.
			_bram.Send(HttpMethod.Put, "profile", new { facebookAccessToken = Token, biography = "Op de fiets naar het park." });
			Assert.DoesNotContain("Op de fiets naar het park.", before);
			Assert.Contains("\"Op de fiets naar het park.\"", _app.Screen("refresh"));
		}

		[Fact]
		public void DeletingACheckInAsksOnlyForTheLastOneAtItsPlace()
		{
			CheckInTwiceAt("ndsm-werf");
			var profile = _app.Screen("tap tab_layout 3", "refresh");
			var rows = Regex.Matches(profile, "NDSM-werf").Count;

			_app.Run("tap timeline_checkin_remove_button " + AppFixture.ItemWith(profile, "NDSM-werf"));
			// While another check-in at the place remains, the first dialog option deletes without
			// a further question.
			var deleted = _app.Screen("tap dialog 1");
			Assert.DoesNotContain("-- dialog", deleted);
			Assert.Equal(rows - 1, Regex.Matches(deleted, "NDSM-werf").Count);
			Assert.Equal(1, Count("ndsm-werf"));

			_app.Run("tap timeline_checkin_remove_button " + AppFixture.ItemWith(deleted, "NDSM-werf"));
			var asked = _app.Screen("tap dialog 1");
			// For the last check-in at a place, a confirmation titled with the place name is
			// shown.
			Assert.Contains(string.Format(Strings.Culture, Strings.ProfileDeleteLastConfirmationTitleFormat, "NDSM-werf"), asked);
			_app.Screen("tap " + Strings.ProfileDeleteAlertCancel);
			// Cancelling keeps the check-in on the server.
			Assert.Equal(1, Count("ndsm-werf"));

			_app.Run("tap timeline_checkin_remove_button " + AppFixture.ItemWith(deleted, "NDSM-werf"));
			_app.Run("tap dialog 1");
			Assert.DoesNotContain("NDSM-werf", _app.Screen("tap " + Strings.ProfileDeleteConfirmationAction));
			Assert.Equal(0, Count("ndsm-werf"));
		}

		[Fact]
		public void AllCheckInsAtAPlaceGoAtOnceAndAnUnknownPlaceCountsAsUnknown()
		{
			CheckInTwiceAt("markthal");
			var profile = _app.Screen("tap tab_layout 3", "refresh");
			_app.Run("tap timeline_checkin_remove_button " + AppFixture.ItemWith(profile, "Markthal"));
			// The second option removes every check-in at the place at once.
			var deleted = _app.Screen("tap dialog 2");
			Assert.DoesNotContain("Markthal", deleted);
			Assert.Equal(0, Count("markthal"));

			var count = _app.Await(() => new UserProfileDetailViewModel().GetCheckInCount(new WebCheckIn { PlaceSource = "google", PlaceID = "nergens" }));
			// An unknown place yields -1 rather than zero.
			Assert.Equal(-1, count);
		}

		[Fact]
		public void BiographyIsSavedWithPutProfileAndShown()
		{
			_app.Screen("tap tab_layout 3", "tap deck_card_edit_profile_container");
			var saved = _app.Screen("type edittext Fietsen langs de Amstel.", "tap edittext_save_btn_container");
			Assert.DoesNotContain("-- dialog", saved);
			Assert.Contains("[deck_card_description_text] TextView \"Fietsen langs de Amstel.\"", saved);
			// A PUT with only the token returns the stored profile, which is used here to read the
			// biography.
			Assert.Equal("Fietsen langs de Amstel.", _bram.Send(HttpMethod.Put, "profile", new { facebookAccessToken = Token }).GetProperty("biography").GetString());
		}

		[Fact]
		public void BiographyEditorTakes280CharactersAndDisablesSaveBeyond()
		{
			_app.Screen("tap tab_layout 3", "tap deck_card_edit_profile_container");
			try
			{
				var full = _app.Screen("type edittext " + new string('a', 280));
				Assert.Contains(string.Format(Strings.Culture, Strings.ProfileTextPageCounterPlural, 0), full);
				// At 280 characters the counter shows 0 and the save line ends with no
				// "(disabled)" mark.
				Assert.Contains("[edittext_save_btn_container] PressedOffsetRelativeLayout\n", full);

				var over = _app.Screen("type edittext " + new string('a', 281));
				// One character over shows -1 and disables saving.
				Assert.Contains(string.Format(Strings.Culture, Strings.ProfileTextPageCounterExceededSingular, -1), over);
				Assert.Contains("[edittext_save_btn_container] PressedOffsetRelativeLayout (disabled)", over);
			}
			finally
			{
				_app.Run("tap close_button");
			}
		}

		[Fact]
		public void PicturePickedFromAFacebookAlbumIsAddedMovedAndSaved()
		{
			// Starts from a single picture, so the album pick becomes the second.
			_app.Await(() => _app.Locate<UserController>().UpdateProfilePictures(new[] { "p200" }));
			try
			{
				_app.Screen("tap tab_layout 3", "tap deck_card_edit_pictures_container", "tap edit_pictures_add_button", "tap fb_picture_list_cell");
				var added = _app.Screen("tap fb_picture_grid_cell 2");
				Assert.Contains("== EditPicturesActivity", added);
				Assert.Contains("p201", added);

				_app.Screen("drag row_profile_picture_drag_icon 3 2", "menu action_done");
				var pictures = ProfileUtils.ToWebProfile(_app.Locate<UserController>().CurrentProfile).Pictures;
				// After the drag and done, the profile's pictures are stored in the new order.
				Assert.Equal(new[] { "p201", "p200" }, pictures.Select(p => p.ID));
			}
			finally
			{
				Leave();
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void WithoutThePhotoPermissionOrItsAnswerTheEditorOffersLogout(bool tokenExpired)
		{
			// Edits a copy of the SDK's accounts file: either the token is replaced with an
			// expired one or the photo permission is declined. The SDK is pointed at the copy and
			// restored in `finally`.
			var accounts = JsonNode.Parse(File.ReadAllText(Xamarin.Facebook.FacebookSdk.AccountsFile));
			var account = accounts.AsArray().First(a => (string)a["token"] == Token);
			if (tokenExpired)
				account["token"] = "fb-token-expired";
			else
				account["permissions"]["user_photos"] = "declined";
			var file = Path.GetTempFileName();
			File.WriteAllText(file, accounts.ToJsonString());
			var original = Xamarin.Facebook.FacebookSdk.AccountsFile;
			_app.Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.AccountsFile = file);
			try
			{
				var popup = _app.Screen("tap tab_layout 3", "tap deck_card_edit_pictures_container");
				Assert.Contains(Strings.NoFacebookPhotosDialogTitle, popup);
				Assert.Contains("[" + Strings.NoFacebookPhotosDialogLogout + "]", popup);
				if (!tokenExpired)
					Assert.Contains("[list_view] list, 0 items", _app.Screen("tap " + Strings.NoFacebookPhotosDialogCancel, "tap edit_pictures_add_button"));
			}
			finally
			{
				_app.Phone.Invoke(() => Xamarin.Facebook.FacebookSdk.AccountsFile = original);
				Leave();
			}
		}

		[Fact]
		public void PictureEditorTakesTenSkipsDuplicatesAndCountsOnlyRealChanges()
		{
			_app.Await(() => _app.Locate<UserController>().UpdateProfilePictures(new[] { "p200", "p201" }));
			var editor = _app.Phone.Invoke(() => new UserProfileEditPicturesViewModel());
			Assert.False(editor.HasChanges());

			// A picture whose ID is already present is not added again.
			editor.AddPicture(WebImage.FromURLs("p200", "t", "f", "o"));
			Assert.Equal(2, editor.Pictures.Count);
			// Adds until the editor refuses, which must stop at the maximum.
			for (int i = 0; editor.CanAddMorePictures; i++)
				editor.AddPicture(WebImage.FromURLs("extra" + i, "t", "f", "o"));
			Assert.Equal(UserProfileEditPicturesViewModel.MaximumNumberOfPictures, editor.Pictures.Count);

			var moved = _app.Phone.Invoke(() => new UserProfileEditPicturesViewModel());
			moved.MovePicture(0, 1);
			Assert.Equal(new[] { "p201", "p200" }, moved.Pictures.Select(p => p.ID));
			Assert.True(moved.HasChanges());
			moved.MovePicture(1, 0);
			// Moving the picture back restores the saved order, so no change is reported.
			Assert.False(moved.HasChanges());

			// The picture is found by its ID, whichever copy of it is passed.
			moved.DeletePicture(WebImage.FromURLs("p200", "t", "f", "o"));
			Assert.Equal(new[] { "p201" }, moved.Pictures.Select(p => p.ID));
		}

		[Fact]
		public void AProfileUpdateAnsweredAfterALogoutIsDropped()
		{
			var controller = _app.Locate<UserController>();
			_app.Await(async () =>
			{
				// The update is started, logout is awaited, and only then the update. Its answer
				// must not bring back a profile.
				var update = controller.UpdateProfileBiography("Net uitgelogd.");
				await controller.Logout(false);
				await update;
			});
			Assert.Null(controller.CurrentProfile);
		}

		/// <summary>Two of the member's check-ins at a place, the first two hours ago (one an hour is allowed).</summary>
		void CheckInTwiceAt(string placeId)
		{
			// The offset is reset in `finally`, so the moved clock cannot leak into later calls.
			_app.State.ClockOffset = TimeSpan.FromHours(-2);
			try
			{
				_bram.Send(HttpMethod.Post, "check_ins?location=52.3731,4.8926", new { placeSource = "google", placeId, message = "Eerder" });
			}
			finally
			{
				_app.State.ClockOffset = TimeSpan.Zero;
			}
			_bram.Send(HttpMethod.Post, "check_ins?location=52.3731,4.8926", new { placeSource = "google", placeId, message = "Nu" });
		}

		int Count(string placeId)
		{
			// The number of check-ins the server counts at the place.
			return _bram.Send(HttpMethod.Get, "places/google/" + placeId + "/check_ins/count").GetProperty("count").GetInt32();
		}

		/// <summary>Back to the main screen, dialogs and other screens closed.</summary>
		void Leave()
		{
			// Stops once the screen starts with the MainActivity header and no dialog follows
			// anywhere. Otherwise it goes back, at most six times.
			for (int i = 0; i < 6 && !Regex.IsMatch(_app.Run("screen"), @"^== MainActivity ==\n(?![\s\S]*-- dialog)"); i++)
				_app.Run("back");
		}
	}
}
