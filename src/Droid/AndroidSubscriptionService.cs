/*
 * Keeps the Android subscription state in step with the server. A purchase is stored as one
 * "productId/token" string in IDB, and only after the server has returned an expiry for it. Sync
 * reads that string back and splits it. It asks the server again through CheckToken and writes the
 * answer to SubscriptionExpirationTime. Sync runs whenever the login state turns true. Listing
 * plans, buying and restoring all go through the StoreActivity that is on screen, so they need
 * that screen to be the current activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Zalvidor.Droid.Activities;
using Zalvidor.Model;
using Zalvidor.Services;
using Zalvidor.WebApi;
using SubscriptionProduct = Zalvidor.Model.SubscriptionProduct;

namespace Zalvidor.Droid
{
	public class AndroidSubscriptionService : SubscriptionService
	{
		private const string SubscriptionsTokenKey = "SubscriptionsToken";

		public AndroidSubscriptionService()
		{
			OnInitialized();
		}

		protected override void OnIsLoggedInChanged(bool loggedIn)
		{
			base.OnIsLoggedInChanged(loggedIn);
			// Only a login triggers a check; logging out leaves the stored token and expiry
			// untouched here.
			if (loggedIn)
			{
				Sync();
			}
		}

		public async override void Sync()
		{
			string productId = null;
			var purchaseToken = (string)null;

			var accumulatedToken = global::GalviLor.ServiceLocator.ServiceLocator.Locate<IDB>().GetString(SubscriptionsTokenKey);
			if (accumulatedToken != null)
			{
				// Only the first slash splits, so "plan/abc/def" gives product "plan" and token
				// "abc/def".
				var separatorPos = accumulatedToken.IndexOf("/", StringComparison.Ordinal);
				// With no stored string or no slash, both stay null, CheckToken returns null, and
				// the expiry is set to null.
				if (separatorPos >= 0)
				{
					productId = accumulatedToken.Substring(0, separatorPos);
					purchaseToken = accumulatedToken.Substring(separatorPos + 1, accumulatedToken.Length - separatorPos - 1);
				}
			}

			DateTime? expirationDate;
			try
			{
				expirationDate = await CheckToken(productId, purchaseToken);
			}
			catch (Exception)
			{
				// Server errors are already turned into null by CheckToken, so only other failures
				// reach this point, and they leave the current expiry as it was.
				return;
			}
			this.SubscriptionExpirationTime = expirationDate;
		}

		public async Task<bool> VerifyPurchase(string subscriptionID, string token)
		{
			var result = await CheckToken(subscriptionID, token);
			if (result != null)
			{
				// This is the same "id/token" form that Sync splits at the first slash.
				global::GalviLor.ServiceLocator.ServiceLocator.Locate<IDB>().PutString(SubscriptionsTokenKey, subscriptionID + "/" + token);
				this.SubscriptionExpirationTime = result;
				return true;
			}
			return false;
		}

		/// <summary>
		/// The store is reached through the billing connection of the store screen, so these hand
		/// on to the StoreActivity on screen.
		/// </summary>
		private static StoreActivity Store => (StoreActivity)CrossCurrentActivity.Current.Activity;

		/// <summary>
		/// The server's Android plans that the store sells, with the store's price, in the
		/// server's order.
		/// </summary>
		public override async Task<List<SubscriptionProduct>> FetchProducts()
		{
			// The platform match ignores case, so "Android" and "ANDROID" are both kept.
			var webProducts = (await global::GalviLor.ServiceLocator.ServiceLocator.Locate<IWebApi>().GetSubscriptionProducts()).Products.Results
				.Where(webProduct => webProduct.Platform.Equals("android", StringComparison.OrdinalIgnoreCase)).ToList();
			var storeProducts = await Store.QuerySubscriptions(webProducts.Select(webProduct => webProduct.ProductID));
			return storeProducts
				.Select(storeProduct => new SubscriptionProduct(webProducts.Last(webProduct => webProduct.ProductID == storeProduct.ProductId), storeProduct.Price))
				.OrderBy(product => product.Order).ToList();
		}

		/// <summary>
		/// Buys the plan in the store, then has the server verify the purchase.
		/// </summary>
		public override async Task<bool> Purchase(SubscriptionProduct product)
		{
			var purchase = await Store.BuyProduct(product.ProductID);
			return await VerifyPurchase(purchase.ProductID, purchase.Token);
		}

		public override Task<bool> RestorePurchases()
		{
			return Store.RestorePurchases();
		}

		private async Task<DateTime?> CheckToken(string subscriptionID, string token)
		{
			// A missing id or token gives null without a server request.
			if (string.IsNullOrEmpty(subscriptionID) || string.IsNullOrEmpty(token)) return null;
			WebAndroidSubscription subscription = null;
			try
			{
				subscription = await global::GalviLor.ServiceLocator.ServiceLocator.Locate<IWebApi>().UpdateSubscriptionAndroid(subscriptionID, token);
			}
			catch (WebApiServerException)
			{
			}
			// A WebApiServerException leaves subscription null, so the result is null; other
			// exceptions go on to the caller.
			return subscription?.ExpiresAt;
		}
	}
}
