// Stand-in for Unity IAP (UnityEngine.Purchasing): initializes at once with the products it is given
// and answers every purchase unpaid (OnPurchaseFailed with PaymentDeclined). No store is reached.
// Only tests may set UnityPurchasing.AnswerPaid, to have purchases answered paid (ProcessPurchase with a receipt).
// The store's listing of the products (what its console holds) is Resources/IAPProductCatalog.json:
// {"<product id>": {"Title": ..., "Description": ..., "Price": <localized price string>}}.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		PaymentDeclined,
		UserCancelled
	}

	public enum InitializationFailureReason
	{
		NoProductsAvailable
	}

	public interface IExtensionProvider
	{
	}

	public interface IPurchasingModule
	{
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
		void InitiatePurchase(Product product);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = id;
			this.type = type;
		}
	}

	// From the store's listing; a product not listed has its id as title and no description or price.
	public class ProductMetadata
	{
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get { return true; } }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		internal Product(ProductDefinition definition, JToken listing)
		{
			this.definition = definition;
			metadata = new ProductMetadata { localizedTitle = (string)listing?["Title"] ?? definition.id, localizedDescription = (string)listing?["Description"] ?? "", localizedPriceString = (string)listing?["Price"] ?? "" };
		}
	}

	public class ProductCollection
	{
		readonly List<Product> list = new List<Product>();

		public Product[] all { get { return list.ToArray(); } }

		// Null when no product has this id.
		public Product WithID(string id)
		{
			return list.Find(p => p.definition.id == id);
		}

		internal void Add(Product product) { list.Add(product); }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>For tests only: when true, purchases are answered paid instead of unpaid.</summary>
		public static bool AnswerPaid;

		// Initializes at once with the builder's products, described by the store's listing, and reports it to the listener.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StoreController controller = new StoreController(listener);
			TextAsset catalog = Resources.Load<TextAsset>("IAPProductCatalog");
			JObject listing = catalog == null ? new JObject() : JObject.Parse(catalog.text);
			foreach (ProductDefinition definition in builder.products)
			{
				controller.products.Add(new Product(definition, listing[definition.id]));
			}
			listener.OnInitialized(controller, new ExtensionProvider());
		}

		class ExtensionProvider : IExtensionProvider
		{
		}

		class StoreController : IStoreController
		{
			readonly IStoreListener listener;
			int transactionCount;

			public ProductCollection products { get; private set; }

			public StoreController(IStoreListener listener)
			{
				this.listener = listener;
				products = new ProductCollection();
			}

			// Answers at once: unpaid unless a test has set AnswerPaid.
			public void InitiatePurchase(Product product)
			{
				if (!AnswerPaid)
				{
					Debug.Log("Purchasing stand-in: '" + product.definition.id + "' answered unpaid");
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				transactionCount++;
				product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"standin-" + transactionCount + "\",\"Payload\":\"" + product.definition.id + "\"}";
				listener.ProcessPurchase(new PurchaseEventArgs(product));
			}
		}
	}
}
