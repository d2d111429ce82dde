using Newtonsoft.Json;

namespace Zalvidor.WebApi
{
	/// <summary>
	/// Subscription plan for one platform ("android" or "ios"); ProductID is the store's id.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class WebSubscriptionProduct
	{
		[JsonProperty("platform")]
		public string Platform { get; set; }

		[JsonProperty("productId")]
		public string ProductID { get; set; }

		[JsonProperty("title")]
		public string Title { get; set; }

		[JsonProperty("description")]
		public string Description { get; set; }

		[JsonProperty("order")]
		public int Order { get; set; }

		[JsonProperty("popular")]
		public bool Popular { get; set; }
	}
}
