/*
 * Base for rows that also carry a string UUID. Its static helpers fetch the first row of a given
 * type with that UUID, or build a new one.
 */
using System.Linq;
using System.Text;
using global::SQLite;
using System;

namespace Zalvidor.Model
{
    public abstract class RemoteDBObject : DBObject
    {

        protected string _uuid;

        /// <summary>
        /// Returns null when no row matches; UUID is indexed but not unique, so only the first
        /// match is returned.
        /// </summary>
        public static T GetByUUID<T>(SQLiteConnection conn, String uuid) where T : RemoteDBObject, new()
        {
            return conn.Table<T>().Where(row => row.UUID == uuid).FirstOrDefault();
        }

        /// <summary>
        /// Returns the existing row, or a new one with the UUID set. The new row is written only
        /// when insert is true; otherwise it stays unsaved, with IsInserted false, for the caller
        /// to store.
        /// </summary>
        public static T GetOrCreateByUUID<T>(SQLiteConnection conn, String uuid, bool insert = false) where T : RemoteDBObject, new()
        {
            T obj = GetByUUID<T>(conn, uuid);

            if (obj == null)
            {
                obj = new T();
                obj.UUID = uuid;

                if (insert)
                {
                    conn.Insert(obj);
                }
            }

            return obj;
        }

        [global::SQLite.IndexedAttribute]
        public string UUID
        {
            get { return _uuid; }
            set { _uuid = value; }
        }

        protected override void AppendToString(StringBuilder sb)
        {
            base.AppendToString(sb);
            AppendProperty(sb, "UUID", _uuid);
        }

    }
}
