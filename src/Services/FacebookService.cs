/*
 * Models a Facebook login session: an immutable access token identified by its secret, a
 * permission name paired with a required flag, and an abstract service that holds the current
 * token and a fixed list of read permissions. Platform subclasses implement Login, Logout and
 * HasPhotoAccessPermission, and store tokens through the protected AccessToken setter. That setter
 * raises AccessTokenChangedEvent only when the new token's secret differs from the stored one.
 * CheckRequiredPermissions compares a token's granted names with the required entries of that
 * list, and GetReadPermissionNames turns the list into a string array for subclasses.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Zalvidor.Services
{
    public class FacebookAccessToken
    {
        private string _secret;
        private string _appID;
        private string _userID;
        private IList<string> _permissions;
        private IList<string> _declinedPermissions;
        private DateTime _expirationDate;
        private DateTime _refreshDate;

        public FacebookAccessToken(string secret, string appID, string userID,
            IEnumerable<string> permissions, IEnumerable<string> declinedPermissions,
            DateTime expirationDate, DateTime refreshDate)
        {
            _secret = secret;
            _appID = appID;
            _userID = userID;
            // Both sequences are copied into read-only lists, so later changes to the caller's
            // collections don't show through and callers can't edit Permissions. A null sequence
            // makes the List constructor throw here.
            _permissions = new List<string>(permissions).AsReadOnly();
            _declinedPermissions = new List<string>(declinedPermissions).AsReadOnly();
            _expirationDate = expirationDate;
            _refreshDate = refreshDate;
        }

        public string Secret
        {
            get { return _secret; }
        }

        public string AppID
        {
            get { return _appID; }
        }

        public string UserID
        {
            get { return _userID; }
        }

        public IList<string> Permissions
        {
            get { return _permissions; }
        }

        public IList<string> DeclinedPermissions
        {
            get { return _declinedPermissions; }
        }

        public DateTime ExpirationDate
        {
            get { return _expirationDate; }
        }

        public DateTime RefreshDate
        {
            get { return _refreshDate; }
        }

        /// <summary>
        /// Only the secret is hashed, matching Equals, so tokens that differ only in user,
        /// permissions or dates share a hash. A null secret gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (_secret == null)
            {
                return 0;
            }
            return _secret.GetHashCode() ^ "FacebookAccessToken".GetHashCode();
        }

        /// <summary>
        /// Tokens are equal when their secrets are equal, whatever their other fields hold. Two
        /// tokens with null secrets are also equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return
                obj != null &&
                obj is FacebookAccessToken &&
                Object.Equals(_secret, ((FacebookAccessToken)obj)._secret);
        }

        public override string ToString()
        {
            // Returns the secret itself, or the fixed text "<empty>" when there is none.
            if (_secret == null)
            {
                return "<empty>";
            }
            return _secret;
        }
    }

    public class FacebookPermission
    {
        private readonly string _name;
        private readonly bool _required;

        public FacebookPermission(string name, bool required)
        {
            _name = name;
            _required = required;
        }

        public string Name
        {
            get { return _name; }
        }

        public bool IsRequired
        {
            get { return _required; }
        }

        public override int GetHashCode()
        {
            // Both the name and the flag take part, agreeing with Equals.
            return _name.GetHashCode() ^ _required.GetHashCode() ^ "FacebookPermission".GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The same name with different IsRequired values counts as a different permission.
            return
                obj != null &&
                obj is FacebookPermission &&
                Object.Equals(_name, ((FacebookPermission)obj)._name) &&
                _required == ((FacebookPermission)obj)._required;
        }

        public override string ToString()
        {
            return String.Format("[FacebookPermission: Name={0}, IsRequired={1}]", Name, IsRequired);
        }
    }

    /// <summary>
    /// Provides an abstraction for Facebook Login related behaviours 
    /// </summary>
    public abstract class FacebookService
    {
        /// <summary>
        /// Fired when the AccessToken changes.
        /// </summary>
        public event Action AccessTokenChangedEvent;

        /// <summary>
        /// Null means no session, which is what IsLoggedIn reports.
        /// </summary>
        protected FacebookAccessToken _accessToken = null;
        protected IList<FacebookPermission> _readPermissions;

        protected FacebookService()
        {
            // Read permissions are *only* limited to what you can do by reading data
            _readPermissions = new List<FacebookPermission> {
                new FacebookPermission("public_profile", true),
                new FacebookPermission("user_birthday", true),
                new FacebookPermission("user_photos", true),
                new FacebookPermission("email", false),
                new FacebookPermission("user_likes", true),
                new FacebookPermission("user_gender", true),
            }.AsReadOnly();
        }

        public bool IsLoggedIn
        {
            get { return _accessToken != null; }
        }

        public FacebookAccessToken AccessToken
        {
            get
            {
                return _accessToken;
            }

            protected set
            {
                // The comparison uses FacebookAccessToken.Equals. A token with the same secret but
                // new permissions or dates is therefore neither stored nor announced, and setting
                // null over null does nothing.
                if (!Object.Equals(_accessToken, value))
                {
                    _accessToken = value;
                    FireAccessTokenChangedEvent();
                }
            }
        }

        public IList<FacebookPermission> ReadPermissions
        {
            get { return _readPermissions; }
        }

        /// <summary>
        /// Initializes Facebook.
        /// Must be called as early as possible, possibly in the main application method.
        /// </summary>
        public virtual void Initialize() { }


        /// <summary>
        /// Log user in.
        /// </summary>
        /// <param name="nativeViewContext">
        /// Custom view context parameter.
        /// </param>
        /// <returns></returns>
        public abstract Task Login(object nativeViewContext);

        /// <summary>
        /// Called after the session is ready, to do forward keep-alives, etc.
        /// </summary>
        public virtual void OnSessionResumed() { }

        /// <summary>
        /// Logs them user out, if logged in
        /// </summary>
        /// <returns>Async task</returns>
        public abstract Task Logout();

        /// <summary>
        /// Determines whether user gave all required permissions
        /// </summary>
        /// <returns><c>true</c>, if required permissions was give, <c>false</c> otherwise.</returns>
        /// <param name="accessToken">Access token returned by Facebook API.</param>
        public bool CheckRequiredPermissions(FacebookAccessToken accessToken)
        {
            // validamos que los permissos requeridos hayan sido consentidos, sino invalida. 
            if (accessToken == null)
            return false;

            // Returns false at the first required name the token lacks, using exact string
            // matches. For example, a token granting public_profile, user_birthday, user_photos,
            // user_likes and user_gender passes even without email. Dropping user_likes fails it.
            foreach (FacebookPermission permission in this.ReadPermissions)
            {
                if (permission.IsRequired && !accessToken.Permissions.Contains(permission.Name))
                {
                    return false;
                }
            }

            return true;
        }

        public abstract void HasPhotoAccessPermission(FacebookAccessToken accessToken, Action onNoPhotosAccess);
        protected virtual void FireAccessTokenChangedEvent()
        {
            // The event carries no arguments, so handlers read AccessToken themselves. It runs
            // only from the setter, after the new token is stored.
            if (AccessTokenChangedEvent != null)
            {
                AccessTokenChangedEvent();
            }
        }

        /// <summary>
        /// The names keep the order of _readPermissions and include optional entries such as email,
        /// so the array lists every permission the service asks for, not just the required ones.
        /// </summary>
        protected string[] GetReadPermissionNames()
        {
            var permissions = new string[_readPermissions.Count];
            for (int i = 0; i < permissions.Length; i++)
            {
                permissions[i] = _readPermissions[i].Name;
            }
            return permissions;
        }
    }
}
