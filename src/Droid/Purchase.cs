using Newtonsoft.Json;

namespace Zalvidor.Droid
{
	/// <summary>
	/// A store purchase as the app keeps it until the server has verified it: only the purchase
	/// token and the product id.
	/// </summary>
	public class Purchase
	{
		[JsonConstructor]
		public Purchase(string token, string productID)
		{
			Token = token;
			ProductID = productID;
		}

		[JsonProperty("token")]
		public string Token { get; private set; }

		[JsonProperty("productID")]
		public string ProductID { get; private set; }

		public string Serialize()
		{
			return JsonConvert.SerializeObject(this);
		}

		/// <summary>
		/// Null gives null, so a purchase that was never stored reads as none.
		/// </summary>
		public static Purchase Deserialize(string json)
		{
			return json == null ? null : JsonConvert.DeserializeObject<Purchase>(json);
		}
	}
}
