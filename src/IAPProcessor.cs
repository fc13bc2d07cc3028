/*
 * Wraps Unity IAP for this game: InitializePurchasing registers product ids and starts store
 * initialization with this object as the listener, and OnInitialized keeps the controller and
 * extension provider and reports readiness through onInitComplete. Purchase and RestorePurchase
 * each store one pending callback, replacing any earlier one still waiting, and every outcome
 * (success, store failure, unknown id, not ready) goes through OnPurchaseComplete. That method
 * invokes the callback once and clears it, so a later store event for the same request reports
 * nothing. Failures are reported with a null product.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPProcessor : MonoBehaviour, IStoreListener {
	public Action<bool> onInitComplete;

	private IStoreController controller;
	private IExtensionProvider extensionProvider;
	/// <summary>
	/// Id of the request in flight, used when a failure or restore result arrives without a usable
	/// id of its own.
	/// </summary>
	private string curr_product_id;
	private Action<string, Product> onPurchaseComplete;

	public bool IsReady() {
		return controller != null && extensionProvider != null;
	}

	public ProductCollection GetProdicts() {
		if (controller != null) {
			return controller.products;
		}
		return null;
	}

	public IExtensionProvider Extention {
		get{
			return extensionProvider;
		}
	}

	public void Purchase(string product_id, Action<string, Product> onPurchaseComplete) {
		this.onPurchaseComplete = onPurchaseComplete;
		if (IsReady ()) {
			// The lookup uses the store-specific id, while InitiatePurchase needs the product's
			// definition id, so callers pass the store-specific id.
			Product product = controller.products.WithStoreSpecificID (product_id);
			if (product != null) {
				curr_product_id = product_id;
				controller.InitiatePurchase (product.definition.id);
			} else {
				OnPurchaseComplete (product_id, null);
			}
		} else {
			OnPurchaseComplete (product_id, null);
		}
	}

	public void RestorePurchase(string product_id, Action<string, Product> onPurchaseComplete) {
		this.onPurchaseComplete = onPurchaseComplete;
		if (IsReady ()) {
			Product product = controller.products.WithStoreSpecificID (product_id);
			if (product != null) {
				curr_product_id = product_id;
				IAppleExtensions extension = extensionProvider.GetExtension<IAppleExtensions>();
				extension.RestoreTransactions(OnRestorePurchaseComplete);
			} else {
				OnPurchaseComplete (product_id, null);
			}
		} else {
			OnPurchaseComplete (product_id, null);
		}
	}

	private void OnRestorePurchaseComplete(bool result) {
		OnPurchaseComplete (curr_product_id, null); // nothing restored: the request ends unrewarded (no-op once completed)
	}

	/// <summary>
	/// Clearing after the call makes each request report at most once.
	/// </summary>
	private void OnPurchaseComplete(string product_id, Product product) {
		if (onPurchaseComplete != null) {
			onPurchaseComplete (product_id, product);
		}
		onPurchaseComplete = null;
	}

	public void InitializePurchasing(string[] nonconsumable_ids, string[] consumable_ids, string store_name) {
		// Once ready, repeat calls return at once, so ids passed later are never registered.
		if (IsReady ()) {
			return;
		}

		var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

		if (nonconsumable_ids != null) {
			foreach (string id in nonconsumable_ids) {
				builder.AddProduct (id, ProductType.NonConsumable);
			}
		}

		if (consumable_ids != null) {
			foreach (string id in consumable_ids) {
				builder.AddProduct (id, ProductType.Consumable);
			}
		}

		UnityPurchasing.Initialize (this, builder);
	}

	public void RestorePurchases() {
		// Before initialization finishes this does nothing and reports nothing.
		if (!IsReady ()) {
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {
			// ... begin restoring purchases
			// Fetch the Apple store-specific subsystem.
			IAppleExtensions extension = extensionProvider.GetExtension<IAppleExtensions>();

			// Begin the asynchronous process of restoring purchases. 
			extension.RestoreTransactions((result) => {
			});
		} else {
			// Otherwise ...
			// We are not running on an Apple device. No work is neccessary to restore purchases.
		}
	}

	#region IStoreListener
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
		this.controller = controller;
		extensionProvider = extensions;

		if (onInitComplete != null) {
			// Reports true only when both the controller and the extension provider were given
			// non-null.
			onInitComplete (IsReady());
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		if (onInitComplete != null) {
			onInitComplete (false);
		}
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		// Reports the store-specific id, matching what Purchase was given; returning Complete
		// tells the store the transaction is finished. A purchase arriving with no pending
		// callback reports nothing.
		OnPurchaseComplete (args.purchasedProduct.definition.storeSpecificId, args.purchasedProduct);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		OnPurchaseComplete (curr_product_id, null);
	}
	#endregion
}
