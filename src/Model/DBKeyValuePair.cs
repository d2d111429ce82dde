/*
 * Row type for BaseDB's key-value store: an auto-increment ID, an indexed Key and a Value that may
 * be null.
 */
using System.Text;

namespace Zalvidor.Model
{
    [global::SQLite.TableAttribute("DBKeyValuePair")]
    public sealed class DBKeyValuePair : DBObject
    {

        private string _key;
        private string _value;

        /// <summary>
        /// Indexed for the lookups in PutString and GetString. The index is not unique, so those
        /// methods take the first match.
        /// </summary>
        [global::SQLite.IndexedAttribute]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        protected override void AppendToString(StringBuilder sb)
        {
            base.AppendToString(sb);
            AppendProperty(sb, "Key", _key);
            AppendProperty(sb, "Value", _value);
        }

    }
}
