/*
 * One page of results of type T, with tokens for the next page and the page before; either token
 * may be null.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebPaginatedResults<T>
	{
		[JsonProperty("results")]
		public T[] Results { get; set; }

		[JsonProperty("nextPageToken")]
		public string NextPageToken { get; set; }

		[JsonProperty("beforePageToken")]
		public string BeforePageToken { get; set; }
	}
}
