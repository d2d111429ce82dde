// Stand-in for the Xamarin.InAppBilling component (Google Play in-app billing v3). Google Play's side: the app's
// products with their prices are those in products.json beside this file. Nobody can pay here, so a purchase ends
// as not bought (the user leaves Play's purchase dialog) and no purchase is owned. Only a test's own call to
// TestBilling.MakePaid(productId) makes Play take the payment for that product; the purchase it then reports is
// checked against the app's licence key as the component does, and Play signs nothing here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.InAppBilling
{
	public static class BillingResult
	{
		public const int OK = 0;
		public const int ItemUnavailable = 4;
		public const int ItemAlreadyOwned = 7;
	}

	public static class ItemType
	{
		public const string InApp = "inapp";
		public const string Subscription = "subs";
	}

	public static class PurchaseState
	{
		public const int Purchased = 0;
	}

	public enum InAppBillingErrorType
	{
		UnknownError
	}

	public class Product
	{
		public string ProductId { get; set; }
		public string Type { get; set; }
		public string Price { get; set; }
	}

	public class Purchase
	{
		public string OrderId { get; set; }
		public string PackageName { get; set; }
		public string ProductId { get; set; }
		public long PurchaseTime { get; set; }
		public int PurchaseState { get; set; }
		public string DeveloperPayload { get; set; }
		public string PurchaseToken { get; set; }
	}

	/// <summary>
	/// For tests only: what Google Play's side holds for this phone's account.
	/// </summary>
	public static class TestBilling
	{
		static readonly HashSet<string> paid = new HashSet<string>();
		static readonly List<(string Type, string Data, string Signature)> owned = new List<(string, string, string)>();

		/// <summary>
		/// Play takes the payment when the product is bought from now on.
		/// </summary>
		public static void MakePaid(string productId)
		{
			lock (paid)
				paid.Add(productId);
		}

		internal static bool IsPaid(string productId)
		{
			lock (paid)
				return paid.Contains(productId);
		}

		internal static void Own(string type, string purchaseData, string signature)
		{
			lock (paid)
				owned.Add((type, purchaseData, signature));
		}

		internal static List<(string Type, string Data, string Signature)> Owned()
		{
			lock (paid)
				return owned.ToList();
		}

		/// <summary>
		/// Play's product list for the app.
		/// </summary>
		internal static List<Product> Catalogue()
		{
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (var folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
				{
					var file = Path.Combine(folder.FullName, "stubs", "Android", "InAppBilling", "products.json");
					if (File.Exists(file))
						return JsonSerializer.Deserialize<List<Product>>(File.ReadAllText(file), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
				}
			}
			return new List<Product>();
		}
	}

	public class InAppBillingServiceConnection : Java.Lang.Object
	{
		public delegate void OnConnectedDelegate();
		public delegate void OnDisconnectedDelegate();
		public delegate void OnInAppBillingErrorDelegate(InAppBillingErrorType error, string message);

		readonly Activity _activity;
		readonly string _publicKey;

		public InAppBillingServiceConnection(Activity activity, string publicKey)
		{
			_activity = activity;
			_publicKey = publicKey;
		}

		public event OnConnectedDelegate OnConnected;
		public event OnDisconnectedDelegate OnDisconnected;
		public event OnInAppBillingErrorDelegate OnInAppBillingError;

		/// <summary>
		/// Null until connected.
		/// </summary>
		public InAppBillingHandler BillingHandler { get; private set; }

		/// <summary>
		/// Binds to Play's billing service; OnConnected follows on the main thread.
		/// </summary>
		public void Connect()
		{
			new Handler(Looper.MainLooper).Post(() =>
			{
				BillingHandler = new InAppBillingHandler(_activity, _publicKey);
				OnConnected?.Invoke();
			});
		}

		public void Disconnect()
		{
			OnDisconnected?.Invoke();
		}
	}

	public class InAppBillingHandler
	{
		public delegate void QueryInventoryErrorDelegate(int responseCode, Bundle skuDetails);
		public delegate void OnProductPurchasedDelegate(int response, Purchase purchase, string purchaseData, string purchaseSignature);
		public delegate void OnProductPurchaseErrorDelegate(int responseCode, string sku);
		public delegate void OnPurchaseFailedValidationDelegate(Purchase purchase, string purchaseData, string purchaseSignature);
		public delegate void InAppBillingProcessingErrorDelegate(string message);
		public delegate void BuyProductErrorDelegate(int responseCode, string sku);
		public delegate void OnUserCanceledDelegate();

		/// <summary>
		/// The request code of Play's purchase dialog.
		/// </summary>
		internal const int PurchaseRequestCode = 1001;

		readonly Activity _activity;
		readonly string _publicKey;

		internal InAppBillingHandler(Activity activity, string publicKey)
		{
			_activity = activity;
			_publicKey = publicKey;
		}

		public event QueryInventoryErrorDelegate QueryInventoryError;
		public event OnProductPurchasedDelegate OnProductPurchased;
		public event OnProductPurchaseErrorDelegate OnProductPurchasedError;
		public event OnPurchaseFailedValidationDelegate OnPurchaseFailedValidation;
		public event InAppBillingProcessingErrorDelegate InAppBillingProcesingError;
		public event BuyProductErrorDelegate BuyProductError;
		public event OnUserCanceledDelegate OnUserCanceled;

		/// <summary>
		/// The asked products of that type that Play sells, with their prices.
		/// </summary>
		public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType)
		{
			var products = new TaskCompletionSource<IList<Product>>();
			Android.DeviceRuntime.RunInBackground(() => products.SetResult(TestBilling.Catalogue().Where(p => p.Type == itemType && skuList.Contains(p.ProductId)).ToList()));
			return products.Task;
		}

		/// <summary>
		/// Opens Play's purchase dialog; its result comes back through the activity's OnActivityResult
		/// to HandleActivityResult.
		/// </summary>
		public void BuyProduct(string sku, string itemType, string payload)
		{
			if (!TestBilling.Catalogue().Any(p => p.ProductId == sku && p.Type == itemType))
			{
				BuyProductError?.Invoke(BillingResult.ItemUnavailable, sku);
				return;
			}
			if (TestBilling.Owned().Any(p => p.Type == itemType && ReadPurchase(p.Data).ProductId == sku))
			{
				BuyProductError?.Invoke(BillingResult.ItemAlreadyOwned, sku);
				return;
			}

			var intent = new Intent(_activity, typeof(PurchaseActivity));
			intent.PutExtra(PurchaseActivity.ExtraSku, sku);
			intent.PutExtra(PurchaseActivity.ExtraType, itemType);
			intent.PutExtra(PurchaseActivity.ExtraPayload, payload);
			_activity.StartActivityForResult(intent, PurchaseRequestCode);
		}

		/// <summary>
		/// The owned purchases of that type whose signature the licence key verifies.
		/// </summary>
		public IList<Purchase> GetPurchases(string itemType)
		{
			var purchases = new List<Purchase>();
			foreach (var owned in TestBilling.Owned().Where(p => p.Type == itemType))
			{
				var purchase = ReadPurchase(owned.Data);
				if (VerifyPurchase(owned.Data, owned.Signature))
					purchases.Add(purchase);
				else
					OnPurchaseFailedValidation?.Invoke(purchase, owned.Data, owned.Signature);
			}
			return purchases;
		}

		/// <summary>
		/// Ends a purchase: bought and verified, failed validation, cancelled by the user, or failed.
		/// </summary>
		public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
		{
			if (requestCode != PurchaseRequestCode)
				return;

			if (resultCode == Result.Canceled)
			{
				OnUserCanceled?.Invoke();
				return;
			}
			if (data == null)
			{
				InAppBillingProcesingError?.Invoke("The purchase result has no data.");
				return;
			}

			int responseCode = data.GetIntExtra(PurchaseActivity.ExtraResponseCode, BillingResult.OK);
			var purchaseData = data.GetStringExtra(PurchaseActivity.ExtraPurchaseData);
			var signature = data.GetStringExtra(PurchaseActivity.ExtraSignature);
			if (resultCode != Result.Ok || responseCode != BillingResult.OK || purchaseData == null)
			{
				OnProductPurchasedError?.Invoke(responseCode, data.GetStringExtra(PurchaseActivity.ExtraSku));
				return;
			}

			var purchase = ReadPurchase(purchaseData);
			if (VerifyPurchase(purchaseData, signature))
				OnProductPurchased?.Invoke(responseCode, purchase, purchaseData, signature);
			else
				OnPurchaseFailedValidation?.Invoke(purchase, purchaseData, signature);
		}

		/// <summary>
		/// The signature must be the SHA1withRSA signature of the data by the licence key's owner.
		/// </summary>
		bool VerifyPurchase(string purchaseData, string signature)
		{
			if (string.IsNullOrEmpty(purchaseData) || string.IsNullOrEmpty(signature) || string.IsNullOrEmpty(_publicKey))
				return false;
			try
			{
				using (var rsa = RSA.Create())
				{
					rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(_publicKey), out _);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(purchaseData), Convert.FromBase64String(signature), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		static Purchase ReadPurchase(string purchaseData)
		{
			return JsonSerializer.Deserialize<Purchase>(purchaseData, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
		}
	}

	/// <summary>
	/// Google Play's purchase dialog. It takes the payment only for a product a test made paid;
	/// otherwise the user leaves it without buying.
	/// </summary>
	[Activity]
	public class PurchaseActivity : Activity
	{
		internal const string ExtraSku = "sku";
		internal const string ExtraType = "type";
		internal const string ExtraPayload = "developerPayload";
		internal const string ExtraResponseCode = "RESPONSE_CODE";
		internal const string ExtraPurchaseData = "INAPP_PURCHASE_DATA";
		internal const string ExtraSignature = "INAPP_DATA_SIGNATURE";

		/// <summary>
		/// The dialog answers as soon as it shows.
		/// </summary>
		protected override void OnResume()
		{
			base.OnResume();

			var sku = Intent.GetStringExtra(ExtraSku);
			if (!TestBilling.IsPaid(sku))
			{
				SetResult(Result.Canceled);
				Finish();
				return;
			}

			var purchase = new Purchase
			{
				OrderId = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 16),
				PackageName = PackageName,
				ProductId = sku,
				PurchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
				PurchaseState = PurchaseState.Purchased,
				DeveloperPayload = Intent.GetStringExtra(ExtraPayload),
				PurchaseToken = Guid.NewGuid().ToString("N"),
			};
			var purchaseData = JsonSerializer.Serialize(purchase, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
			// Play here holds no signing key, so the purchase carries no signature.
			var signature = "";
			TestBilling.Own(Intent.GetStringExtra(ExtraType), purchaseData, signature);

			var data = new Intent();
			data.PutExtra(ExtraResponseCode, BillingResult.OK);
			data.PutExtra(ExtraSku, sku);
			data.PutExtra(ExtraPurchaseData, purchaseData);
			data.PutExtra(ExtraSignature, signature);
			SetResult(Result.Ok, data);
			Finish();
		}
	}
}
