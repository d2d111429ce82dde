/*
 * Base for every stored model row. It supplies the auto-increment _id primary key and equality by
 * runtime type plus ID. Its ToString is extended by subclasses, which override AppendToString and
 * call the base version first.
 */
using System;
using System.Collections;
using System.Text;
using global::SQLite;

namespace Zalvidor.Model
{
    public abstract class DBObject
    {

        /// <summary>
        /// Cached hash value; 0 means it has not been computed yet.
        /// </summary>
        private int _hash;
        protected int? _id;

        /// <summary>
        /// Becomes true once an ID exists, which sqlite-net's Insert assigns from the
        /// auto-increment key.
        /// </summary>
        [Ignore]
        public bool IsInserted
        {
            get { return _id.HasValue; }
        }

        [PrimaryKey, AutoIncrement, Column("_id")]
        public int? ID
        {
            get { return _id; }
            set { _id = value; }
        }

        protected virtual void AppendToString(StringBuilder sb)
        {
            AppendProperty(sb, "ID", _id);
        }

        /// <summary>
        /// Appends ", name=value"; a null name, as used for collection items, omits that prefix. A
        /// referenced DBObject prints only its ID, a string is quoted, and a collection recurses
        /// per element, e.g. a list of "a" and 2 gives ["a", 2].
        /// </summary>
        protected void AppendProperty(StringBuilder sb, String name, Object value)
        {
            if (name != null)
            {
                sb.Append(", ");
                sb.Append(name);
                sb.Append('=');
            }

            if (value == null)
            {
                sb.Append("null");
            }
            else if (value is DBObject)
            {
                sb.Append(((DBObject)value)._id);
            }
            else if (value is ICollection)
            {
                sb.Append('[');

                int i = 0;

                foreach (Object p in (ICollection)value)
                {
                    if (i > 0)
                    {
                        sb.Append(", ");
                    }

                    AppendProperty(sb, null, p);

                    ++i;
                }

                sb.Append(']');
            }
            else if (value is String)
            {
                sb.Append('"');
                sb.Append(value);
                sb.Append('"');
            }
            else
            {
                sb.Append(value);
            }
        }

        /// <summary>
        /// Once the ID is known, computes the hash of the type's full name XOR the ID and caches
        /// it; unsaved objects hash to 0.
        /// </summary>
        public sealed override int GetHashCode()
        {
            if (_hash == 0 && _id.HasValue)
            {
                _hash = this.GetType().FullName.GetHashCode() ^ _id.Value;
            }

            return _hash;
        }

        /// <summary>
        /// Objects are equal when they share the same runtime type and the same ID. Two unsaved
        /// objects of one type both have null IDs, so they compare equal.
        /// </summary>
        public sealed override bool Equals(Object obj)
        {
            return obj != null && this.GetType() == obj.GetType() && Object.Equals(_id, ((DBObject)obj)._id);
        }

        /// <summary>
        /// Produces text such as [Session:, ID=3, UUID="x", ...]; the comma after the colon comes
        /// from the first AppendProperty call.
        /// </summary>
        public sealed override String ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append('[');
            sb.Append(this.GetType().Name);
            sb.Append(':');

            AppendToString(sb);

            sb.Append(']');

            return sb.ToString();
        }

    }
}
