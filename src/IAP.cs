/*
 * The purchase facade over IAPProcessor (Unity IAP). The processor is made on ROOT and the store
 * initialised at first use with the full version (non-consumable) and the three coin packs
 * (consumable). Results go down the message bus: IAP_PURCHASE_COMPLETE / IAP_PURCHASE_FAILED and
 * IAP_RESTORE_COMPLETE / IAP_RESTORE_FAILED. A completed coin pack adds its coins to the account
 * here; the full version is set by the receiver of the message (ScenePurchase).
 */
using UnityEngine;
using UnityEngine.Purchasing;

public static class IAP
{
	private const string PRODUCT_FULL = "ru.daldaza.rooms.full";
	private static readonly string[] COIN_PACKS = { "ru.daldaza.rooms.1", "ru.daldaza.rooms.2", "ru.daldaza.rooms.3" };
	private static readonly int[] COINS = { 100, 300, 1000 };

	private static IAPProcessor processor = null;

	private static IAPProcessor Processor()
	{
		if(processor == null){
			ObjBase.initROOT();
			processor = ObjBase.ROOT.AddComponent<IAPProcessor>();
			processor.InitializePurchasing(new string[] { PRODUCT_FULL }, COIN_PACKS, null);
		}
		return processor;
	}

	public static bool IsReady()
	{
		return Processor().IsReady();
	}

	// The store's localized price text, empty while the store or the product is unknown.
	public static string GetProductPrice(string product_id)
	{
		ProductCollection products = Processor().GetProdicts();
		Product product = products != null ? products.WithStoreSpecificID(product_id) : null;
		if(product != null && product.metadata != null){
			return product.metadata.localizedPriceString;
		}
		return string.Empty;
	}

	// Coins of a coin pack, null for other products.
	public static Money GetMoney(string product_id)
	{
		int n = System.Array.IndexOf(COIN_PACKS, product_id);
		if(n < 0){
			return null;
		}
		return new Money { ingame = COINS[n] };
	}

	public static void Purchase(string product_id)
	{
		Processor().Purchase(product_id, (id, product) => onResult(id, product, "IAP_PURCHASE_COMPLETE", "IAP_PURCHASE_FAILED"));
	}

	public static void RestorePurchase(string product_id)
	{
		Processor().RestorePurchase(product_id, (id, product) => onResult(id, product, "IAP_RESTORE_COMPLETE", "IAP_RESTORE_FAILED"));
	}

	// The processor answers with the product only when the store completed the purchase.
	private static void onResult(string product_id, Product product, string complete, string failed)
	{
		PUBLIC.OutDebug("IAP: " + product_id + (product != null ? " complete" : " failed"));
		if(product == null){
			ObjBase.SendMessageDown(failed);
			return;
		}
		Money money = GetMoney(product.definition.storeSpecificId);
		if(money != null){
			ACCOUNT.AddMoney(money);
		}
		ObjBase.SendMessageDown(complete);
	}
}
