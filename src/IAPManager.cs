/*
 * The premium purchase (no ads, all levels and balls) through the billing store. When the store
 * reports the product bought or restored, the game is premium from then on.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells and restores the single non-consumable premium product through Unity IAP. Start begins
/// store initialization, which finishes later in OnInitialized or OnInitializeFailed. Buy and
/// restore each retry initialization first, then log and return while no controller is set.
/// ProcessPurchase, the store's callback, records premium both in saved data and in
/// HomeMenu.isPremium.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Static, so a controller set by one instance is seen by every later one, and they skip
	/// initialization; it stays null until OnInitialized runs.
	/// </summary>
	private static IStoreController storeController;
	private const string productIdPremium = "premium";

	void Start () {
		initializePurchasing();
	}

	private void initializePurchasing() {
		if (isInitialized()) {
			return;
		}
		ConfigurationBuilder builder = ConfigurationBuilder.Instance();
		builder.AddProduct(productIdPremium, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	private bool isInitialized() {
		return storeController != null;
	}

	public void BuyNonConsumable() {
		initializePurchasing();
		// Initialization is asynchronous, so a call made just after Initialize still finds no
		// controller here.
		if (!isInitialized()) {
			Debug.Log("BuyNonConsumable: the store is not initialized");
			return;
		}
		storeController.InitiatePurchase(productIdPremium);
	}

	public void RestorePurchases() {
		initializePurchasing();
		if (!isInitialized()) {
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
		if (args.purchasedProduct.definition.id == productIdPremium) {
			LoadSave.savePremium();
			HomeMenu.isPremium = true;
		}
		// Complete is returned for every product, not only premium.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
	}
}
