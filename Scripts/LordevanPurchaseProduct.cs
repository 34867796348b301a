/*
 * Defines the in-app purchase catalog. PURCHASE_PRODUCTS lists the general product ids. get_data
 * turns one id into a record holding its Unity Purchasing product type, its App Store and Google
 * Play ids, and what the purchase grants. init_products walks the list and registers each product
 * with a ConfigurationBuilder. An id has to appear both in the array and as a branch in get_data
 * to be registered. Instances also supply the shop title text and a sprite index.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class LordevanPurchaseProduct {
    /// <summary>
    /// Gem products carry a gems amount and an empty item_cd, while Item products carry an item_cd
    /// and zero gems.
    /// </summary>
    public enum PurchaseItemType {
        Gem,
        Item
    }
    /// <summary>
    /// Sets the registration order for init_products. Each of its 20 ids has a matching branch in
    /// get_data. An id added here without one is skipped instead of registered.
    /// </summary>
    public static string[] PURCHASE_PRODUCTS = {
        "g15000", "g31500", "g49500", "g90000", "g200000",
        "m16", "ak47", "sniper", "famas", "p90", "sentry", "axe", "gl", "minigun", "ar12", "arwill",
        "m99sniper", "smaw", "firegun", "g36"
    };

    public PurchaseItemType purchase_item_type;
    /// <summary>
    /// Consumable for gem packs, so they can be bought again, and NonConsumable for items.
    /// </summary>
    public ProductType product_type;

    /// <summary>
    /// The store-independent id, used as the product id in the ConfigurationBuilder and as the
    /// lookup key for get_data.
    /// </summary>
    public string general_product_id;
    public string apple_product_id;
    public string google_product_id;

    public int gems;
    /// <summary>
    /// The constructor always overwrites this initializer: get_data passes an empty string for gem
    /// packs and the general id for items.
    /// </summary>
    public string item_cd = string.Empty;

    public LordevanPurchaseProduct( ProductType p_product_type, string p_general_product_id, string p_apple_product_id, string p_google_product_id, PurchaseItemType p_purchase_item_type, int p_gems, string p_item_cd ) {
        product_type = p_product_type;
        general_product_id = p_general_product_id;
        apple_product_id = p_apple_product_id;
        google_product_id = p_google_product_id;
        purchase_item_type = p_purchase_item_type;
        gems = p_gems;
        item_cd = p_item_cd;
    }

    /// <summary>
    /// Compares the id against each known string in turn and builds a new record on every call. The
    /// first match returns, and an unknown or null id falls through to null. For example, "sniper"
    /// yields a NonConsumable Item with 0 gems and item_cd "sniper".
    /// </summary>
    public static LordevanPurchaseProduct get_data( string p_general_product_id ) {
        // Gem packs are Consumable, their gem count equals the number in the id, item_cd is empty,
        // and their Apple and Google ids differ from each other.
        if ( p_general_product_id == "g15000" ) {
            return new LordevanPurchaseProduct( ProductType.Consumable, p_general_product_id, "com.dordelix.dblocks4.g15000", "com.dordelix.dblocks4.add15000g", PurchaseItemType.Gem, 15000, string.Empty );
        }
        if ( p_general_product_id == "g31500" ) {
            return new LordevanPurchaseProduct( ProductType.Consumable, p_general_product_id, "com.dordelix.dblocks4.g31500", "com.dordelix.dblocks4.add31500g", PurchaseItemType.Gem, 31500, string.Empty );
        }

        if ( p_general_product_id == "g49500" ) {
            return new LordevanPurchaseProduct( ProductType.Consumable, p_general_product_id, "com.dordelix.dblocks4.g49500", "com.dordelix.dblocks4.add49500g", PurchaseItemType.Gem, 49500, string.Empty );
        }
        if ( p_general_product_id == "g90000" ) {
            return new LordevanPurchaseProduct( ProductType.Consumable, p_general_product_id, "com.dordelix.dblocks4.g90000", "com.dordelix.dblocks4.add90000g", PurchaseItemType.Gem, 90000, string.Empty );
        }
        if ( p_general_product_id == "g200000" ) {
            return new LordevanPurchaseProduct( ProductType.Consumable, p_general_product_id, "com.dordelix.dblocks4.g200000", "com.dordelix.dblocks4.add200000g", PurchaseItemType.Gem, 200000, string.Empty );
        }

        // Items are NonConsumable, grant 0 gems, use the same store id on both platforms and have
        // item_cd equal to the general id.
        if ( p_general_product_id == "m16" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.m16", "com.dordelix.dblocks4.m16", PurchaseItemType.Item, 0, "m16" );
        }
        if ( p_general_product_id == "ak47" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.ak47", "com.dordelix.dblocks4.ak47", PurchaseItemType.Item, 0, "ak47" );
        }
        if ( p_general_product_id == "sniper" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.sniper", "com.dordelix.dblocks4.sniper", PurchaseItemType.Item, 0, "sniper" );
        }
        if ( p_general_product_id == "famas" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.famas", "com.dordelix.dblocks4.famas", PurchaseItemType.Item, 0, "famas" );
        }
        if ( p_general_product_id == "p90" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.p90", "com.dordelix.dblocks4.p90", PurchaseItemType.Item, 0, "p90" );
        }
        if ( p_general_product_id == "sentry" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.sentry", "com.dordelix.dblocks4.sentry", PurchaseItemType.Item, 0, "sentry" );
        }
        if ( p_general_product_id == "axe" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.axe", "com.dordelix.dblocks4.axe", PurchaseItemType.Item, 0, "axe" );
        }
        if ( p_general_product_id == "gl" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.gl", "com.dordelix.dblocks4.gl", PurchaseItemType.Item, 0, "gl" );
        }
		if ( p_general_product_id == "minigun" ) {
			return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.minigun", "com.dordelix.dblocks4.minigun", PurchaseItemType.Item, 0, "minigun" );
		}

        if ( p_general_product_id == "ar12" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.ar12", "com.dordelix.dblocks4.ar12", PurchaseItemType.Item, 0, "ar12" );
        }
        if ( p_general_product_id == "arwill" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.arwill", "com.dordelix.dblocks4.arwill", PurchaseItemType.Item, 0, "arwill" );
        }

        if ( p_general_product_id == "m99sniper" ) {
            return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.m99sniper", "com.dordelix.dblocks4.m99sniper", PurchaseItemType.Item, 0, "m99sniper" );
        }
		if ( p_general_product_id == "smaw" ) {
			return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.smaw", "com.dordelix.dblocks4.smaw", PurchaseItemType.Item, 0, "smaw" );
		}
		if ( p_general_product_id == "firegun" ) {
			return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.firegun", "com.dordelix.dblocks4.firegun", PurchaseItemType.Item, 0, "firegun" );
		}
		if ( p_general_product_id == "g36" ) {
			return new LordevanPurchaseProduct( ProductType.NonConsumable, p_general_product_id, "com.dordelix.dblocks4.g36", "com.dordelix.dblocks4.g36", PurchaseItemType.Item, 0, "g36" );
		}

        // Callers have to handle this null, as init_products does.
        return null;
    }

    /// <summary>
    /// Adds each catalog product to the builder passed in, in array order, under its general id
    /// with its two store-specific ids. Returns that same builder so the call can be chained.
    /// </summary>
    public static ConfigurationBuilder init_products( ConfigurationBuilder p_builder ) {
        LordevanPurchaseProduct t_data;
        for ( int i = 0; i < PURCHASE_PRODUCTS.Length; i ++ ) {
            t_data = LordevanPurchaseProduct.get_data( PURCHASE_PRODUCTS[i] );
            // Skips any array entry that get_data does not recognize.
            if ( t_data != null ) {
                // The IDs map tells the purchasing system which store-specific id to use on each
                // platform, e.g. "g15000" becomes "com.dordelix.dblocks4.add15000g" on Google
                // Play.
                p_builder.AddProduct( t_data.general_product_id, t_data.product_type, new IDs() {
                    { t_data.apple_product_id, AppleAppStore.Name },
                    { t_data.google_product_id, GooglePlay.Name }
                } );
            }
        }
        return p_builder;
    }
	
	/// <summary>
	/// Builds the shop label for gem packs only; for example, gems 31500 gives "YOU GET 31500G".
	/// Items get an empty string.
	/// </summary>
	public string get_title_text() {
		if ( purchase_item_type == PurchaseItemType.Gem ) {
			string t_text = "YOU GET " + gems.ToString() + "G";
			return t_text;
		} else {
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Maps a gem amount onto one of six indices. Each bound sits a little above one pack size, so
	/// 15000 gives 6, 31500 gives 7, 49500 gives 8, 90000 gives 9 and 200000 gives 10, and anything
	/// above 210000 gives 11. Items have 0 gems, so they fall into the first branch and get 6.
	/// </summary>
	public int get_gem_sprite_index() {
		if ( gems <= 16000 ) {
			return 6;
		} else if ( gems <= 32000 ) {
			return 7;
		} else if ( gems <= 50000 ) {
			return 8;
		} else if ( gems <= 91000 ) {
			return 9;
		} else if ( gems <= 210000 ) {
			return 10;
		} else {
			return 11;
		}
	}
}
