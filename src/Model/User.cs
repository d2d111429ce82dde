/*
 * User table row that stores profile, settings and progress values as plain columns. It also
 * exposes a FreeItemsProgress map, which has no column of its own and is kept as JSON text in
 * FreeItemsProgressJSON. Newtonsoft.Json rebuilds the map on every read and rewrites the text on
 * every assignment.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Zalvidor.Model
{
    [global::SQLite.TableAttribute("User")]
    public class User : RemoteDBObject
    {

        private string _facebookUserID;               // the facebook user id
        private bool _facebookUpdateRequired;         // is a request for facebook info update pending
        private string _settingCheckIndelay;          // wait time for next checkin
        private string _settingGenderPreference;      // the user preferred gender to see in app
        private int _settingMinAge;                   // the user preferred minimum age to see in app
        private int _settingMaxAge;                   // the user preferred maximum age to see in app
        private int _profileProgressCheckInsLastMonth;// the user number of check in on the last month
        private int _profileProgressScore;            // the user profile progresion score        
        private string _freeItemsProgressJSON;        // the serialized form of the progress for free items...
        public string FacebookUserID
        {
            get { return _facebookUserID; }
            set { _facebookUserID = value; }
        }
        /// <summary>
        /// A bool column, which sqlite-net stores as an integer.
        /// </summary>
        public bool FacebookUpdateRequired
        {
            get { return _facebookUpdateRequired; }
            set { _facebookUpdateRequired = value; }
        }
        /// <summary>
        /// Stored as a string column; nothing in this class parses or checks its content.
        /// </summary>
        public string SettingCheckInDelay
        {
            get { return _settingCheckIndelay; }
            set { _settingCheckIndelay = value; }
        }
        public string SettingGenderPreference
        {
            get { return _settingGenderPreference; }
            set { _settingGenderPreference = value; }
        }
        /// <summary>
        /// SettingMinAge and SettingMaxAge are stored as given, with no range or ordering check in
        /// this class.
        /// </summary>
        public int SettingMinAge
        {
            get { return _settingMinAge; }
            set { _settingMinAge = value; }
        }
        public int SettingMaxAge
        {
            get { return _settingMaxAge; }
            set { _settingMaxAge = value; }
        }
        public int ProfileProgressCheckInsLastMonth
        {
            get { return _profileProgressCheckInsLastMonth; }
            set { _profileProgressCheckInsLastMonth = value; }
        }
        public int ProfileProgressScore
        {
            get { return _profileProgressScore; }
            set { _profileProgressScore = value; }
        }

        /// <summary>
        /// Backing column for FreeItemsProgress. Setting it directly skips serialization, so the
        /// text must be a JSON object of string keys to int values; text that fails to parse makes
        /// reads fall back to an empty map.
        /// </summary>
        public string FreeItemsProgressJSON
        {
            get { return _freeItemsProgressJSON; }
            set { _freeItemsProgressJSON = value; }
        }
        /// <summary>
        /// Ignored by sqlite-net, so it adds no column. Each get deserializes a new dictionary, so
        /// a change to the returned map is lost until it is assigned back, e.g. read the map, set
        /// map["x"] = 2, then set FreeItemsProgress = map.
        /// </summary>
        [global::SQLite.Ignore]
        public Dictionary<string, int> FreeItemsProgress
        {
            get
            {
                // A null column yields an empty dictionary rather than null.
                if (FreeItemsProgressJSON != null)
                {
                    try
                    {
                        using (StringReader sr = new StringReader(FreeItemsProgressJSON))
                        {
                            using (Newtonsoft.Json.JsonReader r = new Newtonsoft.Json.JsonTextReader(sr))
                            {
                                Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();

                                return serializer.Deserialize<Dictionary<string, int>>(r);
                            }
                        }
                    }
                    catch (Newtonsoft.Json.JsonException)
                    {
                        // This means the serialized data is corrupted: We return a new empty Dictionary
                    }
                }

                return new Dictionary<string, int>();
            }
            set
            {
                // Serializes a map of "x" to 2 as {"x":2}. Assigning null stores null, which later
                // reads back as an empty dictionary.
                if (value != null)
                {
                    using (StringWriter sw = new StringWriter())
                    {
                        using (Newtonsoft.Json.JsonWriter w = new Newtonsoft.Json.JsonTextWriter(sw))
                        {
                            Newtonsoft.Json.JsonSerializer serializer = new Newtonsoft.Json.JsonSerializer();

                            serializer.Serialize(w, value);
                            FreeItemsProgressJSON = sw.ToString();
                        }
                    }
                }
                else
                    FreeItemsProgressJSON = null;
            }
        }
        /// <summary>
        /// Writes the stored fields, including the raw JSON text rather than the decoded map.
        /// </summary>
        protected override void AppendToString(StringBuilder sb)
        {
            base.AppendToString(sb);
            AppendProperty(sb, "FacebookUserID", _facebookUserID);
            AppendProperty(sb, "FacebookUpdateRequired", _facebookUpdateRequired);
            AppendProperty(sb, "SettingCheckInDelay", _settingCheckIndelay);
            AppendProperty(sb, "SettingGenderPreference", _settingGenderPreference);
            AppendProperty(sb, "SettingMinAge", _settingMinAge);
            AppendProperty(sb, "SettingMaxAge", _settingMaxAge);
            AppendProperty(sb, "ProfileProgressCheckInsLastMonth", _profileProgressCheckInsLastMonth);
            AppendProperty(sb, "ProfileProgressScore", _profileProgressScore);
            AppendProperty(sb, "FreeItemsProgressJSON", _freeItemsProgressJSON);
        }

    }
}
