// Stand-in of Unity IAP (UnityEngine.Purchasing): StandardPurchasingModule and ConfigurationBuilder (the products the game registers). Not the package.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return instance; }

		// The store of the running platform: Google Play on Android, the App Store on iPhone, none elsewhere.
		internal string StoreName
		{
			get
			{
				if (Application.platform == RuntimePlatform.Android) return GooglePlay.Name;
				if (Application.platform == RuntimePlatform.IPhonePlayer) return AppleAppStore.Name;
				return null;
			}
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly StandardPurchasingModule module;
		internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

		ConfigurationBuilder(StandardPurchasingModule module) { this.module = module; }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(module); }

		// The store-specific id is the one given for the running platform's store, else the general id.
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = storeIDs == null ? null : storeIDs.IdFor(module.StoreName);
			products.Add(new ProductDefinition(id, storeId ?? id, type));
			return this;
		}
	}
}
