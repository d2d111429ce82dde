using System;
using System.Globalization;
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Place or event to check in at. Source "custom" marks a place made by the app's own team.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebPlace
	{
		[JsonProperty("source")]
		public string Source { get; set; }

		[JsonProperty("id")]
		public string ID { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("subtitle")]
		public string Subtitle { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("thumbnailUrl")]
		public string ThumbnailUrl { get; set; }

		[JsonProperty("coordinate")]
		public WebCoordinate Coordinate { get; set; }

		[JsonProperty("checkInMessagePlaceholder")]
		public string CheckInMessagePlaceholder { get; set; }

		/// <summary>
		/// Static map image of the place, in pixels of the given size times the density; null without
		/// a coordinate.
		/// </summary>
		public string MapUrl(int width, int height, float density)
		{
			if (Coordinate == null)
				return null;
			return string.Format(CultureInfo.InvariantCulture,
				"https://maps.googleapis.com/maps/api/staticmap?center={0},{1}&zoom=15&size={2}x{3}&markers={0},{1}",
				Coordinate.Latitude, Coordinate.Longitude, (int) (width * density), (int) (height * density));
		}

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}
	}
}
