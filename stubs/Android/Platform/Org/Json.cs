// Stand-in for Org.Json of Xamarin.Android (Mono.Android): JSONObject and JSONArray over System.Text.Json.
using System.Text.Json.Nodes;

namespace Org.Json
{
	public class JSONException : Java.Lang.Exception
	{
		public JSONException(string message) : base(message)
		{
		}
	}

	public class JSONObject : Java.Lang.Object
	{
		readonly JsonObject _node;

		public JSONObject(string json)
		{
			// Malformed text throws System.Text.Json's JsonException here, not the JSONException
			// Android throws.
			_node = JsonNode.Parse(json) as JsonObject ?? throw new JSONException("Value " + json + " cannot be converted to JSONObject");
		}

		internal JSONObject(JsonObject node)
		{
			_node = node;
		}

		JsonNode Get(string name)
		{
			// A JSON null throws here; Android keeps it as JSONObject.NULL, so its getString gives
			// "null".
			if (!_node.TryGetPropertyValue(name, out var value) || value == null)
				throw new JSONException("No value for " + name);
			return value;
		}

		public JSONArray GetJSONArray(string name)
		{
			return Get(name) is JsonArray array ? new JSONArray(array) : throw new JSONException("Value at " + name + " is not a JSONArray");
		}

		public JSONArray OptJSONArray(string name)
		{
			return _node.TryGetPropertyValue(name, out var value) && value is JsonArray array ? new JSONArray(array) : null;
		}

		public JSONObject OptJSONObject(string name)
		{
			return _node.TryGetPropertyValue(name, out var value) && value is JsonObject obj ? new JSONObject(obj) : null;
		}

		public string GetString(string name)
		{
			var value = Get(name);
			return value is JsonValue v && v.TryGetValue(out string text) ? text : value.ToJsonString();
		}

		public string OptString(string name)
		{
			return OptString(name, "");
		}

		public string OptString(string name, string fallback)
		{
			if (!_node.TryGetPropertyValue(name, out var value) || value == null)
				return fallback;
			return value is JsonValue v && v.TryGetValue(out string text) ? text : value.ToJsonString();
		}

		public override string ToString()
		{
			return _node.ToJsonString();
		}
	}

	public class JSONArray : Java.Lang.Object
	{
		readonly JsonArray _node;

		public JSONArray(string json)
		{
			_node = JsonNode.Parse(json) as JsonArray ?? throw new JSONException("Value " + json + " cannot be converted to JSONArray");
		}

		internal JSONArray(JsonArray node)
		{
			_node = node;
		}

		public int Length()
		{
			return _node.Count;
		}

		public JSONObject GetJSONObject(int index)
		{
			return _node[index] is JsonObject obj ? new JSONObject(obj) : throw new JSONException("Value at " + index + " is not a JSONObject");
		}

		public override string ToString()
		{
			return _node.ToJsonString();
		}
	}
}
