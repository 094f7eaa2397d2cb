// Stand-in for Unity's in-app purchasing (namespaces UnityEngine.Purchasing and .Extension). It sets
// up the products the builder was given and answers unpaid: every purchase fails, unless a test's
// own call lets the next one through. It invents no price: one shows only where a test set it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension {
	public interface IPurchasingModule {
	}
}

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
		void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreExtension {
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition {
		public string id;
		public string storeSpecificId;
	}

	public class ProductMetadata {
		public string localizedPriceString = string.Empty;
	}

	public class Product {
		public ProductDefinition definition;
		public ProductMetadata metadata = new ProductMetadata();
		public bool availableToPurchase = true;
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct;
	}

	public class ProductCollection {
		public Product[] all = new Product[0];

		public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
	}

	public class IDs : Dictionary<string, string> {
		public new void Add(string id, string store) { this[store] = id; }
	}

	public static class AppleAppStore {
		public const string Name = "AppleAppStore";
	}

	public static class GooglePlay {
		public const string Name = "GooglePlay";
	}

	public class StandardPurchasingModule : IPurchasingModule {
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder {
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		/// <summary>
		/// The module argument is ignored in this stub. In Unity IAP the module supplies the store
		/// that the builder is configured for.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) {
			string specific = storeIDs.TryGetValue(GooglePlay.Name, out string android) ? android : id;
			products.Add(new ProductDefinition { id = id, storeSpecificId = specific });
			return this;
		}
	}

	public static class UnityPurchasing {
		/// <summary>Test switches: the store is unreachable; the next purchase is paid; prices by product id.</summary>
		public static bool storeUnreachable;
		public static bool payNextPurchase;
		public static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			if (storeUnreachable) {
				listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable);
				return;
			}
			Store store = new Store(listener);
			store.products.all = builder.products.Select(d => new Product {
				definition = d,
				metadata = new ProductMetadata { localizedPriceString = prices.TryGetValue(d.id, out string price) ? price : string.Empty }
			}).ToArray();
			// OnInitialized, or OnInitializeFailed, runs before Initialize returns in this stub,
			// and InitiatePurchase likewise answers at once. Unity IAP reports these results
			// later, once the store has answered.
			listener.OnInitialized(store, store);
		}

		class Store : IStoreController, IExtensionProvider, IAppleExtensions {
			readonly IStoreListener listener;

			public Store(IStoreListener listener) {
				this.listener = listener;
			}

			public ProductCollection products { get; } = new ProductCollection();

			public void InitiatePurchase(Product product) {
				if (!payNextPurchase) {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				payNextPurchase = false;
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}

			public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

			/// <summary>Nothing was ever paid, so there is nothing to restore.</summary>
			public void RestoreTransactions(Action<bool> callback) { callback(true); }
		}
	}
}
