// Stand-in of Unity IAP (UnityEngine.Purchasing): Product, ProductDefinition, ProductMetadata, ProductCollection. Not the package.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	// No store answers here, so no price or text comes from one.
	public class ProductMetadata
	{
		/// <summary>
		/// Unity IAP's metadata also holds title, description and currency.
		/// </summary>
		public string localizedPriceString = string.Empty;
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata();
			// Always true here; Unity IAP sets it from the store's answer.
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> products = new List<Product>();

		internal ProductCollection(IEnumerable<ProductDefinition> definitions)
		{
			foreach (ProductDefinition d in definitions) products.Add(new Product(d));
		}

		public Product[] all { get { return products.ToArray(); } }

		public Product WithID(string id)
		{
			foreach (Product p in products) if (p.definition.id == id) return p;
			return null;
		}
	}
}
