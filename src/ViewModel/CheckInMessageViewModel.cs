/*
 * Holds the draft of a check-in (place, mood, message and optional photo) in members marked for
 * JSON, and submits it. DoCheckInAsync uploads the photo first, requests a position and sends the
 * check-in. It then records that the user has checked in before, which IsFirstCheckIn reads back.
 * The photo methods go through CheckInPhotoService and keep CheckInPhoto in step with it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalviLor.ServiceLocator;
using Newtonsoft.Json;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.WebApi;
using Console = System.Console;

namespace Zalvidor.ViewModel
{
	public class CheckInMessageViewModel:BaseViewModel
	{
		public const int MAX_MESSAGE_CHARS = 1000;

		[JsonProperty]
		string _moodId;
		[JsonProperty]
		public WebPlace SelectedPlace{ get; set; }
		[JsonProperty]
		public bool IsCustomPlace{ get; set; }
		[JsonProperty]
		public bool IsSearchedPlace{ get; set; }

		public List<Mood> MoodList
		{
			get
			{
				return Mood.AllMoods;
			}
		}

		/// <summary>
		/// Only the mood id is stored and serialized; the getter rebuilds the Mood from that id on
		/// each read.
		/// </summary>
		public Mood SelectedMood
		{
			get
			{
				return (_moodId == null) ? null : Mood.FromId(_moodId);
			}
			set
			{
				_moodId = (value == null) ? null : value.Id;
			}
		}

		[JsonProperty]
		public string CheckInMessage{ get; set; }

		[JsonProperty]
		public CheckInPhoto CheckInPhoto { get; set; }

		const string HasCheckedInBeforeKey = "HasCheckedInBefore";
		public bool IsFirstCheckIn
		{
			get
			{
				return !ServiceLocator.Locate<IDB>().GetBool (HasCheckedInBeforeKey, false);
			}
		}

		public CheckInMessageViewModel ()
		{
		}

		public async Task<WebCheckIn> DoCheckInAsync()
		{
			WebImage webImage = null;

			if (CheckInPhoto != null) {
				webImage = await ServiceLocator.Locate<CheckInPhotoService> ().UploadPhoto (CheckInPhoto);
			}

			var position = await ServiceLocator.Locate<LocationService> ().RequestPositionImmediate ();

			WebResult<WebCheckIn> response;
			// The overload is chosen by runtime type: any other place goes through the
			// WebNormalPlace overload, where `as` yields null if the place is not a
			// WebNormalPlace.
			if (SelectedPlace is WebEventPlace) {
				response = await ServiceLocator.Locate<IWebApi> ().CheckIn (
					SelectedPlace as WebEventPlace,
					_moodId,
					CheckInMessage,
					webImage,
					position);
			} else {
				response = await ServiceLocator.Locate<IWebApi> ().CheckIn (
					SelectedPlace as WebNormalPlace,
					_moodId,
					CheckInMessage,
					webImage,
					position);
			}

			if (response.Result.ProfileProgress != null) {
				ServiceLocator.Locate<UserController> ().UpdateProfileProgress (response.Result.ProfileProgress);
			}

			// Reached only after the check-in call has returned, so a failed check-in leaves
			// IsFirstCheckIn true.
			ServiceLocator.Locate<IDB> ().PutBool (HasCheckedInBeforeKey, true);

			// The content id joins source and id; for example, source "custom" and ID "42" give
			// "custom:42".
			AppsFlyerUtil.LogEvent ("zalvidor_check_in", "af_content_id", SelectedPlace.Source + ":" + SelectedPlace.ID);

			return response.Result;
		}

		public async Task<CheckInPhoto> TakePhotoAsync ()
		{
			CheckInPhoto = await ServiceLocator.Locate<CheckInPhotoService> ().TakePhoto ();
			return CheckInPhoto;
		}

		/// <summary>
		/// Awaits a photo capture already running in the service, if there is one; otherwise
		/// returns the current photo unchanged.
		/// </summary>
		public async Task<CheckInPhoto> GetTakenCheckInPhotoAsync ()
		{
			var photoService = ServiceLocator.Locate<CheckInPhotoService> ();
			if (photoService.TakePhotoTask != null) {
				CheckInPhoto = await photoService.TakePhotoTask;
			}
			return CheckInPhoto;
		}

		/// <summary>
		/// Clearing the property means a later DoCheckInAsync uploads no image.
		/// </summary>
		public void DeletePhoto ()
		{
			if (CheckInPhoto != null) {
				ServiceLocator.Locate<CheckInPhotoService> ().DeletePhoto (CheckInPhoto);
				CheckInPhoto = null;
			}
		}
	}
}
