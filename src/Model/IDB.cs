using System;
using global::SQLite;

namespace Zalvidor.Model
{
    /// <summary>
    /// The app's local database: tables for the DBObject rows and a key-value store.
    /// </summary>
    public interface IDB
    {
        SQLiteConnection Open();

        /// <summary>
        /// Runs the action in a transaction on the main connection.
        /// </summary>
        void Execute(Action<SQLiteConnection> action);

        void PutString(String key, String value);

        void PutString(SQLiteConnection connection, String key, String value);

        void PutBool(String key, bool value);

        void PutLong(String key, long value);

        void PutDouble(String key, double value);

        void PutDateTime(String key, DateTime value);

        String GetString(String key, String defaultValue = null);

        bool GetBool(String key, bool defaultValue = false);

        long GetLong(String key, long defaultValue = 0);

        double GetDouble(String key, double defaultValue = 0);

        DateTime GetDateTime(String key);

        DateTime GetDateTime(String key, DateTime defaultValue);
    }
}
