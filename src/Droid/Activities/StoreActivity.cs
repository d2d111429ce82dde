/*
 * Hosts the store popup flow and turns the in-app billing service connection into awaitable calls
 * for querying, buying and restoring subscriptions. OnCreate reloads any pending transaction
 * (product and purchase) from the key-value store, starts the billing connection, and shows a
 * TransactionFragment if either value was pending, or else the StoreFragment. Each billing method
 * first awaits a completion source that the connect callback completes, so calls made before the
 * connection is up wait instead of failing. A purchase attaches temporary handlers to the billing
 * handler, picks out its own callbacks by a fresh payload, and detaches them in a finally block
 * once the task settles. The two CurrentTransaction properties write through to the key-value
 * store, so a pending transaction outlives the activity instance.
 */
using Android.App;
using Android.Content;
using Com.Lilarcor.Cheeseknife;
using GalviLor.ServiceLocator;
using Zalvidor.Droid.Fragments;
using static Zalvidor.Droid.Views.SubscriptionCarouselView;
using Zalvidor.Model;
using Zalvidor.Services;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.InAppBilling;

namespace Zalvidor.Droid.Activities
{
	[Activity(
		Label = "Zalvidor",
		Theme = "@style/Theme.Zalvidor.PopupFlow",
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
		LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
		WindowSoftInputMode = Android.Views.SoftInput.AdjustResize
	)]
	public class StoreActivity : BaseActivity
	{
		private const string	LicensePublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		/// <summary>
		/// Keys in the key-value store for the serialized pending product and purchase; the
		/// property setters write them and OnCreate reads them back.
		/// </summary>
		private const string	CurrentTransactionSubscriptionProductKey = "Zalvidor.Droid.Activities.StoreActivity.CurrentTransactionSubscriptionProduct";
		private const string	CurrentTransactionPurchaseKey = "Zalvidor.Droid.Activities.StoreActivity.CurrentTransactionPurchase";
		/// <summary>
		/// Intent extra that carries the default Page as an int.
		/// </summary>
		private const string	DefaultPageExtra = "DefaultPage";

		private InAppBillingServiceConnection	_serviceConnection;
		/// <summary>
		/// Completed by OnServiceConnected and awaited at the start of every billing method, so
		/// those methods block until the service is connected.
		/// </summary>
		private TaskCompletionSource<bool>		_serviceConnectionConnectCompletionSource;
		private SubscriptionProduct				_currentTransactionSubscriptionProduct;
		private Purchase						_currentTransactionPurchase;

		/// <summary>
		/// The extra is added only when a page is given; without it, OnCreate passes a null page to
		/// StoreFragment.
		/// </summary>
		public static Intent CreateIntent(Context context, Page? defaultPage = null)
		{
			var intent = new Intent(context, typeof(StoreActivity));

			if (defaultPage != null)
				intent.PutExtra(DefaultPageExtra, (int)defaultPage);

			return intent;
		}

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			var keyValueStore = ServiceLocator.Locate<IDB>();
			// Restores the pending transaction saved by the property setters; if either value
			// comes back non-null, the transaction screen is shown below instead of the store.
			_currentTransactionSubscriptionProduct = SubscriptionProduct.Deserialize( keyValueStore.GetString(CurrentTransactionSubscriptionProductKey, null) );
			_currentTransactionPurchase = Purchase.Deserialize( keyValueStore.GetString(CurrentTransactionPurchaseKey, null) );

			// Created before Connect so that OnServiceConnected always finds a source to complete.
			_serviceConnectionConnectCompletionSource = new TaskCompletionSource<bool>();

			_serviceConnection = new InAppBillingServiceConnection(this, LicensePublicKey);
			_serviceConnection.OnConnected += OnServiceConnected;
			_serviceConnection.OnDisconnected += OnServiceDisconnected;
			_serviceConnection.OnInAppBillingError += OnServiceInAppBillingError;
			_serviceConnection.Connect();

			SetContentView(Resource.Layout.fragment);

			// A non-null bundle means the activity is being recreated, so no new root fragment is
			// shown.
			if (savedInstanceState == null)
			{  
				BaseFragment rootFragment;

				if ((_currentTransactionSubscriptionProduct == null) && (_currentTransactionPurchase == null))
				{
					// No extra gives a null page; otherwise the int is cast back to Page,
					// reversing the cast in CreateIntent.
					var defaultPage = !(Intent?.HasExtra(DefaultPageExtra) ?? false) ? new Page?() : (Page)Intent.GetIntExtra(DefaultPageExtra, 0);
					rootFragment = StoreFragment.NewInstance(defaultPage);
				}
				else
				{
					rootFragment = new TransactionFragment();
				}

				ShowFragment(rootFragment);
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			// Disconnects, unhooks the handlers and nulls the field; OnActivityResult checks for
			// null, so it stops forwarding results after this.
			_serviceConnection.Disconnect();
			_serviceConnection.OnConnected -= OnServiceConnected;
			_serviceConnection.OnDisconnected -= OnServiceDisconnected;
			_serviceConnection.OnInAppBillingError -= OnServiceInAppBillingError;
			_serviceConnection = null;
		}

		public SubscriptionProduct CurrentTransactionSubscriptionProduct
		{
			get
			{
				return _currentTransactionSubscriptionProduct;
			}
			set
			{
				_currentTransactionSubscriptionProduct = value;

				// A null product serializes to null, which overwrites the stored key and clears
				// the pending value.
				var serializedObject = _currentTransactionSubscriptionProduct?.Serialize();
				ServiceLocator.Locate<IDB>().PutString(CurrentTransactionSubscriptionProductKey, serializedObject);
			}
		}

		public Purchase CurrentTransactionPurchase
		{
			get
			{
				return _currentTransactionPurchase;
			}
			set
			{
				_currentTransactionPurchase = value;

				var serializedObject = _currentTransactionPurchase?.Serialize();
				ServiceLocator.Locate<IDB>().PutString(CurrentTransactionPurchaseKey, serializedObject);
			}
		}

        public async Task<IList<Product>> QuerySubscriptions(IEnumerable<string> productIDs)
        {
			await _serviceConnectionConnectCompletionSource.Task;

			var productIDsList = new List<string>(productIDs);
			// An empty ID list returns an empty read-only list without calling the billing
			// service.
			if (productIDsList.Count == 0)
				return new List<Product>().AsReadOnly();

			// The code stays 0 (OK) unless the error event fires during the query and the closure
			// records the response code.
			int errorResponseCode = 0;

			var errorHandler = new InAppBillingHandler.QueryInventoryErrorDelegate( (responseCode, skuDetails) => {
				errorResponseCode = responseCode;
			});
			_serviceConnection.BillingHandler.QueryInventoryError += errorHandler;

			var productList = await _serviceConnection.BillingHandler.QueryInventoryAsync(productIDsList, ItemType.Subscription);

			_serviceConnection.BillingHandler.QueryInventoryError -= errorHandler;
			// For example, response code 3 becomes "QueryInventoryError: BillingUnavailable".
			if (errorResponseCode != (int)BillingResult.OK)
				throw new Exception($"QueryInventoryError: {BillingResultToString(errorResponseCode)}");

			return productList;
		}

		public Task<Purchase> BuyProduct(Xamarin.InAppBilling.Product product)
		{
			return BuyProduct(product.ProductId);
		}

		public async Task<Purchase> BuyProduct(string productID)
		{
			await _serviceConnectionConnectCompletionSource.Task;

			// A random payload per call; the purchased and failed-validation handlers compare a
			// purchase's DeveloperPayload with it and ignore events that belong to other
			// purchases.
			var payload = Guid.NewGuid().ToString();
			var taskCompletionSource = new TaskCompletionSource<Xamarin.InAppBilling.Purchase>();

			var productPurchasedHandler = new InAppBillingHandler.OnProductPurchasedDelegate( (response, purchase, purchaseData, purchaseSignature) => {
				if (purchase.DeveloperPayload == payload)
					taskCompletionSource.SetResult(purchase);
			});

			// ItemAlreadyOwned completes with null instead of failing; the null is resolved after
			// the await by looking up the owned purchase.
			var productPurchasedErrorHandler = new InAppBillingHandler.OnProductPurchaseErrorDelegate( (responseCode, sku) => {
				if (responseCode == (int)BillingResult.ItemAlreadyOwned)
				{
					taskCompletionSource.SetResult(null);
					return;
				}

				// TrySetException leaves an already-completed task as it is if a second error
				// callback arrives.
				taskCompletionSource.TrySetException(new Exception($"ProductPurchaseError: {BillingResultToString(responseCode)}"));
			});

			var purchaseFailedValidationHandler = new InAppBillingHandler.OnPurchaseFailedValidationDelegate( (purchase, purchaseData, purchaseSignature) => {
				if (purchase.DeveloperPayload == payload)
					taskCompletionSource.TrySetException(new Exception("PurchaseFailedValidation"));
			});

			// This event carries no payload, so any processing error during the wait fails this
			// purchase.
			var inAppBillingProcessingErrorHandler = new InAppBillingHandler.InAppBillingProcessingErrorDelegate( (message) => {
				taskCompletionSource.TrySetException(new Exception($"InAppBillingProcessingError: {message}"));
			});

			var buyProductErrorHandler = new InAppBillingHandler.BuyProductErrorDelegate( (responseCode, sku) => {
				if (responseCode == (int)BillingResult.ItemAlreadyOwned)
				{
					taskCompletionSource.SetResult(null);
					return;
				}

				taskCompletionSource.TrySetException(new Exception($"BuyProductError: {BillingResultToString(responseCode)}"));
			});

			// Cancelling makes the await below throw TaskCanceledException to the caller.
			var userCanceledHandler = new InAppBillingHandler.OnUserCanceledDelegate( () => {
				taskCompletionSource.SetCanceled();
			});

			// The handlers are attached before BuyProduct starts, so no callback is missed.
			_serviceConnection.BillingHandler.OnProductPurchased += productPurchasedHandler;
			_serviceConnection.BillingHandler.OnProductPurchasedError += productPurchasedErrorHandler;
			_serviceConnection.BillingHandler.OnPurchaseFailedValidation += purchaseFailedValidationHandler;
			_serviceConnection.BillingHandler.InAppBillingProcesingError += inAppBillingProcessingErrorHandler;
			_serviceConnection.BillingHandler.BuyProductError += buyProductErrorHandler;
			_serviceConnection.BillingHandler.OnUserCanceled += userCanceledHandler;

 			_serviceConnection.BillingHandler.BuyProduct(productID, ItemType.Subscription, payload);

			Xamarin.InAppBilling.Purchase billingPurchase;
			// The finally block detaches every handler whatever the outcome, so later purchases
			// never reach this call's closures.
			try	{ billingPurchase = await taskCompletionSource.Task; }
			finally
			{
				_serviceConnection.BillingHandler.OnProductPurchased			-= productPurchasedHandler;
				_serviceConnection.BillingHandler.OnProductPurchasedError		-= productPurchasedErrorHandler;
				_serviceConnection.BillingHandler.OnPurchaseFailedValidation	-= purchaseFailedValidationHandler;
				_serviceConnection.BillingHandler.InAppBillingProcesingError	-= inAppBillingProcessingErrorHandler;
				_serviceConnection.BillingHandler.BuyProductError				-= buyProductErrorHandler;
				_serviceConnection.BillingHandler.OnUserCanceled				-= userCanceledHandler;
			}

			// Null means the product was already owned. The method scans the owned subscriptions
			// for this product ID in the Purchased state, and the last match wins. If none match,
			// it throws "ProductPurchaseError: ItemAlreadyOwned".
			if (billingPurchase == null)
			{
				var purchases = _serviceConnection.BillingHandler.GetPurchases(ItemType.Subscription);
				foreach (var purchase in purchases)
				{
					if ((purchase.ProductId == productID) && (purchase.PurchaseState == PurchaseState.Purchased))
						billingPurchase = purchase;
				}

				if (billingPurchase == null)
					throw new Exception($"ProductPurchaseError: {BillingResultToString((int)BillingResult.ItemAlreadyOwned)}");
			}

			// Only the purchase token and product ID are kept in the app's own Purchase type.
			return new Purchase(billingPurchase.PurchaseToken, billingPurchase.ProductId);
		}

		public async Task<bool> RestorePurchases()
        {
			await _serviceConnectionConnectCompletionSource.Task;

			// GetPurchases runs on the thread pool, with a no-op processing-error handler attached
			// only for the length of the call.
			var billingPurchases = await Task.Run(delegate
			{
				var inAppBillingProcessingErrorHandler = new InAppBillingHandler.InAppBillingProcessingErrorDelegate( (message) => {});

				_serviceConnection.BillingHandler.InAppBillingProcesingError += inAppBillingProcessingErrorHandler;
				var purchases = _serviceConnection.BillingHandler.GetPurchases(ItemType.Subscription);
				_serviceConnection.BillingHandler.InAppBillingProcesingError -= inAppBillingProcessingErrorHandler;

				return purchases;
			});

			if (billingPurchases == null)
				return false;

			// The located SubscriptionService must be an AndroidSubscriptionService, or this cast
			// throws.
			var service = (AndroidSubscriptionService)ServiceLocator.Locate<SubscriptionService>();

			foreach (var billingPurchase in billingPurchases)
			{
				// Purchases are verified one at a time. After each verification the service's
				// expiration time is read, and the method returns true for the first valid
				// purchase whose expiration is set and later than now in UTC. If none qualifies,
				// including when the list is empty, it returns false.
				var valid = await service.VerifyPurchase(billingPurchase.ProductId, billingPurchase.PurchaseToken);
				if (valid && (service.SubscriptionExpirationTime != null) && (service.SubscriptionExpirationTime > DateTime.UtcNow) )
					return true;
			}

			return false;
        }

		/// <summary>
		/// Passes activity results to the billing handler so that the purchase flow's result
		/// reaches the handlers attached in BuyProduct.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			if (_serviceConnection != null)
				_serviceConnection.BillingHandler.HandleActivityResult(requestCode, resultCode, data);
		}

		#region InAppBilling services
			// --------------------------------------------------------------------------------------
			// Service Callbacks 
			// --------------------------------------------------------------------------------------
			private void OnServiceConnected()
			{
				// A second connect callback on the same connection, after a reconnect, finds the
				// source already completed and leaves it so.
				_serviceConnectionConnectCompletionSource.TrySetResult(true);
			}

			private void OnServiceDisconnected()
			{
			}

			private void OnServiceInAppBillingError(InAppBillingErrorType error, string message)
			{
			}
		#endregion

		/// <summary>
		/// Maps billing response codes to names for exception messages; an unknown code such as 12
		/// becomes "12" in invariant digits.
		/// </summary>
		private string BillingResultToString(int billingResult) => billingResult switch
		{
			 0		=> "OK",
			 1		=> "UserCancelled",
			 2		=> "ServiceUnavailable",
			 3		=> "BillingUnavailable",
			 4		=> "ItemUnavailable",
			 5		=> "DeveloperError",
			 6		=> "Error",
			 7		=> "ItemAlreadyOwned",
			 8		=> "ItemNotOwned",
			_ => billingResult.ToString(CultureInfo.InvariantCulture),
		};
	}
}
