// Stand-in for Unity IAP (UnityEngine.Purchasing, the legacy IStoreListener API), not the real package.
// A store that initialises at once, lists the products it is given with a price text and answers every
// purchase and restore as unpaid; only code among the tests (Game.Tests) may switch it to paid.
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
	// The stand-in's own switches, for tests only.
	internal static class StoreStandIn
	{
		internal static bool paid;
		internal static readonly Dictionary<string, string> prices = new Dictionary<string, string>();
		internal const string DefaultPrice = "0.99 $";
	}

	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension { }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id; this.storeSpecificId = storeSpecificId; this.type = type;
		}
	}

	public class ProductMetadata
	{
		/// <summary>
		/// Only the price text is kept, unlike Unity IAP, whose metadata also holds title,
		/// description, currency and price.
		/// </summary>
		public string localizedPriceString { get; private set; }
		public ProductMetadata(string priceString) { localizedPriceString = priceString; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition; this.metadata = metadata;
		}
	}

	public class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();
		public Product WithStoreSpecificID(string id) { return list.Find(p => p.definition.storeSpecificId == id); }
		internal Product WithID(string id) { return list.Find(p => p.definition.id == id); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		static StandardPurchasingModule instance;
		public static StandardPurchasingModule Instance() { return instance ?? (instance = new StandardPurchasingModule()); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
		/// <summary>
		/// The modules are ignored in this stub.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>
		/// Unlike Unity IAP, which initialises asynchronously with data from the store, this stub
		/// calls OnInitialized within this call and gives each product the price text from
		/// StoreStandIn.prices, else 0.99 $.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new StandInStore(listener);
			foreach (var d in builder.products) {
				string price;
				if (!StoreStandIn.prices.TryGetValue(d.storeSpecificId, out price)) price = StoreStandIn.DefaultPrice;
				store.products.list.Add(new Product(d, new ProductMetadata(price)));
			}
			Debug.Log("[IAP stand-in] initialised with " + store.products.list.Count + " product(s)");
			listener.OnInitialized(store, store);
		}
	}

	// The store: controller and extensions at once.
	internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly ProductCollection collection = new ProductCollection();
		internal StandInStore(IStoreListener listener) { this.listener = listener; }

		public ProductCollection products { get { return collection; } }

		/// <summary>
		/// Unity IAP opens the store's purchase flow and answers later; this stub answers before
		/// InitiatePurchase returns.
		/// </summary>
		public void InitiatePurchase(string productId)
		{
			Product p = collection.WithID(productId);
			if (p == null) {
				Debug.Log("[IAP stand-in] purchase of unknown product " + productId);
				listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
			} else if (StoreStandIn.paid) {
				Debug.Log("[IAP stand-in] purchase paid: " + productId);
				listener.ProcessPurchase(new PurchaseEventArgs(p));
			} else {
				Debug.Log("[IAP stand-in] purchase not paid: " + productId);
				listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
			}
		}

		public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

		public void RestoreTransactions(Action<bool> callback)
		{
			if (StoreStandIn.paid) {
				foreach (Product p in collection.list.ToArray())
					if (p.definition.type == ProductType.NonConsumable) listener.ProcessPurchase(new PurchaseEventArgs(p));
			}
			Debug.Log("[IAP stand-in] restore: " + (StoreStandIn.paid ? "restored" : "nothing to restore"));
			if (callback != null) callback(StoreStandIn.paid);
		}
	}
}
