/*
 * Builds a shop item's stat panel. set_info clears two UI containers, then adds stat rows to
 * contents_root and upgrade rows to contents_root_upgrades in the same order, so row N of each
 * list belongs together. Which rows appear depends on icon_id: 1 shows a single defence row, 2
 * shows none, and any other value shows the full weapon set. While building upgrade rows, the
 * window caches each upgrade's level and cost in its fields. The buy_* methods spend those cached
 * values, so set_info must have run for the same item first.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiItemStatsWin : MonoBehaviour {
    /// <summary>
    /// Static handle assigned in Awake, so it holds whichever instance woke most recently.
    /// </summary>
    public static FlexiItemStatsWin SP;

    /// <summary>
    /// Item currently shown; refresh_info rebuilds the panel from it after a purchase.
    /// </summary>
    public ShopItem this_comp;

    public Text text_title;
    public GameObject contents_root;
    public GameObject prefab_entry;

    public GameObject contents_root_upgrades;
    public GameObject prefab_entry_upgrades;

    /// <summary>
    /// Level and cost of the damage upgrade: filled by set_entry_upgrade_damage and read by
    /// buy_damage. The mag-size and mags pairs below work the same way.
    /// </summary>
    private int damage_level ;
    private int damage_cost;
    
    private int mag_size_level;
    private int mag_size_cost;

    private int mags_level;
    private int mags_cost;

    void Awake() {
        SP = this;
    }

    public void set_info( ShopItem p_comp ) {
        this_comp = p_comp;

        text_title.text = p_comp.show_name;

        // Destroy is deferred to the end of the frame, so the old rows still exist briefly while
        // the new rows are appended after them.
        clear_lines();

        // For icon_id 1, the DEFENCE value comes from the same damage lookup used for weapons, and
        // its upgrade row is the damage upgrade.
        if ( p_comp.icon_id == 1 ) {
            // armor
            set_entry_and_info( "DEFENCE", ShopItem.GetWeaponDamage( p_comp.name ), 0 );
            set_entry_upgrade_damage( p_comp );


        } else if ( p_comp.icon_id == 2 ) {
            // sidearm
        } else {
            // main
            set_entry_and_info( "DAMAGE", ShopItem.GetWeaponDamage( p_comp.name ), 0 );
            set_entry_upgrade_damage( p_comp );

            // The first four weapon rows pass a gauge of 0; only the later rows compute a fill
            // from a 0 to 100 range.
            set_entry_and_info( "RATE", p_comp.init_fire_rate, 0 );
            set_entry_upgrade_rate( p_comp );
            
            set_entry_and_info( "MAG SIZE", ShopItem.GetWeaponMagSize( p_comp.name ),0 );
            set_entry_upgrade_mag_size( p_comp );
            
            set_entry_and_info( "MAGS", ShopItem.GetWeaponMags( p_comp.name ), 0 );
            set_entry_upgrade_mags( p_comp );

            // Accuracy, stability, range and reload have no upgrades, so each is paired with a NO
            // UPGRADE row (value -1) to keep both lists aligned.
            set_entry_and_info( "ACCURACY", ShopItem.GetShopItem( p_comp.name ).get_accuracy_for_disp(), get_gauge_amount( 0, 100, ShopItem.GetShopItem( p_comp.name ).get_accuracy_for_disp() ) );
            set_entry_upgrade( null, "NO UPGRADE", -1 );

            set_entry_and_info( "STABILITY", ShopItem.GetShopItem( p_comp.name ).get_stability_for_disp(), get_gauge_amount( 0, 100, ShopItem.GetShopItem( p_comp.name ).get_stability_for_disp() ) );
            set_entry_upgrade( null, "NO UPGRADE", -1 );
            
            set_entry_and_info( "RANGE", ShopItem.GetShopItem( p_comp.name ).get_shoot_range_for_disp(), get_gauge_amount( 0, 100, ShopItem.GetShopItem( p_comp.name ).get_shoot_range_for_disp() ) );
            set_entry_upgrade( null, "NO UPGRADE", -1 );
            
            // The value text is cast to int, while the gauge receives the value uncast.
            set_entry_and_info( "RELOAD", (int)ShopItem.GetShopItem( p_comp.name ).get_reload_time_for_disp(), get_gauge_amount( 0, 100, ShopItem.GetShopItem( p_comp.name ).get_reload_time_for_disp() ) );
            set_entry_upgrade( null, "NO UPGRADE", -1 );
        }
    }

    /// <summary>
    /// Rebuilds every row from this_comp, so new levels and costs show at once.
    /// </summary>
    private void refresh_info() {
        set_info( this_comp );
    }

    /// <summary>
    /// The int and float overloads only format the value with ToString before building the row.
    /// </summary>
    public  void set_entry_and_info( string p_name, int p_value, float p_gauge ) {
        set_entry_and_info( p_name, p_value.ToString(), p_gauge );
    }

    public  void set_entry_and_info( string p_name, float p_value, float p_gauge ) {
        set_entry_and_info( p_name, p_value.ToString(), p_gauge );
    }

    public void set_entry_and_info( string p_name, string p_value, float p_gauge ) {
        // Each stat row is a new prefab instance whose entry_item_data component receives the
        // label, text and gauge fill.
        GameObject l_entry_go = set_entry( contents_root, prefab_entry );
        
        entry_item_data l_entry = l_entry_go.GetComponent<entry_item_data>();
        l_entry.set_info( p_name, p_value, p_gauge );
    }

    public GameObject set_entry( GameObject p_contents, GameObject p_entry_prefab ) {
        GameObject l_entry_go = Instantiate( p_entry_prefab, p_contents.transform.position, Quaternion.identity ) as GameObject;
        // Passing false keeps the prefab's local position, rotation and scale relative to the new
        // parent instead of preserving its world placement, which suits UI layout.
        l_entry_go.transform.SetParent( p_contents.transform, false/* this is the magic!*/);

        return ( l_entry_go );
    }

    /// <summary>
    /// Maps a value to a 0..1 fill as (current - min) / max, clamped. With min 0 and max 100, a
    /// value of 75 gives 0.75 and 130 gives 1.
    /// </summary>
    public static float get_gauge_amount( int p_min, int p_max, int p_current ) {
        return Mathf.Clamp01((float)( p_current - p_min ) / p_max );
    }

    public static float get_gauge_amount( float p_min, float p_max, float p_current ) {
        return Mathf.Clamp01((float)( p_current - p_min ) / p_max );
    }

    public void set_entry_upgrade_damage( ShopItem cur_weapon ) {
        // The level is read from saved data under the item name plus "_damage_level", defaulting
        // to 0. The cost grows linearly: cost_damage 100 at level 2 gives 100 × 3 = 300.
        damage_level = FlexiDataManager.road_int( cur_weapon.name + "_damage_level", 0 );
        damage_cost = cur_weapon.cost_damage * ( damage_level + 1 );

        // A computed cost of exactly 999999 shows a NO UPGRADE row instead of a buyable one.
        if ( damage_cost == 999999 ) {
            set_entry_upgrade( cur_weapon, "NO UPGRADE", -1 );
            
        } else {
            string l_value = "+" + cur_weapon.upd_damage.ToString();
            int l_cost = cur_weapon.cost_damage * ( damage_level + 1 );
            // The "damage" tag, the item, the +amount text and the cost are passed to
            // entry_item_upgrade.set_info.
            set_entry_upgrade( "damage", cur_weapon, l_value, l_cost );
        }
    }

    public void set_entry_upgrade_rate( ShopItem cur_weapon ) {
        // Fire rate has no upgrade; a placeholder row keeps the upgrade list aligned with the stat
        // list.
        set_entry_upgrade( cur_weapon, "NO UPGRADE", -1 );
    }

    public void set_entry_upgrade_mag_size( ShopItem cur_weapon ) {
        // Same pattern as damage, keyed by "_mag_size_level" and priced from cost_mag_size.
        mag_size_level = FlexiDataManager.road_int( cur_weapon.name + "_mag_size_level", 0 );
        mag_size_cost = cur_weapon.cost_mag_size * ( mag_size_level + 1 );
        if ( mag_size_cost == 999999 ) {
            set_entry_upgrade( cur_weapon, "NO UPGRADE", -1 );
            
        } else {
            string l_value = "+" + cur_weapon.upd_mag_size.ToString();
            int l_cost = cur_weapon.cost_mag_size * ( mag_size_level + 1 );
            set_entry_upgrade( "magsize", cur_weapon, l_value, l_cost );
        }
    }

    public void set_entry_upgrade_mags( ShopItem cur_weapon ) {
        // Same pattern, keyed by "_mags_level" and priced from cost_mags.
        mags_level = FlexiDataManager.road_int( cur_weapon.name + "_mags_level", 0 );
        mags_cost = cur_weapon.cost_mags * ( mags_level + 1 );
        if ( mags_cost == 999999 ) {
            set_entry_upgrade( cur_weapon, "NO UPGRADE", -1 );
            
        } else {
            string l_value = "+" + cur_weapon.upd_mags.ToString();
            int l_cost = cur_weapon.cost_mags * ( mags_level + 1 );
            set_entry_upgrade( "mags", cur_weapon, l_value, l_cost );
        }
    }

    /// <summary>
    /// Overload for placeholder rows, with an empty type tag; callers pass -1 as the value for NO
    /// UPGRADE rows.
    /// </summary>
    public void set_entry_upgrade( ShopItem p_comp, string p_name, int p_value ) {
        set_entry_upgrade( string.Empty, p_comp, p_name, p_value );
    }

    public void set_entry_upgrade( string p_type, ShopItem p_comp, string p_name, int p_value ) {
        GameObject l_entry_go = set_entry( contents_root_upgrades, prefab_entry_upgrades );
        
        entry_item_upgrade l_entry = l_entry_go.GetComponent<entry_item_upgrade>();
        l_entry.set_info( p_type, p_comp, p_name, p_value );
    }

    /// <summary>
    /// Empties both row containers before a rebuild.
    /// </summary>
    public void clear_lines() {
        foreach ( Transform n_chi in contents_root.transform ) {
            Destroy( n_chi.gameObject );
        }

        foreach ( Transform n_chi in contents_root_upgrades.transform ) {
            Destroy( n_chi.gameObject );
        }
    }

    public void buy_damage( ShopItem cur_weapon ) {
        // Uses the cost cached by the last set_info. Gems are checked before ownership, so a
        // player short of gems gets only a log message and no dialog.
        if ( FlexiDataManager.data_total_gems < damage_cost ) {
            Debug.Log( "Not enough gems" );
            return ; 
        }

        if ( ! cur_weapon.is_own_this() ) {
            Debug.Log( "you dont have this item yet." );
            FlexiDialogManager.SP.yes_dialog.set_info_and_show( "You don't have this item yet.", "OK" );
            return;
        }

        // Gems are deducted and written before the level changes; exec_save_data is called after
        // both writes.
        FlexiDataManager.data_total_gems -= ( damage_cost );
        FlexiDataManager.write_data( "data_total_gems", FlexiDataManager.data_total_gems );

        // The next set_info reads this new level, so the price rises: at cost_damage 100,
        // successive purchases cost 100, 200, then 300.
        damage_level ++;
        FlexiDataManager.write_data( cur_weapon.name + "_damage_level", damage_level );

        // Rebuilding here also recomputes damage_cost for the next purchase.
        refresh_info();

        FlexiItemShopUI.SP.refresh_current_gem();

        string l_type;

        // The label for the item popup is DAMAGE for weapons and DEFENCE otherwise.
        if ( cur_weapon.is_weapon() ) {
            l_type = "DAMAGE";
        } else {
            l_type = "DEFENCE";
        }

        FlexiGetItemsManager.SP.get_item_custom( cur_weapon.name, "+" + cur_weapon.upd_damage.ToString(), l_type );
        FlexiDataManager.exec_save_data();
    }

    /// <summary>
    /// Same flow as buy_damage, spending the cached mag_size_cost.
    /// </summary>
    public void buy_mag_size( ShopItem cur_weapon ) {
        if ( FlexiDataManager.data_total_gems < mag_size_cost ) {
            Debug.Log( "Not enough gems" );
            return ; 
        }

        if ( ! cur_weapon.is_own_this() ) {
            Debug.Log( "you dont have this item yet." );
            FlexiDialogManager.SP.yes_dialog.set_info_and_show( "You don't have this item yet.", "OK" );
            return;
        }

        FlexiDataManager.data_total_gems -= ( mag_size_cost );
        FlexiDataManager.write_data( "data_total_gems", FlexiDataManager.data_total_gems );

        mag_size_level ++;
        FlexiDataManager.write_data( cur_weapon.name + "_mag_size_level", mag_size_level );

        refresh_info();

        FlexiItemShopUI.SP.refresh_current_gem();

        FlexiGetItemsManager.SP.get_item_custom( cur_weapon.name, "+" + cur_weapon.upd_mag_size.ToString(), "MAG SIZE" );
        FlexiDataManager.exec_save_data();
    }

    /// <summary>
    /// Same flow as buy_damage, spending the cached mags_cost.
    /// </summary>
    public void buy_mags( ShopItem cur_weapon ) {
        if ( FlexiDataManager.data_total_gems < mags_cost ) {
            Debug.Log( "Not enough gems" );
            return ; 
        }

        if ( ! cur_weapon.is_own_this() ) {
            Debug.Log( "you dont have this item yet." );
            FlexiDialogManager.SP.yes_dialog.set_info_and_show( "You don't have this item yet.", "OK" );
            return;
        }

        FlexiDataManager.data_total_gems -= ( mags_cost );
        FlexiDataManager.write_data( "data_total_gems", FlexiDataManager.data_total_gems );

        mags_level ++;
        FlexiDataManager.write_data( cur_weapon.name + "_mags_level", mags_level );

        refresh_info();

        FlexiItemShopUI.SP.refresh_current_gem();

        FlexiGetItemsManager.SP.get_item_custom( cur_weapon.name, "+" + cur_weapon.upd_mags.ToString(), "MAGS" );
        FlexiDataManager.exec_save_data();
    }
}
