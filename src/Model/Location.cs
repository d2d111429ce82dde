/*
 * A location sample stored as a row of the SQLite "Location" table through DBObject. It can also
 * be turned into JSON and back with Json.NET.
 */
using System;
using Newtonsoft.Json;

namespace Zalvidor.Model
{
    /// <summary>
    /// A position the user was at; Timestamp is UTC.
    /// </summary>
    [global::SQLite.TableAttribute("Location")]
    public class Location : DBObject
    {

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }
        public double Speed { get; set; }
        public DateTime Timestamp { get; set; }

        public string Serialize()
        {
            // Serializes the whole object, including any public properties inherited from
            // DBObject.
            return JsonConvert.SerializeObject(this);
        }

        public static Location Deserialize(string json)
        {
            // The JSON literal null gives a null Location rather than an exception.
            return JsonConvert.DeserializeObject<Location>(json);
        }

    }
}
