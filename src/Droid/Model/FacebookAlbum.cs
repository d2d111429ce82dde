using Newtonsoft.Json;

namespace Zalvidor.Droid.Model
{
	/// <summary>
	/// A photo album as the Facebook Graph API gives it.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class FacebookAlbum
	{
		/// <summary>
		/// The Graph fields read here, for requests that list albums.
		/// </summary>
		public const string GraphFields = "id,name,count,cover_photo{id,images}";

		[JsonProperty("id")]
		public string ID { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("count")]
		public int PhotoCount { get; set; }

		/// <summary>
		/// Null for an album without a cover.
		/// </summary>
		[JsonProperty("cover_photo")]
		public FacebookPhoto CoverPhoto { get; set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static FacebookAlbum Deserialize(string json)
		{
			return JsonConvert.DeserializeObject<FacebookAlbum>(json);
		}
	}
}
