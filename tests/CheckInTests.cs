/*
 * Checks the check-in flow end to end on the phone as one member, then reads the result from the
 * server as another member. `Picture` writes a small JPEG that `MediaImplementation.DevicePicture`
 * hands to the app as the camera's result. `Leave` runs in `finally` blocks, so each test returns
 * to the timeline tab for the next one even when an assert fails. The remaining tests call view
 * models and `CheckInPhotoService` directly to check the values sent and how photo uploads resume.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Media;
using Xunit;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.ViewModel;
using Zalvidor.WebApi;

namespace Zalvidor.Tests
{
	/// <summary>
	/// Checking in on the phone (place, mood, message, photo), searching a place on the map and
	/// searching an event, and the rules they rest on.
	/// </summary>
	[Collection("app")]
	public class CheckInTests
	{
		readonly AppFixture _app;

		public CheckInTests(AppFixture app)
		{
			_app = app;
			_app.LoginAs("fb-token-julia");
		}

		[Fact]
		public void CheckInWithMoodMessageAndPhotoShowsOnOwnProfileAndToOthers()
		{
			// Set before the flow and cleared in `finally`, so no other test receives this
			// picture.
			_app.Phone.Invoke(() => MediaImplementation.DevicePicture = Picture());
			try
			{
				var places = _app.Screen("tap checkin_button");
				// `AppFixture.ItemWith` gives the index of the list item whose text contains the
				// given address.
				_app.Run("tap check_in_place " + AppFixture.ItemWith(places, "Museumstraat 1"));
				Assert.Contains("[selectedMoodText] TextView \"Blij\"", _app.Screen("tap moodImage"));
				_app.Run("tap moreMoodsButton");
				// The fifth entry of the extended mood list is checked at the end as
				// `Mood.AllMoods[4]`.
				_app.Run("tap moodRoot 5");
				_app.Run("type messageInput Naar de Nachtwacht");
				_app.Run("tap takePictureButton");
				Assert.Contains("[photoThumb]", _app.Run("screen"));
				var done = _app.Screen("tap checkinButton");
				Assert.Contains("== MainActivity", done);
				Assert.Contains(Strings.CheckInConfirmation, done);
				// The confirmation can come with an alert, which is dismissed only when it is
				// shown.
				if (done.Contains("[alert_button]"))
					_app.Run("tap alert_button");
				Assert.Contains("Naar de Nachtwacht", _app.Screen("tap tab_layout 3"));
			}
			finally
			{
				_app.Phone.Invoke(() => MediaImplementation.DevicePicture = null);
				Leave();
			}

			var uuid = _app.Locate<UserController>().CurrentUser.UUID;
			// Read by a different member, which shows the check-in is visible to others.
			// `results[0]` is taken to be the newest.
			var checkIn = _app.Other("fb-token-daan").Send(HttpMethod.Get, "users/" + uuid + "/check_ins").GetProperty("results")[0];
			Assert.Equal("Naar de Nachtwacht", checkIn.GetProperty("message").GetString());
			Assert.Equal(Mood.AllMoods[4].Id, checkIn.GetProperty("mood").GetString());
			var thumbnail = checkIn.GetProperty("image").GetProperty("thumbnail").GetProperty("url").GetString();
			// The thumbnail's URL must serve the uploaded file.
			Assert.True(new HttpClient().GetAsync(thumbnail).Result.IsSuccessStatusCode);
		}

		[Fact]
		public void SearchAPlaceOnTheMapAndPickAResult()
		{
			try
			{
				var places = _app.Screen("tap checkin_button");
				_app.Run("tap search_place " + AppFixture.ItemWith(places, "[search_place]"));
				_app.Run("type edit_text Vondelpark");
				_app.Run("key edit_text search");
				var found = _app.Screen("wait 2");
				Assert.Contains("marker \"Vondelpark\"", found);
				// After the map moves away, the same result appears further down the list, so its
				// index grows.
				var moved = _app.Screen("drag map 52.3791 4.9003", "wait 2");
				Assert.True(AppFixture.ItemWith(moved, "Vondelpark, Amsterdam") > AppFixture.ItemWith(found, "Vondelpark, Amsterdam"));

				var message = _app.Screen("tap check_in_place " + AppFixture.ItemWith(moved, "Vondelpark, Amsterdam"));
				Assert.Contains("[toolbar_title] FontTextView \"Vondelpark\"", message);
				Assert.Contains("[messageInput]", message);

				_app.Run("back");
				// A single space clears the search: the explanation returns and the markers go.
				_app.Run("type edit_text ' '");
				var cleared = _app.Screen("key edit_text search");
				Assert.Contains(Strings.CheckInPlacesSearchExplanation, cleared);
				Assert.DoesNotContain("marker", cleared);

				// A search that finds nothing says so and can be searched again.
				_app.Run("type edit_text Xyzzy");
				var none = _app.Screen("key edit_text search", "wait 1");
				Assert.Contains(Strings.CheckInPlacesSearchNoResults, none);
				// Nothing is disabled after an empty result, so another search can be typed.
				Assert.DoesNotContain("(disabled)", none);
			}
			finally
			{
				Leave();
			}
		}

		[Fact]
		public void SearchAnEventAndPickAResult()
		{
			try
			{
				_app.Screen("tap checkin_button");
				var events = _app.Screen("tap listTypeTabLayout 2");
				_app.Run("tap search_place " + AppFixture.ItemWith(events, "[search_place]"));
				_app.Run("type edit_text jazz");
				var found = _app.Screen("wait 2");
				// Only events matching "jazz" are listed.
				Assert.DoesNotContain("Winterfestival", found);
				_app.Run("tap relativeLayoutContainer " + AppFixture.ItemWith(found, "Jazz in het Bimhuis"));
				// The custom-place button leads on to the message screen for the chosen event.
				var message = _app.Screen("tap CustomPlaceButtonLayout");
				Assert.Contains("[toolbar_title] FontTextView \"Jazz in het Bimhuis\"", message);
			}
			finally
			{
				Leave();
			}
		}

		[Fact]
		public void CheckInSendsThePlaceOrTheEventOfEachKind()
		{
			var places = _app.Phone.Invoke(() => new CheckInPlacesViewModel());
			_app.Await(() => places.GetCheckInPlacesAsync(CheckInPlacesType.All));
			// Loads every kind of place, then switches the list type so `Places`, `CustomPlaces`
			// and `Events` are filled.
			_app.Phone.Invoke(() => { places.ChangeListType(CheckInPlacesType.All); return 0; });
			var normal = places.Places.First(p => p.Name == "Foodhallen");
			var custom = places.CustomPlaces.First();
			var festival = places.Events.First();
			Assert.Equal("custom", custom.Source);

			foreach (WebPlace place in new WebPlace[] { normal, custom, festival })
			{
				var message = _app.Phone.Invoke(() => new CheckInMessageViewModel { SelectedPlace = place, SelectedMood = Mood.AllMoods[0], CheckInMessage = place.Name });
				var checkIn = _app.Await(() => message.DoCheckInAsync());
				bool isEvent = place is WebEventPlace;
				// An event sets only the event fields, while a normal or custom place sets only
				// the place fields. A custom place goes out as a place with source "custom".
				Assert.Equal(isEvent ? null : place.Source, checkIn.PlaceSource);
				Assert.Equal(isEvent ? null : place.ID, checkIn.PlaceID);
				Assert.Equal(isEvent ? place.Source : null, checkIn.EventSource);
				Assert.Equal(isEvent ? place.ID : null, checkIn.EventID);
				Assert.Equal(Mood.AllMoods[0].Id, checkIn.MoodID);
				Assert.Equal(place.Name, checkIn.Message);
			}
		}

		[Fact]
		public void PhotoUploadResumesThePartsNotYetSent()
		{
			var service = _app.Locate<CheckInPhotoService>();
			_app.Phone.Invoke(() => MediaImplementation.DevicePicture = Picture());
			var photo = _app.Await(() => service.TakePhoto());
			_app.Phone.Invoke(() => MediaImplementation.DevicePicture = null);
			// The upload's progress is kept in a JSON file beside the original photo, named after
			// the photo ID.
			var metadata = Path.Combine(Path.GetDirectoryName(service.GetPhotoPath(photo, CheckInPhotoSize.Original)), photo.ID + ".json");

			// An earlier attempt got its upload URLs; the fullscreen one cannot be reached.
			var image = _app.Await(() => _app.Locate<IWebApi>().CreateImage());
			var fullscreenUpload = image.Fullscreen.UploadURL;
			// Port 9 on the local host has the fullscreen upload fail, after the metadata already
			// holds upload URLs.
			image.Fullscreen.UploadURL = "http://127.0.0.1:9/unreachable";
			File.WriteAllText(metadata, JsonConvert.SerializeObject(image, new ISO8601JsonConverter()));
			Assert.ThrowsAny<Exception>(() => _app.Await(() => service.UploadPhoto(photo)));

			var saved = JsonConvert.DeserializeObject<WebImage>(File.ReadAllText(metadata), new ISO8601JsonConverter());
			// After the failure the original's upload URL is cleared while fullscreen and
			// thumbnail keep theirs, so the file records which sizes remain.
			Assert.Null(saved.Original.UploadURL);
			Assert.NotNull(saved.Fullscreen.UploadURL);
			Assert.NotNull(saved.Thumbnail.UploadURL);

			// The connection is back: only fullscreen and thumbnail are sent, to the same image.
			saved.Fullscreen.UploadURL = fullscreenUpload;
			File.WriteAllText(metadata, JsonConvert.SerializeObject(saved, new ISO8601JsonConverter()));
			var uploaded = _app.Await(() => service.UploadPhoto(photo));
			// The retry reuses the stored image rather than creating a new one, and all three
			// sizes are then served.
			Assert.Equal(image.ID, uploaded.ID);
			foreach (var size in new[] { image.Original, image.Fullscreen, image.Thumbnail })
				Assert.True(new HttpClient().GetAsync(size.URL).Result.IsSuccessStatusCode);
			// The metadata file is removed once every size is sent.
			Assert.False(File.Exists(metadata));
		}

		[Fact]
		public void PhotoWithinTheFullscreenSizeIsStillWritten()
		{
			var service = _app.Locate<CheckInPhotoService>();
			// A 1200 × 900 picture, which the test name says is within the fullscreen size, must
			// still produce a fullscreen file.
			_app.Phone.Invoke(() => MediaImplementation.DevicePicture = Picture(1200, 900));
			try
			{
				var photo = _app.Await(() => service.TakePhoto());
				Assert.True(File.Exists(service.GetPhotoPath(photo, CheckInPhotoSize.Fullscreen)));
			}
			finally
			{
				_app.Phone.Invoke(() => MediaImplementation.DevicePicture = null);
			}
		}

		[Fact]
		public void MapSearchSkipsCentresWithin150MetresOfTheLastSearch()
		{
			var completed = new List<bool>();
			var search = _app.Phone.Invoke(() =>
			{
				var model = new CheckInPlacesSearchViewModel();
				model.SearchCompletedEvent += completed.Add;
				return model;
			});
			// Each step is 0.001° of latitude, about 111 m, and `wait 1` lets every search finish
			// before the next move.
			foreach (var latitude in new[] { 52.3600, 52.3610, 52.3620 })
			{
				_app.Phone.Invoke(() => { search.CenterOfMapUpdated(latitude, 4.8852, false); return 0; });
				_app.Run("wait 1");
			}
			// 111 m from the first search: skipped; 222 m: searched again.
			Assert.Equal(new[] { true, false, true }, completed);

			// Moved 55 m while a search runs: that one is cancelled, so the new centre is searched.
			completed.Clear();
			_app.Phone.Invoke(() => { search.CenterOfMapUpdated(52.3700, 4.8852, false); search.CenterOfMapUpdated(52.3705, 4.8852, false); return 0; });
			_app.Run("wait 1");
			// Sorted because the cancelled search and the new one can complete in either order.
			Assert.Equal(new[] { false, true }, completed.OrderBy(c => c));
		}

		/// <summary>Back to the timeline tab of the main screen.</summary>
		void Leave()
		{
			// At most eight rounds, so a screen that never reaches MainActivity cannot loop
			// forever. An alert is dismissed, a dialog or any other activity gets a back.
			for (int i = 0; i < 8; i++)
			{
				var screen = _app.Run("screen");
				if (screen.Contains("[alert_button]"))
					_app.Run("tap alert_button");
				else if (screen.Contains("-- dialog") || !screen.Contains("== MainActivity"))
					_app.Run("back");
				else
					break;
			}
			_app.Run("tap tab_layout 1");
		}

		/// <summary>A camera picture: the header of a JPEG, 1600 x 1200 unless told.</summary>
		static string Picture(int width = 1600, int height = 1200)
		{
			// Every call overwrites the same temporary file.
			var path = Path.Combine(Path.GetTempPath(), "checkin-test-picture.jpg");
			// Height and then width are each written as two bytes, high byte first. For example,
			// 1200 becomes 4 and 176.
			File.WriteAllBytes(path, new byte[] { 0xFF, 0xD8, 0xFF, 0xC0, 0x00, 0x11, 0x08, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 0x03, 0, 0, 0, 0, 0xFF, 0xD9 });
			return path;
		}
	}
}
