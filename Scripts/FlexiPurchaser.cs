// The game's FlexiPurchaser: buying with money through the store (Unity IAP): the gem packs and weapons of LordevanPurchaseProduct.
using UnityEngine;
using UnityEngine.Purchasing;

public class FlexiPurchaser : MonoBehaviour, IStoreListener {

	// the gem shop's row (EntryGemShop), one per gem pack, under FlexiGemShopUI.SP.contents
	public GameObject entry_gem_prefab;

	private IStoreController store_controller;
	private IExtensionProvider store_extensions;

	/// <summary>
	/// Registers the products with the store once; the gem shop's rows are filled when it answers.
	/// </summary>
	public void init_purchase() {
		if (store_controller != null) {
			return;
		}

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		LordevanPurchaseProduct.init_products(builder);
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController p_controller, IExtensionProvider p_extensions) {
		store_controller = p_controller;
		store_extensions = p_extensions;

		set_gem_entries();
	}

	public void OnInitializeFailed(InitializationFailureReason p_error) {
		Debug.Log("purchase init failed : " + p_error.ToString());
	}

	public void open_win() {
		init_purchase();
		set_gem_entries();
	}

	public void close_win() {
		clear_gem_entries();
	}

	private void set_gem_entries() {
		clear_gem_entries();
		if (store_controller == null || FlexiGemShopUI.SP == null) {
			return;
		}

		foreach (Product product in store_controller.products.all) {
			LordevanPurchaseProduct data = LordevanPurchaseProduct.get_data(product.definition.id);
			if (data == null || data.purchase_item_type != LordevanPurchaseProduct.PurchaseItemType.Gem) {
				continue;
			}

			GameObject entry = Instantiate(entry_gem_prefab, FlexiGemShopUI.SP.contents.transform.position, Quaternion.identity) as GameObject;
			entry.transform.SetParent(FlexiGemShopUI.SP.contents.transform, false);
			entry.GetComponent<EntryGemShop>().set_info(product, data);
		}
	}

	private void clear_gem_entries() {
		if (FlexiGemShopUI.SP == null) {
			return;
		}

		foreach (Transform n in FlexiGemShopUI.SP.contents.transform) {
			Destroy(n.gameObject);
		}
	}

	/// <summary>
	/// Asks the store to buy a product (a gem pack or a weapon's purchase_id); the shop is locked
	/// until the store answers.
	/// </summary>
	public void BuyProductID(string p_product_id) {
		if (store_controller == null) {
			show_failed_message();
			return;
		}

		Product product = store_controller.products.WithID(p_product_id);
		if (product == null || !product.availableToPurchase) {
			show_failed_message();
			return;
		}

		FlexiItemShopUI.SP.start_process();
		store_controller.InitiatePurchase(product);
	}

	/// <summary>
	/// A paid product: a gem pack adds its gems, a weapon becomes owned.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs p_args) {
		LordevanPurchaseProduct data = LordevanPurchaseProduct.get_data(p_args.purchasedProduct.definition.id);
		if (data != null) {
			if (data.purchase_item_type == LordevanPurchaseProduct.PurchaseItemType.Gem) {
				FlexiGetItemsManager.SP.get_gems(data.gems, "PURCHASE");
			} else {
				FlexiItemShopUI.SP.reflect_purchased_item(data.item_cd);
			}
		}

		FlexiItemShopUI.SP.end_process();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product p_product, PurchaseFailureReason p_reason) {
		Debug.Log("purchase failed : " + p_reason.ToString());
		FlexiItemShopUI.SP.end_process();
		show_failed_message();
	}

	/// <summary>
	/// The App Store restores on request; other stores give earlier purchases back when they start.
	/// </summary>
	public void RestorePurchases() {
		if (store_controller == null) {
			show_failed_message();
			return;
		}

		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			IAppleExtensions apple = store_extensions.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions(result => Debug.Log("restore purchases : " + result.ToString()));
		} else {
			Debug.Log("restore purchases : not supported on this platform");
		}
	}

	private void show_failed_message() {
		FlexiDialogManager.SP.yes_dialog.set_info_and_show("Purchase failed.", "OK", null, string.Empty);
	}
}
