/*
 * Adds UpdateOrInsert, which saves a model row according to its state: Update when it already has
 * an ID, Insert otherwise.
 */
using global::SQLite;

namespace Zalvidor.Model
{
    public static class DBObjectSQLiteConnectionExtensions
    {

        public static void UpdateOrInsert(this SQLiteConnection conn, DBObject obj)
        {
            if (obj.IsInserted)
            {
                conn.Update(obj);
            }
            else
            {
                conn.Insert(obj);
            }
        }

    }
}
