/*
 * Latitude and longitude pair under the API's lat and lng keys; both are required.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebCoordinate
	{
		[JsonProperty("lat"), JsonRequired]
		public double Latitude { get; set; }

		[JsonProperty("lng"), JsonRequired]
		public double Longitude { get; set; }
	}
}
