// Stand-in for Unity IAP (not Unity Purchasing itself): initialising lists the products the game
// registered; every purchase the game starts comes back unpaid (OnPurchaseFailed). Only a test's
// own call (UnityPurchasing.PayForTest) can make a purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public static class AppleAppStore { public const string Name = "AppleAppStore"; }
	public static class GooglePlay { public const string Name = "GooglePlay"; }

	public interface IPurchasingModule { }

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class IDs : IEnumerable
	{
		readonly Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (string s in stores) ids[s] = id;
		}

		internal string For(string store) { string id; return ids.TryGetValue(store, out id) ? id : null; }

		public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
		public string storeSpecificId { get; internal set; }
		public ProductType type { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		/// <summary>
		/// Always true here; in Unity IAP it is false for a product that the store did not return.
		/// </summary>
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly List<Product> all = new List<Product>();
		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class ConfigurationBuilder
	{
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// Always takes the Google Play ID, else the product ID; Unity IAP uses the ID given
			// for the store in use.
			if (products.WithID(id) == null)
				products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = storeIDs.For(GooglePlay.Name) ?? id, type = type } });
			return this;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public static class UnityPurchasing
	{
		static Store store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			store = new Store { listener = listener, products = builder.products };
			Debug.Log("[UnityPurchasing] store ready with " + builder.products.all.Count + " products");
			// Runs before Initialize returns and never fails; Unity IAP calls OnInitialized later,
			// once the store has answered, or calls OnInitializeFailed.
			listener.OnInitialized(store, store);
		}

		/// <summary>For tests only: the purchase of the product goes through, as if it were paid.</summary>
		internal static bool PayForTest(string productId)
		{
			Product p = store == null ? null : store.products.WithID(productId);
			if (p == null) return false;
			p.receipt = "{\"Store\":\"test\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"\"}";
			// The Complete or Pending answer is ignored; Unity IAP keeps a Pending purchase and
			// delivers it again until it is confirmed.
			store.listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p });
			return true;
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			/// <summary>No payment can be made here: the purchase comes back declined.</summary>
			public void InitiatePurchase(Product product)
			{
				Debug.Log("[UnityPurchasing] " + product.definition.id + ": not paid");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T ? (T)(object)this : default(T); }

			/// <summary>Nothing was ever bought, so the restore ends with nothing restored.</summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
