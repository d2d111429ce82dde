/*
 * The reply to GetSubscriptionProducts: the user's item limits and a paged list of products.
 */
using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	[JsonObject(MemberSerialization.OptIn)]
	public class WebSubscriptionProducts
	{
		[JsonProperty("limitsInfo")]
		public WebItemLimitsInfo LimitsInfo { get; set; }

		[JsonProperty("products")]
		public WebPaginatedResults<WebSubscriptionProduct> Products { get; set; }
	}
}
