// Stand-in for the billing store of Unity IAP (UnityEngine.Purchasing), reduced to what
// IAPManager calls; the restore, an extension in Unity IAP, is a call on the controller here.
// The store always answers unpaid: a purchase fails ("[store] ... not paid", OnPurchaseFailed)
// and a restore finds nothing ("[store] restore: nothing to restore").
using System;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { }

	public class ProductDefinition
	{
		public string id;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
		void RestoreTransactions(Action<bool> callback);
	}

	public class ConfigurationBuilder
	{
		public static ConfigurationBuilder Instance() { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type) { return this; }
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			listener.OnInitialized(new UnpaidStore(listener));
		}

		class UnpaidStore : IStoreController
		{
			readonly IStoreListener listener;

			public UnpaidStore(IStoreListener listener) { this.listener = listener; }

			public void InitiatePurchase(string productId)
			{
				Host.Event("[store] purchase " + productId + ": not paid");
				listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId } }, PurchaseFailureReason.PaymentDeclined);
			}

			public void RestoreTransactions(Action<bool> callback)
			{
				Host.Event("[store] restore: nothing to restore");
				callback(true);
			}
		}
	}
}
