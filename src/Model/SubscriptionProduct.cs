/*
 * Pairs a server subscription plan with the store's price text and turns it to and from JSON text
 * with Json.NET, so a plan can be kept as a string and read back later.
 */
using Newtonsoft.Json;
using Zalvidor.WebApi;

namespace Zalvidor.Model
{
    /// <summary>
    /// Subscription plan as offered in the store: the server's plan with the store's price text.
    /// </summary>
    public class SubscriptionProduct
    {

        /// <summary>
        /// Json.NET builds instances through this private constructor and then fills the public
        /// setters, so the public constructor's WebSubscriptionProduct argument is not needed when
        /// reading JSON.
        /// </summary>
        [JsonConstructor]
        SubscriptionProduct()
        {
        }

        public SubscriptionProduct(WebSubscriptionProduct web, string storePrice)
        {
            ProductID = web.ProductID;
            Title = web.Title;
            Description = web.Description;
            Order = web.Order;
            Popular = web.Popular;
            // Price is taken from the store's text, not from the server's plan.
            Price = storePrice;
        }

        public string ProductID { get; set; }
        public string Price { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int Order { get; set; }
        public bool Popular { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Null for null text.
        /// </summary>
        public static SubscriptionProduct Deserialize(string json)
        {
            // Text written by Serialize reads back with every property restored.
            return json == null ? null : JsonConvert.DeserializeObject<SubscriptionProduct>(json);
        }

    }
}
