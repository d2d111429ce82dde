/*
 * Holds an editable copy of the current user's settings and pushes each change to the server
 * optimistically. Each setter builds a change WebSettings carrying only the edited field plus
 * UserUUID, and an undo carrying the previous value. AddUpdate applies the change locally at once
 * and queues the pair. RunNextUpdate sends queued changes one at a time, in order. After the last
 * one succeeds, the settings are written to the local SQLite user row; a failure instead rolls
 * back every queued change, saves and notifies listeners through SettingsRefreshedEvent. Logout
 * and DeleteAccount share one flag, so only one of them runs at a time.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.Content.PM;

using SQLite;
using Newtonsoft.Json;

using GalviLor;
using GalviLor.ServiceLocator;

using Zalvidor.Services;
using Zalvidor.Util;
using Zalvidor.Resources;

using Zalvidor.WebApi;
using Zalvidor.Model;


namespace Zalvidor.ViewModel
{
	public class SettingsViewModel : BaseViewModel
	{
		public static readonly ISO8601Duration DefaultCheckInDelay = ISO8601Duration.FromHours (3);
		public static readonly ISO8601Duration NoCheckInDelay = ISO8601Duration.FromSeconds (0);

		public event Action SettingsRefreshedEvent;

		/// <summary>
		/// Null when there was no current user. In that case the getters return defaults and every
		/// setter returns without queuing anything.
		/// </summary>
		private WebSettings _settings = null;

		// These are to handle asynchronous updates of the settings
		private class SettingsUpdate
		{
			private WebSettings _change;
			private WebSettings _undo;

			public SettingsUpdate (WebSettings change, WebSettings undo)
			{
				_change = change;
				_undo = undo;
			}

			public WebSettings Change {
				get {
					return _change;
				}
			}

			public WebSettings Undo {
				get {
					return _undo;
				}
			}
		}

		// Updates we still need to send to the server (in order)
		// The first one in the list is the one currently being sent (if _updating)
		private List<SettingsUpdate> _pendingUpdates = null;
		// Are we sending a change currently?
		private bool _updating = false;

		public SettingsViewModel () : base()
		{
			var user = ServiceLocator.Locate<UserController> ();
			if (user.CurrentUser != null) {
				_settings = UserUtils.ToWebSettings (user.CurrentUser);
			}
			else {
				_settings = null;
			}
			_pendingUpdates = new List<SettingsUpdate> ();
			_updating = false;

			_loggingOut = false;
		}

		public bool LookingForMen {
			get {
				return LookingFor ("male");
			}
		}

		public bool LookingForWomen {
			get {
				return LookingFor ("female");
			}
		}
			
		/// <summary>
		/// Uses exact, case-sensitive matching against the stored strings, so "male" matches
		/// neither "female" nor "Male".
		/// </summary>
		private bool LookingFor (string gender)
		{
			if (_settings == null || _settings.GenderPreference == null) {
				return false;
			}
			foreach (var pref in _settings.GenderPreference) {
				if (pref == gender) {
					return true;
				}
			}
			return false;
		}

		public int LookingForCount {
			get {
				// _settings should not be null
				if (_settings == null || _settings.GenderPreference == null) {
					return 0;
				}
				return _settings.GenderPreference.Length;
			}
		}

		public int LookingForMinAge {
			get {
				// _settings should not be null
				if (_settings == null || _settings.AgeRange == null) {
					return WebSettings.MinPossibleAge;
				}
				return _settings.AgeRange.Min;
			}
		}

		public int LookingForMaxAge {
			get {
				// _settings should not be null
				if (_settings == null || _settings.AgeRange == null) {
					return WebSettings.MaxPossibleAge;
				}
				return _settings.AgeRange.Max;
			}
		}
			
		public bool CheckInDelayed {
			get {
				if (_settings == null || _settings.CheckInDelay == null) {
					return false;
				}
				return !_settings.CheckInDelay.IsEmpty;
			}
		}

		public string CheckInDelayedText {
			get {
				ISO8601Duration time = null;
				// A missing delay is treated as NoCheckInDelay, so the off text is shown.
				if (_settings == null || _settings.CheckInDelay == null) {
					time = NoCheckInDelay;
				}
				else {
					time = _settings.CheckInDelay;
				}
				if (time.IsEmpty) {
					return Strings.SettingsCheckInDelayOffText;
				}
				return string.Format(Strings.Culture, Strings.SettingsCheckInDelayOnText, time.ToDisplayString());
			}
		}

		public string TermsConditionsUrl {
			get {
				return Strings.TermsConditionsUrl;
			}
		}

		public string PrivacyPolicyUrl {
			get {
				return Strings.PrivacyPolicyUrl;
			}
		}

		public string ContactUrl {
			get {
				string url = Strings.ContactUrl;

				var user = ServiceLocator.Locate<UserController>().CurrentUser;
				if (user != null && user.UUID != null) {
					// The UUID is escaped for use as a query value and appended as the userid
					// parameter.
					url += "?userid=" + Uri.EscapeDataString(user.UUID);
				}

				return url;
			}
		}

		public string FAQUrl {
			get {
				return Strings.FAQUrl;
			}
		}

		public string VersionText
		{
			get
			{
				// Reads the installed package's VersionName from the Android package manager on
				// every access.
				var version = Android.App.Application.Context.PackageManager.GetPackageInfo (Android.App.Application.Context.PackageName, 0).VersionName;

				return string.Format(Strings.Culture, Strings.SettingsVersionText, version);
			}
		}

		/// <summary>
		/// Rebuilds _settings from the current user only when RefreshSettings reports true, then
		/// notifies listeners. Because the method is async void, any failure goes to
		/// HandleException instead of to a caller.
		/// </summary>
		public async void RefreshIfNecessary()
		{
            try
            {
                UserController user = ServiceLocator.Locate<UserController>();
                if (await user.RefreshSettings(false))
                {
                    if (user.CurrentUser != null)
                    {
                        _settings = UserUtils.ToWebSettings(user.CurrentUser);
                    }
                    else
                    {
                        _settings = null;
                    }
                    FireSettingsRefreshedEvent();
                }

            }
            catch (Exception e)
            {
				HandleException (e);
            }
        }

		public void SetLookingForMen (bool looking) 
		{
			SetLookingFor ("male", looking);
		}

		public void SetLookingForWomen (bool looking) 
		{
			SetLookingFor ("female", looking);
		}

		/// <summary>
		/// Examples: adding "male" to ["female"] gives ["female", "male"], and removing "female"
		/// from ["male", "female"] gives ["male"]. Removal only runs after LookingFor found the
		/// gender, so the list is non-null and has at least one entry.
		/// </summary>
		private void SetLookingFor (string gender, bool looking)
		{
			if (_settings == null || LookingFor (gender) == looking) {
				return;
			}
			string[] newList;
			if (looking) {
				// Add to list; no stored preference counts as an empty one
				if (_settings.GenderPreference == null) {
					// This is set before the undo is built, so the undo for a first preference
					// restores an empty array rather than null.
					_settings.GenderPreference = new string[0];
				}
				newList = new string[_settings.GenderPreference.Length + 1];
				Array.Copy (_settings.GenderPreference, newList, _settings.GenderPreference.Length);
				newList [newList.Length - 1] = gender;
			} else {
				// Remove from list
				newList = new string[_settings.GenderPreference.Length - 1];
				int i = 0;
				foreach (var g in _settings.GenderPreference) {
					if (g != gender) {
						newList [i] = g;
						i++;
					}
				}
			}

			var change = CreateWebSettings ();
			change.GenderPreference = newList;

			var undo = CreateWebSettings ();
			// Captures the current array before AddUpdate applies the change. The change uses a
			// new array, so this one stays intact for rollback.
			undo.GenderPreference = _settings.GenderPreference;

			AddUpdate (change, undo);
		}

		public void SetLookingForAgeRange (int min, int max)
		{
			// A range equal to the stored one sends no request. A null stored range always counts
			// as a change.
			if (_settings == null || (_settings.AgeRange != null && _settings.AgeRange.Min == min && _settings.AgeRange.Max == max)) {
				return;
			}

			var change = CreateWebSettings ();
			change.AgeRange = new WebIntegerRange (min, max);

			var undo = CreateWebSettings ();
			undo.AgeRange = _settings.AgeRange;

			AddUpdate (change, undo);
		}

		public void SetCheckInDelayed (bool delayed)
		{
			if (_settings == null || delayed == CheckInDelayed) {
				return;
			}
			var change = CreateWebSettings ();
			// Toggles between three hours and a zero-length duration, which CheckInDelayed reads
			// as off.
			change.CheckInDelay = (delayed ? DefaultCheckInDelay : NoCheckInDelay);

			var undo = CreateWebSettings ();
			undo.CheckInDelay = _settings.CheckInDelay;

			AddUpdate (change, undo);
		}

		/// <summary>
		/// Checks the arguments, then applies the change locally before queuing it, so the UI sees
		/// the new value while the request is in flight.
		/// </summary>
		private void AddUpdate (WebSettings change, WebSettings undo)
		{
			if (change == null) {
				throw new ArgumentNullException ("change");
			}
			if (undo == null) {
				throw new ArgumentNullException ("undo");
			}

			ApplySettings (change);

			var update = new SettingsUpdate (change, undo);

			_pendingUpdates.Add (update);

			RunNextUpdate ();
		}

		// Copy the settings that could have been modified
		private WebSettings CreateWebSettings ()
		{
			var ws = new WebSettings ();
			ws.UserUUID = _settings.UserUUID;
			return ws;
		}

		// Apply the changes before sending
		private void ApplySettings (WebSettings webSettings)
		{
			if (_settings == null) {
				return;
			}
			// Only non-null fields are copied, which lets the partial change and undo objects
			// touch just their own field.
			if (webSettings.CheckInDelay != null) {
				_settings.CheckInDelay = webSettings.CheckInDelay;
			}
			if (webSettings.GenderPreference != null) {
				_settings.GenderPreference = webSettings.GenderPreference;
			}
			if (webSettings.AgeRange != null) {
				_settings.AgeRange = webSettings.AgeRange;
			}
		}

		// The settings (partially) changed, we have to fire this event so the UI gets updated
		private void FireSettingsRefreshedEvent ()
		{
			// fire
			if (SettingsRefreshedEvent != null) {
				SettingsRefreshedEvent ();
			}
		}

		/// <summary>
		/// The _updating flag keeps at most one request in flight. Changes added meanwhile wait in
		/// _pendingUpdates and are sent by the recursive call after the current one succeeds. A
		/// fresh position is fetched before each request and sent along with the change.
		/// </summary>
		private async void RunNextUpdate ()
		{
			if (_updating || _pendingUpdates.Count == 0) {
				return;
			}
			_updating = true;
			var position = await ServiceLocator.Locate<LocationService> ().RequestPositionImmediate ();
			try {
				await ServiceLocator.Locate<IWebApi>().Settings (_pendingUpdates [0].Change, position);
			} catch (Exception e) {
				// What went wrong? Undo the settings from most recent to the failed one
				for (var i = _pendingUpdates.Count - 1; i >= 0; i--) {
					ApplySettings (_pendingUpdates [i].Undo);
				}
				// clear the list of updates, something was wrong and we have to update the settings first
				_pendingUpdates.Clear ();

				// this updating is over (because of the error)
				_updating = false;

				// update the settings
				Save();
				FireSettingsRefreshedEvent ();

				// handle the exception
				HandleException (e);
				return;
			}
			// it worked...  remove the next change from the list...
			_pendingUpdates.RemoveAt (0);
			// and send the next update
			_updating = false;
			// Saves only once the queue drains, so intermediate states between queued changes are
			// not written to the database.
			if (_pendingUpdates.Count == 0) {
				Save ();
			}
			else {
				RunNextUpdate ();
			}
		}

		private void Save()
		{
			var user = ServiceLocator.Locate<UserController> ().CurrentUser;
			if (user != null && _settings != null) {
				// Copies _settings onto the user object inside the database callback, then updates
				// that user's row through the connection.
				ServiceLocator.Locate<IDB> ().Execute (delegate(SQLiteConnection conn) {
					UserUtils.ApplyWebSettings(user, _settings);
					conn.Update(user);
				});
			}
		}
		
		private bool _loggingOut;
		/// <summary>
		/// Returns false without doing anything while a logout or account deletion is already
		/// running. It also returns false on failure, after HandleException. The finally clears the
		/// flag on both paths.
		/// </summary>
		public async Task<bool> Logout()
		{
			if (_loggingOut)
			{
				return false;
			}
			_loggingOut = true;

			try
			{
				await ServiceLocator.Locate<UserController>().Logout(true);
			}
			catch (Exception e)
			{
				HandleException(e);
				return false;
			}
			finally
			{
				_loggingOut = false;
			}

			return true;
		}

		public async Task<bool> DeleteAccount()
		{
			if (_loggingOut)
			{
				return false;
			}
			_loggingOut = true;

			try
			{
				await ServiceLocator.Locate<UserController>().DeleteAccount();
			}
			catch (Exception e)
			{
				HandleException(e);
				return false;
			}
			finally
			{
				_loggingOut = false;
			}

			// This analytics event is logged only after deletion succeeded, since failure returns
			// earlier.
			AppsFlyerUtil.LogEvent ("zalvidor_delete_account");
			return true;
		}
	}
}
