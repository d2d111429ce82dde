/*
 * Session table row holding UserUUID and PushToken strings, on top of the ID and UUID inherited
 * from RemoteDBObject.
 */
using System.Text;

namespace Zalvidor.Model
{
    [global::SQLite.TableAttribute("Session")]
    public sealed class Session : RemoteDBObject
    {

        private string _userUUID;
        private string _pushToken;

        /// <summary>
        /// Indexed so that queries filtering on UserUUID avoid a full table scan.
        /// </summary>
        [global::SQLite.IndexedAttribute]
        public string UserUUID
        {
            get { return _userUUID; }
            set { _userUUID = value; }
        }
        public string PushToken
        {
            get { return _pushToken; }
            set { _pushToken = value; }
        }

        protected override void AppendToString(StringBuilder sb)
        {
            base.AppendToString(sb);
            AppendProperty(sb, "UserUUID", _userUUID);
            AppendProperty(sb, "PushToken", _pushToken);
        }

    }
}
