/*
 * The premium purchase (no ads, all levels and balls) through the billing store. When the store
 * reports the product bought or restored, the game is premium from then on.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener {

	private static IStoreController storeController;
	private const string productIdPremium = "premium";

	void Start () {
		InitializePurchasing();
	}

	private void InitializePurchasing() {
		if (IsInitialized()) {
			return;
		}
		ConfigurationBuilder builder = ConfigurationBuilder.Instance();
		builder.AddProduct(productIdPremium, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized() {
		return storeController != null;
	}

	public void BuyNonConsumable() {
		InitializePurchasing();
		if (!IsInitialized()) {
			Debug.Log("BuyNonConsumable: the store is not initialized");
			return;
		}
		storeController.InitiatePurchase(productIdPremium);
	}

	public void RestorePurchases() {
		InitializePurchasing();
		if (!IsInitialized()) {
			Debug.Log("RestorePurchases: the store is not initialized");
			return;
		}
		storeController.RestoreTransactions((bool result) => {
			Debug.Log("RestorePurchases finished: " + result);
		});
	}

	public void OnInitialized(IStoreController controller) {
		storeController = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error) {
		Debug.Log("IAP initialization failed: " + error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {
		if (String.Equals(args.purchasedProduct.definition.id, productIdPremium, StringComparison.Ordinal)) {
			LoadSave.savePremium(true);
			HomeMenu.isPremium = true;
		} else {
			Debug.Log("ProcessPurchase: unknown product " + args.purchasedProduct.definition.id);
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
	}
}
