/*
 * The JSON reply for the place calls: suggested places as a plain array, and search results paged
 * through WebPaginatedResults.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class PlacesResponse
	{
		[JsonProperty("suggestedPlaces")]
		public WebSuggestedPlace[] SuggestedPlaces { get; set; }

		[JsonProperty("searchResults")]
		public WebPaginatedResults<WebNormalPlace> SearchResults { get; set; }
	}
}
