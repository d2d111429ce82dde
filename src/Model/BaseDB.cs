/*
 * Keeps the app's data in a SQLite database file. SetPath opens a long-lived main connection, and
 * Open hands out further connections; the first time a path is used, Open creates a table for
 * every marked model type in the assembly. All work on a connection goes through ExecuteInternal,
 * which locks the connection and wraps the action in a savepoint, released on success and rolled
 * back on failure. On top of this sits a string key-value store in the DBKeyValuePair table, with
 * typed Put and Get helpers that convert values through invariant-culture text. SetPath must run
 * before Execute or any Put or Get method, since those use the main connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using global::SQLite;
using System.Globalization;

namespace Zalvidor.Model
{
    public abstract class BaseDB : IDB
    {

        protected const String Filename = "zalvidor.db";

        protected String _path;
        /// <summary>
        /// Opened by SetPath and used by Execute(Action) and the key-value helpers; it is null
        /// whenever no path is set.
        /// </summary>
        protected SQLiteConnection _mainConnection;
        /// <summary>
        /// True once CreateTables has run for the current _path; SetPath clears it.
        /// </summary>
        protected bool _tablesCreated;

        public virtual String Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Disposes the main connection if the object is collected while one is still open.
        /// </summary>
        ~BaseDB()
        {
            if (_mainConnection != null)
            {
                _mainConnection.Dispose();
            }
        }

        /// <summary>
        /// Returns a new connection to _path that the caller owns and must dispose; it does not
        /// replace _mainConnection. NoMutex leaves thread safety to callers, which is why
        /// ExecuteInternal locks each connection it uses.
        /// </summary>
        public virtual SQLiteConnection Open()
        {
            lock (this)
            {
                if (_path == null)
                {
                    throw new InvalidOperationException("Can't open database because no path has been set.");
                }

                SQLiteConnection conn = new SQLiteConnection(_path,
                                                             SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create |
                                                                 SQLiteOpenFlags.NoMutex);

                // Tables are created once per path, on the first connection opened, guarded by
                // lock(this).
                if (!_tablesCreated)
                {
                    CreateTables(conn);
                    // Set only after CreateTables returns, so if table creation throws, the next
                    // Open tries again.
                    _tablesCreated = true;
                }

                return conn;
            }
        }

        /// <summary>
        /// Runs action inside a savepoint on the main connection; a null action is a no-op rather
        /// than an error.
        /// </summary>
        public virtual void Execute(Action<SQLiteConnection> action)
        {
            if (action == null)
            {
                return;
            }

            if (_mainConnection == null)
            {
                throw new InvalidOperationException("Can't execute on default connection because no path has been set.");
            }

            ExecuteInternal(_mainConnection, action);
        }

        /// <summary>
        /// For connections obtained from Open: same lock and savepoint handling, with the action
        /// ignoring the connection argument. A null connection throws, but a null action still
        /// returns quietly.
        /// </summary>
        public virtual void Execute(SQLiteConnection connection, Action action)
        {
            if (connection == null)
            {
                throw new ArgumentNullException("connection");
            }

            if (action == null)
            {
                return;
            }

            ExecuteInternal(connection, (_) => action());
        }

        public void PutString(String key, String value)
        {
            if (_mainConnection == null)
            {
                throw new InvalidOperationException("Can't execute on default connection because no path has been set.");
            }

            PutString(_mainConnection, key, value);
        }

        /// <summary>
        /// Upserts one key. It looks up the first row with that key, or builds an unsaved row if
        /// none exists, and writes only when the value changed. InsertOrReplace on a new row (null
        /// ID) inserts it; on a found row, the existing ID makes it overwrite that row. Storing
        /// null for an absent key writes nothing, because both sides are null, and GetString then
        /// returns its default.
        /// </summary>
        public void PutString(SQLiteConnection connection, String key, String value)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            ExecuteInternal(connection, conn =>
            {
                DBKeyValuePair row = conn.Table<DBKeyValuePair>().Where(r => r.Key == key).FirstOrDefault();

                if (row == null)
                {
                    row = new DBKeyValuePair();
                    row.Key = key;
                }

                if (value != row.Value)
                {
                    row.Value = value;
                    conn.InsertOrReplace(row);
                }
            });
        }

        public void PutBool(String key, bool value)
        {
            // Stored as Boolean.TrueString or Boolean.FalseString ("True" or "False"), the exact
            // strings GetBool compares against.
            PutString(key, value ? Boolean.TrueString : Boolean.FalseString);
        }

        public void PutInt(String key, int value)
        {
            PutString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutLong(String key, long value)
        {
            PutString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutDouble(String key, double value)
        {
            // Invariant culture keeps the text independent of the device locale, e.g. 1.5 is
            // stored as "1.5" and never "1,5"; the getters parse with the same culture.
            PutString(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutDateTime(String key, DateTime value)
        {
            // Stored as the text form produced by GalviLor.ISO8601DateFormat, which GetDateTime
            // parses back.
            PutString(key, GalviLor.ISO8601DateFormat.ToString(value));
        }

        /// <summary>
        /// Returns the first matching row's value, or defaultValue when no row has the key. A
        /// stored null comes back as null, not as defaultValue. Database errors surface as
        /// DBTransactionException.
        /// </summary>
        public String GetString(String key, String defaultValue = null)
        {
            String result = defaultValue;

            Execute(conn =>
            {
                DBKeyValuePair row = conn.Table<DBKeyValuePair>().Where(r => r.Key == key).FirstOrDefault();

                if (row != null)
                {
                    result = row.Value;
                }
            });

            return result;
        }

        public bool GetBool(String key, bool defaultValue = false)
        {
            // Matching is exact and case-sensitive: "True" gives true, but "true" or "1" falls
            // through to defaultValue. Unlike the numeric getters, this method does not catch a
            // database error.
            String value = GetString(key);

            if (value == null)
            {
                return defaultValue;
            }

            if (value == Boolean.TrueString)
            {
                return true;
            }

            if (value == Boolean.FalseString)
            {
                return false;
            }

            return defaultValue;
        }

        public int GetInt(String key, int defaultValue = 0)
        {
            // The catch covers both parse failures and database errors from GetString, so a stored
            // "12.5", or a number beyond the Int32 range, returns defaultValue.
            try
            {
                String value = GetString(key);

                if (value == null)
                {
                    return defaultValue;
                }

                return Int32.Parse(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public long GetLong(String key, long defaultValue = 0)
        {
            // Same pattern as GetInt but with Int64, so e.g. "3000000000" parses here where GetInt
            // would return its default.
            try
            {
                String value = GetString(key);

                if (value == null)
                {
                    return defaultValue;
                }

                return Int64.Parse(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public double GetDouble(String key, double defaultValue = 0)
        {
            try
            {
                // Parsed with the invariant culture to match the text PutDouble writes; any
                // failure returns defaultValue.
                String value = GetString(key);

                if (value == null)
                {
                    return defaultValue;
                }

                return Double.Parse(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public DateTime GetDateTime(String key)
        {
            // DateTime.MinValue is the result when the key is absent or unreadable and no default
            // is given.
            return GetDateTime(key, DateTime.MinValue);
        }

        public DateTime GetDateTime(String key, DateTime defaultValue)
        {
            try
            {
                String value = GetString(key);

                if (value == null)
                {
                    return defaultValue;
                }

                return GalviLor.ISO8601DateFormat.Parse(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Closes any current main connection, then opens one on the new path, which runs
        /// CreateTables through Open. Passing null leaves no main connection, so Execute and the
        /// key-value methods throw until a path is set again.
        /// </summary>
        protected void SetPath(String path)
        {
            if (_mainConnection != null)
            {
                _mainConnection.Dispose();
                _mainConnection = null;
            }

            _path = path;
            // A new file needs its own tables.
            _tablesCreated = false;

            if (_path != null)
            {
                _mainConnection = Open();
            }
        }

        /// <summary>
        /// Finds every type in this assembly marked with SQLite's TableAttribute and calls
        /// CreateTable for each; among the model classes that means DBKeyValuePair, Session and
        /// User. Abstract bases such as DBObject carry no attribute, so they get no table.
        /// </summary>
        protected virtual void CreateTables(SQLiteConnection connection)
        {
            List<Type> tableTypes = new List<Type>();

            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (type.IsDefined(typeof(TableAttribute)))
                {
                    tableTypes.Add(type);
                }
            }

            foreach (var type in tableTypes)
            {
                connection.CreateTable(type);
            }
        }

        /// <summary>
        /// Locks the connection to serialize its use across threads, then opens a savepoint so that
        /// all of the action's writes commit or roll back together. The lock is reentrant and
        /// savepoints nest, so a call made inside another ExecuteInternal on the same connection
        /// becomes an inner savepoint. Any exception rolls back to the savepoint and is rethrown as
        /// DBTransactionException, with the original as the inner exception.
        /// </summary>
        protected virtual void ExecuteInternal(SQLiteConnection connection, Action<SQLiteConnection> action)
        {
            lock (connection)
            {
                String savePoint = connection.SaveTransactionPoint();

                try
                {
                    action(connection);
                    connection.Release(savePoint);
                }
                catch (Exception e)
                {
                    connection.RollbackTo(savePoint);

                    throw new DBTransactionException("An exception occurred during a database transaction. " +
                        "The transaction has been rolled back.", e);
                }
            }
        }

    }
}
