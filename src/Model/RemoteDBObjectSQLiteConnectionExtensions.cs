/*
 * Extension methods that let the RemoteDBObject lookups be called as conn.GetByUUID<T>(uuid). Both
 * only forward to the static methods with the same arguments, and insert defaults to false.
 */
using global::SQLite;

namespace Zalvidor.Model
{
    /// <summary>
    /// Lets the RemoteDBObject lookups be called on the connection.
    /// </summary>
    public static class RemoteDBObjectSQLiteConnectionExtensions
    {

        public static T GetByUUID<T>(this SQLiteConnection conn, string uuid) where T : RemoteDBObject, new()
        {
            return RemoteDBObject.GetByUUID<T>(conn, uuid);
        }

        public static T GetOrCreateByUUID<T>(this SQLiteConnection conn, string uuid, bool insert = false) where T : RemoteDBObject, new()
        {
            return RemoteDBObject.GetOrCreateByUUID<T>(conn, uuid, insert);
        }

    }
}
