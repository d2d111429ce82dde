/*
 * Keeps the app's login state (session, user and profile) in memory and in the local database, and
 * keeps it in step with the backend web API and the Facebook login. Init restores the session from
 * a UUID saved under a key-value entry, Login fills the state from the server's reply, and Logout
 * and DeleteAccount clear it, raising change events. The refresh methods re-fetch settings, user
 * data or the profile and write them back inside IDB.Execute callbacks. Overlapping calls are held
 * off by a flag or a stored task, and after each await the code compares the user or session it
 * started with to the current one, dropping replies that arrive after a logout or a new login.
 * Push-token and Facebook-profile uploads retry themselves after five minutes when they fail.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Util;
using Zalvidor.WebApi;
using Plugin.Geolocator.Abstractions;
using SQLite;
using GalviLor.ServiceLocator;

namespace Zalvidor.Services
{
    /// <summary>
    /// Construction calls Init, so the stored session is restored, and a push-token upload may
    /// start as soon as an instance exists. Its members locate IDB, IWebApi, FacebookService and
    /// LocationService through ServiceLocator when they run.
    /// </summary>
    public class UserController
    {
        /// <summary>
        /// Holds the UUID of the logged-in session. Logout and DeleteAccount write null here, and
        /// Init treats null as logged out.
        /// </summary>
        private const string SessionUUIDDBKey = "UserController.SessionUUID";
        /// <summary>
        /// Nothing in this class clears the stored token, so it outlives a logout and is sent with
        /// the next Login.
        /// </summary>
        private const string PushTokenDBKey = "UserController.PushToken";

        private string _currentPushToken;
        /// <summary>
        /// Set while an UpdatePushToken request is in flight, so a second call returns at once. The
        /// running call calls itself again after it succeeds, which picks up any change made
        /// meanwhile.
        /// </summary>
        private bool _updatingPushToken;

        private Session _currentSession;
        private User _currentUser;
        private Profile _currentProfile;
        /// <summary>
        /// UTC time of the last settings fetch. Null means none yet, so the next RefreshSettings
        /// call runs whatever the interval.
        /// </summary>
        private DateTime? _lastSettingsRefresh;
        /// <summary>
        /// The pending DoRefreshSettings task, shared so that callers arriving during a request
        /// await the same result.
        /// </summary>
        private Task<bool> _settingsRefreshTask;
        /// <summary>
        /// Local time (DateTime.Now) of the last current-user fetch, unlike the UTC settings time.
        /// Null or MinValue makes the next UpdateCurrentUserIfNecessary fetch.
        /// </summary>
        private DateTime? _lastCurrentUserUpdate;
        /// <summary>
        /// Non-null only while GetCurrentUser is pending, and used as the busy marker.
        /// </summary>
        private Task<WebUser> _updateCurrentUserTask;

        public event Action<bool> IsLoggedInChangedEvent;
        public event Action<int> ProfileProgressChangedEvent;
        public event Action FacebookProfileChangedEvent;
        
        /// <summary>
        /// Example: after a refresh at minute 0, an unforced call at minute 3 returns false, and a
        /// call at minute 5 or later sends a request.
        /// </summary>
        private static readonly TimeSpan SettingsRefreshInterval = TimeSpan.FromMinutes(5.0);

        public UserController()
        {
            Init();
        }

        /// <summary>
        /// Only the session decides this. Init sets it only when the user and profile rows were
        /// found as well.
        /// </summary>
        public bool IsLoggedIn
        {
            get

            {
                return _currentSession != null;
            }
        }

        public Session CurrentSession
        {
            get
            {
                return _currentSession;        
            }
        }

        public User CurrentUser
        {
            get
            {
                return _currentUser;
            }
        }

        public Profile CurrentProfile
        {
            get
            {
                return _currentProfile;
            }
        }

        public string PushToken
        {
            get
            {
                return _currentPushToken;
            }
            set
            {
                // Setting the same token again neither rewrites the database nor starts an upload.
                if (value != _currentPushToken)
                {
                    _currentPushToken = value;
                    // Stored before the upload so it survives a restart even if the upload fails.
                    // Init reads it back.
                    ServiceLocator.Locate<IDB>().PutString(PushTokenDBKey, _currentPushToken);
                    
                    // Send push token to server (if we can)
                    UpdatePushToken();
                }
            }
        }

        /// <summary>
        /// Wipes all in-memory state and reloads it from the database without raising any events.
        /// Calling it again drops whatever state is held now.
        /// </summary>
        public void Init()
        {
            var db = ServiceLocator.Locate<IDB>();

            _currentPushToken = db.GetString(PushTokenDBKey, null);
            _updatingPushToken = false;

            _currentSession = null;
            _currentUser = null;
            _currentProfile = null;
            _lastSettingsRefresh = null;
            _settingsRefreshTask = null;
            // MinValue is always more than six hours ago, so the first
            // UpdateCurrentUserIfNecessary fetches.
            _lastCurrentUserUpdate = DateTime.MinValue;
            _updateCurrentUserTask = null;

            var sessionUUID = db.GetString(SessionUUIDDBKey, null);

            Session session = null;
            User user = null;
            Profile profile = null;

            if (sessionUUID != null)
            {
                // All three reads run in one Execute callback, and the lambda assigns the captured
                // locals.
                db.Execute(conn =>
                {
                    session = conn.GetByUUID<Session>(sessionUUID);
                    if (session != null && session.UserUUID != null)
                    {
                        user = conn.GetByUUID<User>(session.UserUUID);
                        // The profile is found through its UserUUID column, not through a UUID of
                        // its own.
                        profile = conn.Table<Profile>().Where(row => row.UserUUID == session.UserUUID).FirstOrDefault();
                    }
                });
            }

            // A partial record, such as a session row whose profile row is missing, leaves the
            // controller logged out, although the stored session UUID remains.
            if (session != null && user != null && profile != null)
            {
                _currentSession = session;
                _currentUser = user;
                _currentProfile = profile;

                AppsFlyerUtil.SetCustomerUserId(_currentUser.UUID);
            }

            // Check if we need to update backend with current push token
            UpdatePushToken();
        }

        /// <summary>
        /// Logs in to Facebook, checks the granted permissions, exchanges the Facebook token for a
        /// backend session, then saves and publishes it. Exceptions from any step reach the caller.
        /// </summary>
        public async Task Login(object nativeViewContext, Position position)
        {
            var facebookService = ServiceLocator.Locate<FacebookService>();
            var webApi = ServiceLocator.Locate<IWebApi>();

            try
            {
                // Kick off facebook login
                await facebookService.Login(nativeViewContext);

                // Make sure we have all the needed permissions
                if (!facebookService.CheckRequiredPermissions(facebookService.AccessToken))
                {
                    // Thrown inside the try, so the finally block below undoes the Facebook login.
                    throw new RequiredFacebookPermissionException();
                }

                // Login to the backend
                var pushToken = _currentPushToken;
                var webSession = await webApi.Login(facebookService.AccessToken.Secret, position, pushToken);

                // Validate session and profiles by writing to DB
                Session session = null;
                User user = null;
                Profile profile = null;

                var db = ServiceLocator.Locate<IDB>();
                // The locals start null, so ApplyWebSession looks up the rows by UUID or creates
                // them.
                db.Execute(conn =>
                {
                    ApplyWebSession(conn, webSession, pushToken, ref session, ref user, ref profile);
                    // The login reply carries the user's settings (ApplyWebUser applies them), so
                    // unforced RefreshSettings calls within the next five minutes are skipped.
                    _lastSettingsRefresh = DateTime.UtcNow;
                });

                _currentSession = session;
                _currentUser = user;
                _currentProfile = profile;

                // Written only after the fields are set. Init restores the session from this
                // value.
                db.PutString(SessionUUIDDBKey, session.UUID);

                FireIsLoggedInChangedEvent(true);
                FireProfileProgressChangedEvent(_currentUser.ProfileProgressScore);

                // Check if we need to update backend with current push token
                UpdatePushToken();

                AppsFlyerUtil.SetCustomerUserId(_currentUser.UUID);
            }
            finally
            {
                // If a step failed while no session is held, the Facebook login is logged out
                // again.
                if (!IsLoggedIn && facebookService.IsLoggedIn)
                {
                    await facebookService.Logout();
                }
            }
        }

        /// <summary>
        /// A notifyBackend of false skips the server call; OnFacebookSessionResumed uses it.
        /// </summary>
        public async Task Logout(bool notifyBackend = true)
        {
            var facebookService = ServiceLocator.Locate<FacebookService>();
            var webApi = ServiceLocator.Locate<IWebApi>();

            // Log out from Facebook
            if (facebookService.IsLoggedIn)
            {
                await facebookService.Logout();
            }

            // Log out from the backend
            if (notifyBackend)
            {
                try
                {
                    // Only WebApiServerException is swallowed. Any other exception leaves this
                    // method before the local state below is cleared.
                    await webApi.Logout();
                }
                catch (WebApiServerException)
                {
                    // Request failed but it's what we wanted anyway
                }
            }

            _currentSession = null;
            _currentUser = null;
            _currentProfile = null;
            _lastSettingsRefresh = null;
            _settingsRefreshTask = null;
            _lastCurrentUserUpdate = null;
            _updateCurrentUserTask = null;

            // Writing null makes the next Init start logged out.
            ServiceLocator.Locate<IDB>().PutString(SessionUUIDDBKey, null);

            FireIsLoggedInChangedEvent(false);
            // Listeners get a score of 0 for the logged-out state.
            FireProfileProgressChangedEvent(0);

            AppsFlyerUtil.SetCustomerUserId("");
        }

        /// <summary>
        /// The server delete runs first, so if it throws, the local state and the Facebook login
        /// stay as they were. After that, the state is cleared as in Logout.
        /// </summary>
        public async Task DeleteAccount()
        {
            var facebookService = ServiceLocator.Locate<FacebookService>();
            var webApi = ServiceLocator.Locate<IWebApi>();

            await webApi.DeleteAccount();

            _currentSession = null;
            _currentUser = null;
            _currentProfile = null;
            _lastSettingsRefresh = null;
            _settingsRefreshTask = null;

            ServiceLocator.Locate<IDB>().PutString(SessionUUIDDBKey, null);

            // Log out from Facebook
            if (facebookService.IsLoggedIn)
            {
                await facebookService.Logout();
            }

            FireIsLoggedInChangedEvent(false);
            FireProfileProgressChangedEvent(0);

            AppsFlyerUtil.SetCustomerUserId("");
        }

        /// <summary>
        /// Returns true only when a fetch ran and its settings were applied. It returns false when
        /// logged out, when the interval has not passed, or when the request fails.
        /// </summary>
        public async Task<bool> RefreshSettings(bool forced)
        {
            if (!IsLoggedIn)
            {
                return false;
            }

            if (!forced && _lastSettingsRefresh != null)
            {
                // Unforced calls within SettingsRefreshInterval of the last fetch return without a
                // request.
                if (DateTime.UtcNow.Subtract(_lastSettingsRefresh.Value) < SettingsRefreshInterval)
                {
                    return false;
                }
            }

            if (_settingsRefreshTask == null)
            {
                // The task is stored before the await, so a caller arriving during the request
                // takes the else branch and shares its result. Only the first caller clears the
                // field.
                _settingsRefreshTask = DoRefreshSettings();
                var result = await _settingsRefreshTask;
                _settingsRefreshTask = null;
                return result;
            }
            else
            {
                return await _settingsRefreshTask;
            }
        }

        private async Task<bool> DoRefreshSettings()
        {
            var db = ServiceLocator.Locate<IDB>();
            var webApi = ServiceLocator.Locate<IWebApi>();

            // Captured before the await so the user can be checked afterwards. RefreshSettings
            // calls this only when logged in.
            var currentUserUUID = _currentUser.UUID;

            WebSettings webSettings;
            try
            {
                webSettings = await webApi.Settings();
            }
            catch (Exception)
            {
                // Any failure becomes false. _lastSettingsRefresh is left unchanged, so the next
                // call tries again.
                return false;
            }

            // The user logged out or changed during the request, so the settings belong to no one
            // here and are dropped.
            if (_currentUser == null || _currentUser.UUID != currentUserUUID)
            {
                return false;
            }

            // The in-memory user is changed and saved in one database callback.
            db.Execute(conn =>
            {
                UserUtils.ApplyWebSettings(_currentUser, webSettings);
                conn.Update(_currentUser);
            });

            _lastSettingsRefresh = DateTime.UtcNow;
            return true;
        }

        /// <summary>
        /// Clearing the timestamp skips the six-hour check. The call still does nothing while
        /// logged out or while a fetch is pending.
        /// </summary>
        public void UpdateCurrentUserForced()
        {
            _lastCurrentUserUpdate = null;
            UpdateCurrentUserIfNecessary();
        }

        /// <summary>
        /// async void, so callers cannot await it. Fetch failures are swallowed, and work after the
        /// await runs whenever the request completes.
        /// </summary>
        public async void UpdateCurrentUserIfNecessary()
        {
            if (!IsLoggedIn || _updateCurrentUserTask != null)
            {
                return;
            }

            var now = DateTime.Now;
            if (_lastCurrentUserUpdate != null)
            {
                // Example: 5 h 59 min since the last fetch returns here, while 6 h or more goes on
                // to fetch.
                if (now.Subtract(_lastCurrentUserUpdate.Value).CompareTo(TimeSpan.FromHours(6)) < 0)
                {
                    // Update not necessary
                    return;
                }
            }

            var db = ServiceLocator.Locate<IDB>();
            var webApi = ServiceLocator.Locate<IWebApi>();
            var user = _currentUser;

            WebUser webUser;
            // Stored before the await as the busy marker. The finally clears it whether the
            // request succeeds or fails.
            _updateCurrentUserTask = webApi.GetCurrentUser();
            try
            {
                webUser = await _updateCurrentUserTask;
            }
            catch(Exception)
            {
                // A failure leaves _lastCurrentUserUpdate unchanged, so the next call tries again.
                return;
            }
            finally
            {
                _updateCurrentUserTask = null;
            }

            if (_currentUser != user)
            {
                return; // Our fetched data is not valid anymore (wrong user), abort!
            }

            var oldProfileProgressScore = _currentUser.ProfileProgressScore;
            db.Execute(conn =>
            {
                // The fields are passed by ref so ApplyWebUser can replace the profile, or set it
                // to null when the reply has none. The reply includes settings, which is why the
                // settings time is updated too.
                ApplyWebUser(conn, webUser, ref _currentUser, ref _currentProfile);
                _lastSettingsRefresh = DateTime.UtcNow;
            });
            // Uses the time captured before the request, so the six hours count from when the
            // request started.
            _lastCurrentUserUpdate = now;

            // Notify over updated profile progress (if it changed)
            if (_currentUser.ProfileProgressScore != oldProfileProgressScore)
            {
                FireProfileProgressChangedEvent(_currentUser.ProfileProgressScore);
            }
        }

        /// <summary>
        /// When Facebook resumes without a login or without the required permissions, the app logs
        /// out locally without telling the backend. If a user is still loaded after that and a
        /// Facebook profile upload is marked pending, the upload is started again.
        /// </summary>
        public async void OnFacebookSessionResumed()
        {
            FacebookService facebookService = ServiceLocator.Locate<FacebookService>();
            facebookService.OnSessionResumed();

            if (IsLoggedIn)
            {
                if (!facebookService.IsLoggedIn || !facebookService.CheckRequiredPermissions(facebookService.AccessToken))
                {
                    try
                    {
                        await Logout(false);
                    }
                    catch (Exception) // Ignore errors, UX can continue as usual
                    {
                    }
                }
            }

            if (_currentUser != null)
            {
                if (_currentUser.FacebookUpdateRequired)
                {
                    OnFacebookProfileChanged();
                }
            }
        }

        /// <summary>
        /// Marks the user as needing a Facebook profile upload, sends the Facebook token and the
        /// current position to the backend, then stores the returned profile. Nothing happens
        /// unless both the app and Facebook are logged in.
        /// </summary>
        public async void OnFacebookProfileChanged()
        {
            var facebookService = ServiceLocator.Locate<FacebookService>();
            if (IsLoggedIn && facebookService.IsLoggedIn)
            {
                var db = ServiceLocator.Locate<IDB>();
                var webApi = ServiceLocator.Locate<IWebApi>();

                // Mark as dirty until sent to backend
                if (!_currentUser.FacebookUpdateRequired)
                {
                    // The flag is saved, so a pending upload survives a restart and
                    // OnFacebookSessionResumed can start it again.
                    db.Execute(conn =>
                    {
                        _currentUser.FacebookUpdateRequired = true;
                        conn.Update(_currentUser);
                    });
                }

                // Snapshot used after the await to detect a logout or a new login.
                var user = _currentUser;

                WebProfile webProfile;
                try
                {
                    // Get current position
                    var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
                    webProfile = await webApi.UpdateProfile(facebookService.AccessToken.Secret, position);
                }
                catch (Exception)
                {
                    // Delay attempt for as to not spam the server
                    await Task.Delay(new TimeSpan(0, 5, 0));
                    // The retry runs the whole method again, including the login checks, so it
                    // stops once either login is gone. Otherwise it repeats every five minutes for
                    // as long as requests fail.
                    OnFacebookProfileChanged();
                    return;
                }

                if (user != _currentUser)
                {
                    return; // Our fetched data is not valid anymore (wrong user), abort!
                }

                // Saving the profile also clears FacebookUpdateRequired.
                UpdateDatabaseWithWebProfile(webProfile);

                FireFacebookProfileChangedEvent();
            }
        }

        /// <summary>
        /// Sends only the biography, with no picture ids. Exceptions reach the caller. If the token
        /// is cancelled by the time the reply arrives, the reply is not stored.
        /// </summary>
        public async Task UpdateProfileBiography(string biography, CancellationToken? token = null)
        {
            var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
            var facebookService = ServiceLocator.Locate<FacebookService>();
            var webProfile = await ServiceLocator.Locate<IWebApi>().UpdateProfile(facebookService.AccessToken.Secret, position, null, biography, token);
            if (token == null || !token.Value.IsCancellationRequested)
            {
                UpdateDatabaseWithWebProfile(webProfile);
            }
        }

        /// <summary>
        /// Same as UpdateProfileBiography, but it sends the picture ids and no biography.
        /// </summary>
        public async Task UpdateProfilePictures(string[] facebookImageIds, CancellationToken? token = null)
        {
            var position = await ServiceLocator.Locate<LocationService>().RequestPositionImmediate();
            Zalvidor.Services.FacebookService facebookService = ServiceLocator.Locate<FacebookService>();
			var webProfile = await ServiceLocator.Locate<IWebApi>().UpdateProfile(facebookService.AccessToken.Secret, position, facebookImageIds, null, token);
            if (token == null || !token.Value.IsCancellationRequested)
            {
				UpdateDatabaseWithWebProfile(webProfile);
            }
        }

        /// <summary>
        /// Does nothing while logged out. It writes and raises the event only when the check-in
        /// count or the score differs from the stored values.
        /// </summary>
        public void UpdateProfileProgress(WebProfileProgress profileProgress)
        {
            if (_currentUser != null)
            {
                if (profileProgress.CheckInsLastMonth != _currentUser.ProfileProgressCheckInsLastMonth || profileProgress.Score != _currentUser.ProfileProgressScore)
                {
                    ServiceLocator.Locate<IDB>().Execute(conn =>
                    {
                        _currentUser.ProfileProgressCheckInsLastMonth = profileProgress.CheckInsLastMonth;
                        _currentUser.ProfileProgressScore = profileProgress.Score;
                        conn.UpdateOrInsert(_currentUser);
                    });

                    FireProfileProgressChangedEvent(_currentUser.ProfileProgressScore);
                }
            }
        }

        /// <summary>
        /// The null check covers the case with no subscribers. Handlers run at once, on the
        /// caller's thread.
        /// </summary>
        private void FireIsLoggedInChangedEvent(bool loggedIn)
        {
            if (IsLoggedInChangedEvent != null)
            {
                IsLoggedInChangedEvent(loggedIn);
            }
        }

        private void FireProfileProgressChangedEvent(int score)
        {
            if (ProfileProgressChangedEvent != null)
            {
                ProfileProgressChangedEvent(score);
            }
        }

        private void FireFacebookProfileChangedEvent()
        {
            if (FacebookProfileChangedEvent != null)
            {
                FacebookProfileChangedEvent();
            }
        }

        /// <summary>
        /// Sends the current push token to the server for the current session and records on the
        /// session row that the server has it. Calls that find nothing to do return at once.
        /// </summary>
        private async void UpdatePushToken()
        {
            var session = _currentSession; // Local buffer to avoid escape if destination changes during flight
            var pushToken = _currentPushToken;

            // Skips when an upload is running, when there is no session, or when the session row
            // already holds this token. object.Equals counts two nulls as equal.
            if (_updatingPushToken || session == null || object.Equals(session.PushToken, pushToken))
            {
                return;
            }

            _updatingPushToken = true;

            // Offload to server
            var webApi = ServiceLocator.Locate<IWebApi>();
            try
            {
                await webApi.UpdatePushToken(pushToken);

                // The session was replaced during the request, so the token is not written onto
                // the new session.
                if (session != _currentSession)
                {
                    // Aborted, do nothing
                    _updatingPushToken = false;
                    return;
                }

                ServiceLocator.Locate<IDB>().Execute(conn =>
                {
                    // Recording the token on the session row makes the next comparison above find
                    // them equal.
                    _currentSession.PushToken = pushToken;
                    conn.Update(_currentSession);
                });

                _updatingPushToken = false;
                // Start another transfer in case the push token changed or the session changed during flight
                UpdatePushToken();
            }
            catch (Exception)
            {
                // The flag is cleared before the wait, so other calls during the five minutes may
                // start their own upload.
                _updatingPushToken = false;
                // Delay attempt for as to not spam the server
                await Task.Delay(new TimeSpan(0, 5, 0));
                UpdatePushToken();
            }
        }

        /// <summary>
        /// Looks up or creates the session row by the server's UUID when none is passed in, then
        /// sets its user and push token. When the reply has no user, the user and profile outputs
        /// become null.
        /// </summary>
        private void ApplyWebSession(SQLiteConnection conn, WebSession webSession, string pushToken, ref Session session, ref User user, ref Profile profile)
        {
            if (session == null)
            {
                session = conn.GetOrCreateByUUID<Session>(webSession.UUID);
            }
            session.UserUUID = webSession.UserUUID;
            session.PushToken = pushToken;
            conn.UpdateOrInsert(session);

            if (webSession.User != null)
            {
                ApplyWebUser(conn, webSession.User, ref user, ref profile);
            }
            else
            {
                user = null;
                profile = null;
            }
        }

        /// <summary>
        /// Copies a server user onto the local row, looking it up or creating it by UUID when none
        /// is passed in. Missing progress keeps the old values, while missing free-item progress
        /// clears them. A missing profile sets the profile output to null without deleting a row.
        /// </summary>
        private void ApplyWebUser(SQLiteConnection conn, WebUser webUser, ref User user, ref Profile profile)
        {
            if (user == null)
            {
                user = conn.GetOrCreateByUUID<User>(webUser.UUID);
            }

            user.FacebookUserID = webUser.FacebookUserID;

            if (webUser.ProfileProgress != null)
            {
                user.ProfileProgressCheckInsLastMonth = webUser.ProfileProgress.CheckInsLastMonth;
                user.ProfileProgressScore = webUser.ProfileProgress.Score;
            }

            if (webUser.FreeItemsProgress != null)
            {
                var items = new System.Collections.Generic.Dictionary<string, int>();
                foreach (var itemProgress in webUser.FreeItemsProgress)
                {
                    // When a Type repeats, the last entry wins. Example: "a" with Used 1 and then
                    // "a" with Used 3 stores a = 3.
                    items[itemProgress.Type] = itemProgress.Used;
                }
                user.FreeItemsProgress = items;
            }
            else
            {
                user.FreeItemsProgress = null;
            }

            UserUtils.ApplyWebSettings(user, webUser.Settings);

            // The user is saved before the profile.
            conn.UpdateOrInsert(user);

            if (webUser.Profile != null)
            {
                if (profile == null)
                {
                    profile = conn.Table<Profile>().Where(row => row.UserUUID == webUser.UUID).FirstOrDefault();
                }
                // ToLocalProfile gets the existing row, or null when the user has none.
                profile = ProfileUtils.ToLocalProfile(webUser.Profile, profile);
                conn.UpdateOrInsert(profile);
            }
            else
            {
                profile = null;
            }
        }

        /// <summary>
        /// Finds the user's profile row, fills it from the server profile, saves it and makes it
        /// current. It also clears FacebookUpdateRequired, so any successful profile update ends a
        /// pending Facebook upload.
        /// </summary>
        private void UpdateDatabaseWithWebProfile(WebProfile webProfile)
        {
            // A logout or another login while the request ran leaves the answer for no one here.
            if (_currentUser == null || _currentUser.UUID != webProfile.UserUUID)
            {
                return;
            }

            ServiceLocator.Locate<IDB>().Execute(conn =>
            {
                var profile = conn.Table<Profile>().Where(row => row.UserUUID == webProfile.UserUUID).FirstOrDefault();
                profile = ProfileUtils.ToLocalProfile(webProfile, profile);
                conn.UpdateOrInsert(profile);

                _currentProfile = profile;
                _currentUser.FacebookUpdateRequired = false;
                conn.Update(_currentUser);
            });
        }
    }

    /// <summary>
    /// Thrown by Login when Facebook grants fewer permissions than CheckRequiredPermissions needs.
    /// Its message and its display message both use the same localized string.
    /// </summary>
    [System.Serializable]
    public class RequiredFacebookPermissionException : LocalizedException
    {
        public RequiredFacebookPermissionException()
            : base(Strings.LoginMissingFacebookPermission)
        {
        }

        public RequiredFacebookPermissionException(System.Exception innerException)
            : base(Strings.LoginMissingFacebookPermission, innerException)
        {
        }

        protected RequiredFacebookPermissionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public override string LocalizedDisplayMessage
        {
            get { return Strings.LoginMissingFacebookPermission; }
        }
    }
}
