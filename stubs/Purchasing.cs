// Stands in for the Unity IAP app store (UnityEngine.Purchasing): every purchase is refused unless a test marked it paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
	public enum InitializationFailureReason { PurchasingUnavailable }

	public interface IExtensionProvider { }

	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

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

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product { definition = new ProductDefinition { id = id } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		static HashSet<string> paid = new HashSet<string>();

		// Test hook: the next purchase of this product is paid.
		public static void MarkPaid(string productId) { paid.Add(productId); }

		/// <summary>
		/// Calls OnInitialized at once, inside this call, with null extensions; Unity IAP
		/// initializes asynchronously and can call OnInitializeFailed, which this stub never does.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			Console.WriteLine("[store] initialized: " + string.Join(", ", builder.products.ConvertAll(p => p.definition.id)));
			listener.OnInitialized(new Store { listener = listener, products = builder.products }, null);
		}

		class Store : IStoreController
		{
			public IStoreListener listener;
			public List<Product> products;

			public void InitiatePurchase(string productId)
			{
				Product product = products.Find(p => p.definition.id == productId);
				if (product != null && paid.Remove(productId))
				{
					Console.WriteLine("[store] purchase " + productId + ": paid");
					// The returned result is ignored here; in Unity IAP a Pending result keeps the
					// purchase open until it is confirmed.
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
					return;
				}
				Console.WriteLine("[store] purchase " + productId + ": refused");
				listener.OnPurchaseFailed(product ?? new Product { definition = new ProductDefinition { id = productId } },
					product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
