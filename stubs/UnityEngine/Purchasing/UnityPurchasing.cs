// Stand-in of Unity IAP (UnityEngine.Purchasing): UnityPurchasing and its store. No billing: every purchase answers unpaid, a restore restores nothing. Not the package.
using System;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		// Set only by a test's own call: then a purchase is answered as paid. Nothing in the game or the start sets it.
		internal static bool testAnswersPaid;

		// The listener gets a store controller with the products the builder holds.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore store = new StandInStore(listener, new ProductCollection(builder.products));
			listener.OnInitialized(store, store);
		}
	}

	class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
	{
		readonly IStoreListener listener;
		readonly ProductCollection productCollection;

		internal StandInStore(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			productCollection = products;
		}

		public ProductCollection products { get { return productCollection; } }

		public void InitiatePurchase(Product product)
		{
			if (product == null)
			{
				listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (UnityPurchasing.testAnswersPaid)
			{
				listener.ProcessPurchase(new PurchaseEventArgs(product));
				return;
			}
			// There is no store to pay: the purchase is not paid.
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
		}

		public T GetExtension<T>() where T : IStoreExtension
		{
			if (this is T) return (T)(object)this;
			return default(T);
		}

		// Nothing was bought, so nothing is restored; the answer is that no restore took place.
		public void RestoreTransactions(Action<bool> callback)
		{
			if (callback != null) callback(false);
		}
	}
}
