using System;
using GalviLor;
using Newtonsoft.Json;

namespace Zalvidor.Util
{
	/// <summary>
	/// Reads and writes dates as ISO 8601 text (read as UTC) and ISO8601Duration values as ISO 8601
	/// duration text.
	/// </summary>
	public class ISO8601JsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(DateTime) || objectType == typeof(DateTime?) || objectType == typeof(ISO8601Duration);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return objectType == typeof(DateTime) ? existingValue : null;

			// The reader may already have parsed a date string.
			if (reader.Value is DateTime)
				return ((DateTime) reader.Value).ToUniversalTime();

			var text = (string) reader.Value;
			if (objectType == typeof(ISO8601Duration))
				return ISO8601DurationFormat.Parse(text);
			return ISO8601DateFormat.Parse(text);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			if (value is ISO8601Duration)
				writer.WriteValue(ISO8601DurationFormat.ToString((ISO8601Duration) value));
			else
				writer.WriteValue(ISO8601DateFormat.ToString((DateTime) value));
		}
	}
}
