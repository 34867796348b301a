/*
 * Shows one purchasable product. The title and icon index come from the LordevanPurchaseProduct,
 * and the localized price comes from the store Product's metadata. Selecting the entry passes the
 * product's general id to the item shop UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class EntryGemShop : MonoBehaviour
{
    public Text title_obj;
    public Text price_obj;
    public GameObject highlight_obj;
    public Image image_icon;
    
    private LordevanPurchaseProduct product_comp;

    private string purchase_product_id = string.Empty;

    public void set_info(Product p_product, LordevanPurchaseProduct p_flexi_product)
    {
        product_comp = p_flexi_product;
        title_obj.text = product_comp.get_title_text();
        price_obj.text = p_product.metadata.localizedPriceString;

        // Icon selection : diff = coin, gem100 = gem0, gem500 = gem1,  gem1300 = gem2
        image_icon.sprite = flexi_prefab_manager.SP.common_icons[product_comp.get_gem_sprite_index()];
    }

    void button_select()
    {
        // product_comp is set only by set_info, so set_info must be called before this.
        FlexiItemShopUI.SP.push_button_purchase(product_comp.general_product_id);
    }
}
