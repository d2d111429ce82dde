/*
 * Drives the subscription store through the app fixture. Billing and the server's purchase
 * verification answer unpaid unless a test marks a purchase paid with TestBilling.MakePaid or
 * State.MarkPurchasePaid. The store keeps a pending product and a pending purchase in the phone's
 * key-value store under the two keys below, and the tests check when each is written, kept or
 * cleared. Several tests call VerifyPurchase on AndroidSubscriptionService directly and undo the
 * result in a finally block with EndSubscription, which ends the subscription in the fixture and
 * backs out of any open store. OpenStore always logs in as the same member and reaches the store
 * from the settings tab's start row.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Zalvidor.Droid;
using Zalvidor.Model;
using Zalvidor.Resources;
using Zalvidor.Services;
using Zalvidor.WebApi;
using static Zalvidor.Services.SubscriptionService;

namespace Zalvidor.Tests
{
	/// <summary>
	/// The store on the phone as Noah: buying, restoring and managing a subscription, with billing and
	/// the server's verification answering unpaid unless a test makes them answer paid; then the
	/// subscription state the verification leaves and a pending purchase retried.
	/// </summary>
	[Collection("app")]
	public class StoreTests
	{
		/// <summary>
		/// Keys under which the store keeps the product being bought and the purchase waiting for
		/// verification; the tests read, seed and clear them directly.
		/// </summary>
		const string PendingProductKey = "Zalvidor.Droid.Activities.StoreActivity.CurrentTransactionSubscriptionProduct";
		const string PendingPurchaseKey = "Zalvidor.Droid.Activities.StoreActivity.CurrentTransactionPurchase";

		readonly AppFixture _app;

		public StoreTests(AppFixture app)
		{
			_app = app;
		}

		[Fact]
		public void BuyingShowsTheAndroidProductsAndEndsUnpaidWithNothingPremium()
		{
			var store = OpenStore();
			// The regex collects every title label in the dump, in list order.
			Assert.Equal(new[] { "1 maand", "3 maanden", "12 maanden" }, Regex.Matches(store, "\\[title_label\\] TextView \"(.+)\"").Select(m => m.Groups[1].Value));
			// The popular icon must sit a couple of lines after the three-month title, and occur
			// only once in the list.
			Assert.Matches("3 maanden\"\\n.*\\n *\\[popular_icon\\]", store);
			Assert.Single(Regex.Matches(store, "\\[popular_icon\\]"));
			Assert.Contains(Strings.SubscriptionStoreProductsHeader, store);
			Assert.Contains(Strings.SubscriptionStoreRestore, store);

			// Nobody pays here: Play's dialog is left, the product is dropped and the store closes.
			_app.Run("tap recyclerView 3");
			// Leaving billing unpaid closes the store, leaves no pending product and grants no
			// subscription.
			Assert.Contains("== MainActivity", _app.Run("screen"));
			Assert.Null(Db().GetString(PendingProductKey, null));
			Assert.False(_app.Locate<SubscriptionService>().HasActiveSubscription);

			// A premium filter on the timeline still leads to the store, which confirms that
			// nothing was granted.
			_app.Run("tap tab_layout 1");
			_app.Run("tap ButtonFilterHero");
			Assert.Contains("== StoreActivity", _app.Run("screen"));
			CloseStore();
		}

		[Fact]
		public void PaidBillingStillFailsTheLicenceCheckAndBackBeforeAPurchaseDropsTheProduct()
		{
			// Billing reports the 12-month product as paid, but the server's verification still
			// answers unpaid.
			_app.Phone.Invoke(() => { Xamarin.InAppBilling.TestBilling.MakePaid("premium_12_months"); return 0; });
			OpenStore();
			_app.Run("tap recyclerView 4");
			var screen = _app.Run("screen");
			Assert.Contains("[status_label] TextView \"" + Strings.SubscriptionStoreTransactionError + "\"", screen);
			Assert.Contains("[button_label] TextView \"" + Strings.SubscriptionStoreTransactionTryAgain + "\"", screen);
			// The product stays pending together with its price, while no purchase is stored.
			var pending = SubscriptionProduct.Deserialize(Db().GetString(PendingProductKey, null));
			Assert.Equal(("premium_12_months", "€ 59,99"), (pending.ProductID, pending.Price));
			Assert.Null(Db().GetString(PendingPurchaseKey, null));

			// Back while the try-again button is showing drops the pending product and returns to
			// the main screen.
			_app.Run("back");
			Assert.Contains("== MainActivity", _app.Run("screen"));
			Assert.Null(Db().GetString(PendingProductKey, null));
			Assert.False(_app.Locate<SubscriptionService>().HasActiveSubscription);
		}

		[Fact]
		public void RestoringWithNothingOwnedSaysNoActiveSubscriptionWasFound()
		{
			OpenStore();
			_app.Run("tap recyclerView 5");
			var screen = _app.Run("screen");
			Assert.Contains("-- dialog \"" + Strings.SubscriptionStoreRestore + "\": \"" + Strings.SubscriptionStoreRestoreNoActiveSubscriptionsFound + "\"", screen);
			_app.Run("tap OK");
			Assert.Contains("== StoreActivity", _app.Run("screen"));
			CloseStore();
		}

		[Fact]
		public void ManagingAnActiveSubscriptionOpensPlayAndSyncsOnReturn()
		{
			_app.LoginAs("fb-token-noah");
			var service = (AndroidSubscriptionService)_app.Locate<SubscriptionService>();
			// A new token for each test keeps purchases marked paid in the fixture's state apart.
			var token = Guid.NewGuid().ToString("N");
			// Paid with an expiry 30 days ahead, so verification succeeds.
			_app.State.MarkPurchasePaid("premium_1_month", token, DateTime.UtcNow.AddDays(30));
			try
			{
				Assert.True(_app.Await(() => service.VerifyPurchase("premium_1_month", token)));
				_app.Run("tap tab_layout 4");
				// With an active subscription, the start row is gone from settings.
				Assert.DoesNotContain("[settings_row_subscriptions_start]", _app.Run("screen"));
				// A feature row now opens the platform's subscription management page in another
				// app.
				_app.Run("tap settings_row_subscriptions_feature_likes");
				Assert.Contains("== other app: Intent { act=android.intent.action.VIEW dat=https://play.google.com/store/account/subscriptions } ==", _app.Run("screen"));

				// Cancelled in Play: back in the app the stored purchase is verified again.
				_app.State.MarkPurchasePaid("premium_1_month", token, DateTime.UtcNow.AddMinutes(-1));
				_app.Run("back");
				Assert.Contains("== MainActivity", _app.Run("screen"));
				// Because the expiry is one minute in the past, verifying again on return ends the
				// subscription.
				Assert.False(service.HasActiveSubscription);
			}
			finally
			{
				// Runs even on failure, so later tests start without a subscription.
				EndSubscription();
			}
		}

		[Fact]
		public void VerificationStoresTheExpiryAndClearsCachedLimitsOnlyWhenPaid()
		{
			_app.LoginAs("fb-token-noah");
			var service = (AndroidSubscriptionService)_app.Locate<SubscriptionService>();
			var token = Guid.NewGuid().ToString("N");
			// Counts subscription state changes; the handler is removed in finally so it does not
			// outlive the test.
			int changes = 0;
			Action changed = () => changes++;
			service.SubscriptionStateChangedEvent += changed;
			try
			{
				_app.Phone.Invoke(() =>
				{
					// Seeds cached limits and a super-like reset time an hour ahead, both of which
					// a paid verification must clear.
					Db().PutString("limitation-limitInfo", service.LimitsInfo.Serialize());
					service.UpdateActionsLimitationState(PremiumAction.Superlike, new WebLimitReachedInfo { ResetAt = DateTime.UtcNow.AddHours(1) });
					return 0;
				});
				// While unpaid, verification returns false, raises no change, sets no expiry and
				// leaves the cached limits in place.
				Assert.False(_app.Await(() => service.VerifyPurchase("premium_1_month", token)));
				Assert.Equal((0, (DateTime?)null), (changes, service.SubscriptionExpirationTime));
				Assert.NotNull(Db().GetString("limitation-limitInfo", null));

				var expiry = DateTime.UtcNow.AddDays(30);
				_app.State.MarkPurchasePaid("premium_1_month", token, expiry);
				Assert.True(_app.Await(() => service.VerifyPurchase("premium_1_month", token)));
				Assert.Equal(1, changes);
				// The stored expiry must match within one second.
				Assert.Equal(expiry, service.SubscriptionExpirationTime.Value, TimeSpan.FromSeconds(1));
				// The token is stored as the product id, a slash, then the token.
				Assert.Equal("premium_1_month/" + token, Db().GetString("SubscriptionsToken", null));
				// Cached limits and reset times are gone, and premium actions are allowed.
				Assert.Null(Db().GetString("limitation-limitInfo", null));
				Assert.False(service.HasResetTime(PremiumAction.Superlike));
				Assert.Equal(CanDoPremiumActionResult.Yes, service.CanDoPremiumAction(PremiumAction.HeroFilter));
			}
			finally
			{
				service.SubscriptionStateChangedEvent -= changed;
				EndSubscription();
			}
		}

		[Fact]
		public void APendingPurchaseIsKeptAfterAFailedVerificationAndRetried()
		{
			_app.LoginAs("fb-token-noah");
			var token = Guid.NewGuid().ToString("N");
			_app.Phone.Invoke(() =>
			{
				// What the store keeps after Play took the payment and before the server verified it.
				Db().PutString(PendingProductKey, new SubscriptionProduct(new WebSubscriptionProduct { ProductID = "premium_3_months", Title = "3 maanden", Order = 2 }, "€ 24,99").Serialize());
				// A purchase for the same product with this test's token; nothing is marked paid
				// yet.
				Db().PutString(PendingPurchaseKey, new Purchase(token, "premium_3_months").Serialize());
				return 0;
			});
			try
			{
				// Opening the store with a purchase pending tries verification at once; it fails,
				// offers try again and keeps the purchase.
				var screen = OpenStore();
				Assert.Contains("[status_label] TextView \"" + Strings.SubscriptionStoreTransactionVerificationError + "\"", screen);
				Assert.Contains("[button_label] TextView \"" + Strings.SubscriptionStoreTransactionTryAgain + "\"", screen);
				Assert.Equal(token, Purchase.Deserialize(Db().GetString(PendingPurchaseKey, null)).Token);

				// Paid for 90 days now; try again verifies, clears the pending purchase and
				// activates the subscription.
				_app.State.MarkPurchasePaid("premium_3_months", token, DateTime.UtcNow.AddDays(90));
				_app.Run("tap button");
				screen = _app.Run("screen");
				Assert.Contains("[status_label] TextView \"" + Strings.SubscriptionStoreTransactionVerificationSuccess + "\"", screen);
				Assert.Null(Db().GetString(PendingPurchaseKey, null));
				Assert.True(_app.Locate<SubscriptionService>().HasActiveSubscription);

				// The same button then closes the store.
				_app.Run("tap button");
				Assert.Contains("== MainActivity", _app.Run("screen"));
			}
			finally
			{
				// Writes null under both keys, so a later store opening cannot resume this
				// purchase.
				_app.Phone.Invoke(() => { Db().PutString(PendingProductKey, null); Db().PutString(PendingPurchaseKey, null); return 0; });
				EndSubscription();
			}
		}

		/// <summary>As Noah, the store opened from the settings' start row.</summary>
		string OpenStore()
		{
			// Always the same member, so purchases seeded by other tests belong to the member who
			// opens the store.
			_app.LoginAs("fb-token-noah");
			_app.Run("tap tab_layout 4");
			_app.Run("tap settings_row_subscriptions_start");
			var screen = _app.Run("screen");
			Assert.Contains("== StoreActivity", screen);
			return screen;
		}

		IDB Db()
		{
			return _app.Locate<IDB>();
		}

		void EndSubscription()
		{
			// Ends the subscription through the fixture, then backs out of any store left open.
			_app.EndSubscription();
			CloseStore();
		}

		void CloseStore()
		{
			// At most four backs, stopping as soon as the dump no longer shows the store; the
			// bound ends the loop even if the store never closes.
			for (int i = 0; i < 4 && _app.Run("screen").Contains("== StoreActivity"); i++)
			{
				_app.Run("back");
			}
		}
	}
}
