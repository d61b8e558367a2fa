// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that initializes, lists the products the code
// adds and restores nothing; every purchase fails as unpaid. Only a test's own call to
// UnityPurchasing.CompletePurchaseForTest marks a product bought.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum InitializationFailureReason
	{
		PurchasingUnavailable,
		NoProductsAvailable,
		AppNotKnown
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable,
		ExistingPurchasePending,
		ProductUnavailable,
		SignatureInvalid,
		UserCancelled,
		PaymentDeclined,
		DuplicateTransaction,
		Unknown
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			this.products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public class ProductDefinition
	{
		public readonly string id;
		public readonly ProductType type;

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class ProductMetadata
	{
		// The store stand-in has no price list.
		public string localizedPriceString = "";
	}

	public class Product
	{
		public readonly ProductDefinition definition;
		public readonly ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
		}
	}

	public class ProductCollection
	{
		internal readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();

		public Product WithID(string id)
		{
			Product product;
			return this.byId.TryGetValue(id, out product) ? product : null;
		}
	}

	public class PurchaseEventArgs
	{
		public readonly Product purchasedProduct;

		internal PurchaseEventArgs(Product product)
		{
			this.purchasedProduct = product;
		}
	}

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

	public interface IStoreExtension
	{
	}

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class UnityPurchasing
	{
		private static Store store;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			UnityPurchasing.store = new Store(listener, builder);
			listener.OnInitialized(UnityPurchasing.store, UnityPurchasing.store);
		}

		// The test seam: the store reports a product as bought, as the real store would after payment (a product that
		// the game didn't list, too, as the store reports whatever the account bought).
		public static PurchaseProcessingResult CompletePurchaseForTest(string productId)
		{
			return UnityPurchasing.store.listener.ProcessPurchase(new PurchaseEventArgs(UnityPurchasing.store.products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.NonConsumable))));
		}

		private sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
		{
			internal readonly IStoreListener listener;
			private readonly ProductCollection collection = new ProductCollection();

			internal Store(IStoreListener listener, ConfigurationBuilder builder)
			{
				this.listener = listener;
				foreach (ProductDefinition definition in builder.products)
				{
					this.collection.byId[definition.id] = new Product(definition);
				}
			}

			public ProductCollection products
			{
				get { return this.collection; }
			}

			public void InitiatePurchase(string productId)
			{
				this.listener.OnPurchaseFailed(this.collection.WithID(productId), PurchaseFailureReason.PaymentDeclined);
			}

			public T GetExtension<T>() where T : IStoreExtension
			{
				return (T)(object)this;
			}

			// Nothing was ever bought on this store, so the restore succeeds with nothing to restore.
			public void RestoreTransactions(Action<bool> callback)
			{
				callback(true);
			}
		}
	}
}
