/*
 * Holds the local player's inventory: paged item slots (32 per page, max_slot_page pages), eight
 * weapon slots, and an eight-slot backup used while riding a titan. Ids and counts are stored as
 * ObscuredShort and cast to short for comparison and saving, and zero marks an empty slot.
 * load_slots clears the slots and refills them from saved positions, owned weapons and block lists
 * chosen by the edit and admin flags. Every addition goes through add_item_to_slot, which fills
 * matching stacks before empty slots. UI slot ids are turned into array indices by the get/set
 * helpers, and change_to_titan_weapons must be paired with back_to_player_weapons, which restores
 * what the first call backed up.
 */
using UnityEngine;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;



public class UserPlayer
{
    /// <summary>
    /// UI slot ids at or above this value address weapon_slots, so id 100 is weapon index 0. Lower
    /// ids are item slots on the current page.
    /// </summary>
    public const int WEAPON_SLOT_OFFSET = 100;

    public static UserPlayer local_player;
    /// <summary>
    /// Stack size given to each block added by load_slots_from_array. Because it is static, each
    /// constructor call resets it: 500 in admin or edit mode, 20 otherwise.
    /// </summary>
    public static int init_item_nums;
    public static int current_set_block = 1;
    public static int current_cursor_index = 1;//1original.2axe3ring4hook
    /// <summary>
    /// -1 means nothing is selected. Otherwise it holds the UI slot id picked first for a swap,
    /// which trash_item also uses.
    /// </summary>
    public static int current_selected_slot = -1;
    /// <summary>
    /// The constructor reads this to size the item arrays, and it also bounds paging in
    /// go_next_item_page.
    /// </summary>
    public static int max_slot_page = 3;
    /// <summary>
    /// Per-slot stack cap. add_item_to_existing_slot carries any excess on to further slots.
    /// </summary>
    public static int SLOT_MAX_AMOUNT = 500;

    /// <summary>
    /// Zero-based item page. Item slot id n maps to item_slots[n + page * 32].
    /// </summary>
    public int item_slot_page_index;
    /// <summary>
    /// Cursor index saved on boarding a titan so that it can be restored on leaving.
    /// </summary>
    public int pre_ride_weapon;
    public ObscuredShort[] item_slots;
    public ObscuredShort[] item_slots_num;
    public ObscuredShort[] weapon_slots;
    public ObscuredShort[] weapon_slots_num;
    /// <summary>
    /// Backup of the player's own weapon slots while the titan's weapons replace them.
    /// </summary>
    public ObscuredShort[] cash_weapon_slots;
    public ObscuredShort[] cash_weapon_slots_num;

    /// <summary>
    /// Sizes the item arrays at 32 per page (96 with 3 pages) and the weapon arrays at 8, then
    /// zeroes every slot.
    /// </summary>
    public UserPlayer()
    {
        item_slot_page_index = 0;
        item_slots = new ObscuredShort[32 * max_slot_page];
        item_slots_num = new ObscuredShort[32 * max_slot_page];
        weapon_slots = new ObscuredShort[8];
        weapon_slots_num = new ObscuredShort[8];
        cash_weapon_slots = new ObscuredShort[8];
        cash_weapon_slots_num = new ObscuredShort[8];

        if (FmStatSharp.is_admin || FmStatSharp.is_edit_mode)
        {
            init_item_nums = 500;
        }
        else
        {
            init_item_nums = 20;
        }


        for (int i = 0; i < item_slots.Length; i++)
        {
            item_slots[i] = 0;
        }
        for (int i = 0; i < item_slots_num.Length; i++)
        {
            item_slots_num[i] = 0;
        }
        for (int i = 0; i < weapon_slots.Length; i++)
        {
            weapon_slots[i] = 0;
        }
        for (int i = 0; i < weapon_slots_num.Length; i++)
        {
            weapon_slots_num[i] = 0;
        }

        for (int i = 0; i < cash_weapon_slots.Length; i++)
        {
            cash_weapon_slots[i] = 0;
        }
        for (int i = 0; i < cash_weapon_slots_num.Length; i++)
        {
            cash_weapon_slots_num[i] = 0;
        }
    }


    //general initialization of weapon and items slots

    public void load_slots()
    {

 
        // Clears weapon and item slots but not the cash backup, so loading always starts from
        // empty slots.
        for (int i = 0; i < weapon_slots.Length; i++)
        {
            weapon_slots[i] = 0;
            weapon_slots_num[i] = 0;
        }
        for (int i = 0; i < item_slots.Length; i++)
        {
            item_slots[i] = 0;
            item_slots_num[i] = 0;
        }

        // Order matters. Saved positions go first so they keep their indices, then the first
        // default list, then owned weapons not already placed, then the remaining defaults.
        if (FmStatSharp.is_edit_mode == false)
        {
            load_weapon_slot_pos();
            load_slots_from_array(flexi_block_util.SLOTS_DEFAULT_FIRST);
            load_weapons_from_data();
            load_slots_from_array(flexi_block_util.SLOTS_DEFAULT);
        }

        // Edit mode skips saved positions and owned weapons. A block id listed in several arrays
        // gets extra quantity on its existing stack rather than a second slot, until the cap is
        // reached.
        if (FmStatSharp.is_edit_mode)
        {
            load_slots_from_array(flexi_block_util.SLOTS_EDIT_MODE);

            if (FmStatSharp.is_no_multiplayer_release == false)
            {
                load_slots_from_array(flexi_block_util.SLOTS_MULTIPLAYER_ON);
            }
        }
        if (FmStatSharp.is_admin && FmStatSharp.is_edit_mode)
        {
            load_slots_from_array(flexi_block_util.SLOTS_ADMIN_EDIT);
        }

        if (FmStatSharp.is_admin)
        {
            load_slots_from_array(flexi_block_util.SLOTS_ADMIN);
        }

    }
    /// <summary>
    /// Adds init_item_nums of each block id through add_item_to_slot.
    /// </summary>
    private void load_slots_from_array(int[] p_array)
    {
        for (int i = 0; i < p_array.Length; i++)
        {
            add_item_to_slot(p_array[i], init_item_nums);
        }

    }
    /// <summary>
    /// Loading slots each weapons and items.
    /// </summary>
    private void load_weapon_slot_pos()
    {
        // A null result leaves the corresponding slots empty.
        short[] slots = FlexiDataManager.road_short_array("weapon_slots");
        if (slots != null)
        {
            load_slot_pos_by_array(slots, weapon_slots, weapon_slots_num);
        }
        short[] i_slots = FlexiDataManager.road_short_array("item_slots");
        if (i_slots != null)
        {
            load_slot_pos_by_array(i_slots, item_slots, item_slots_num);
        }
    }
    /// <summary>
    /// Copies only weapon ids, each to the index it was saved at, with count 1. The weapon must be
    /// owned and not already in a slot. Non-weapon ids in the saved array are ignored.
    /// </summary>
    private void load_slot_pos_by_array(short[] from_slots, ObscuredShort[] to_slots, ObscuredShort[] to_slots_num)
    {
        for (int i = 0; i < from_slots.Length; i++)
        {
            if (flexi_block_util.is_weapon(from_slots[i]))
            {
                ShopItem item = ShopItem.GetWeaponFromIconId(from_slots[i]);

                if (item != null && item.is_own_this() && is_item_exists(item.icon_id) == false)
                {
                    to_slots[i] = (ObscuredShort)from_slots[i];
                    to_slots_num[i] = (ObscuredShort)1;
                }
            }
        }
    }

    /// <summary>
    /// Saves the weapon and item slot positions.
    /// </summary>
    public void save_weapon_slot_pos()
    {
        // Only ids are stored, not counts; load_slot_pos_by_array restores each weapon with count
        // 1.
        FlexiDataManager.write_data("weapon_slots", obscure_to_short_array(weapon_slots));
        FlexiDataManager.write_data("item_slots", obscure_to_short_array(item_slots));
    }

    /// <summary>
    /// Builds a new plain short array of the same length, element by element.
    /// </summary>
    public static short[] obscure_to_short_array(ObscuredShort[] from_array)
    {
        short[] to_array = new short[from_array.Length];
        for (int i = 0; i < from_array.Length; i++)
        {
            to_array[i] = (short)from_array[i];
        }
        return to_array;
    }
    /// <summary>
    /// This function is loading each weapon separately.
    /// </summary>
    public void load_weapons_from_data()
    {
        // Adds each owned WEAPON1_ITEMS entry with count 1, skipping any already placed, such as
        // one restored from saved positions.
        for (int i = 0; i < ShopItem.WEAPON1_ITEMS.Length; i++)
        {
            ShopItem item = ShopItem.GetShopItem(ShopItem.WEAPON1_ITEMS[i]);
            if (item != null && item.is_own_this() && is_item_exists(item.icon_id) == false)
            {
                add_item_to_slot(item.icon_id, 1);
            }
        }
    }

    /// <summary>
    /// The id is reduced modulo 10000 before comparing, so 10025 and 25 match the same block. All
    /// item pages are searched, not just the current one.
    /// </summary>
    public bool is_item_exists(int bt)
    {
        int st = bt % 10000;
        for (int i = 0; i < weapon_slots.Length; i++)
        {
            if ((short)weapon_slots[i] == (short)st)
            {
                return true;
            }
        }
        for (int i = 0; i < item_slots.Length; i++)
        {
            if ((short)item_slots[i] == (short)st)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adding item to weapon or item slot.
    /// </summary>
    public void add_item_to_slot(int bt, int p_amount = 1)
    {
        if (p_amount <= 0) return;

        int st = bt % 10000; //canonicalizing block_id
        // Four passes run in turn: matching weapon stacks, matching item stacks, empty weapon
        // slots, then empty item slots, each receiving what the last could not place. Weapon slots
        // are skipped while riding a titan, as they then hold the titan's weapons. Anything left
        // after the final pass is dropped.
        if (vp_FPSPlayer.SP.is_riding_titan == false)
        {
            p_amount = add_item_to_existing_slot(weapon_slots, weapon_slots_num, st, p_amount, false);
            if (p_amount <= 0) return;
        }

        p_amount = add_item_to_existing_slot(item_slots, item_slots_num, st, p_amount, false);
        if (p_amount <= 0) return;

        if (vp_FPSPlayer.SP.is_riding_titan == false)
        {
            p_amount = add_item_to_existing_slot(weapon_slots, weapon_slots_num, st, p_amount, true);
            if (p_amount <= 0) return;
        }

        p_amount = add_item_to_existing_slot(item_slots, item_slots_num, st, p_amount, true);
    }


    /// <param name="set_to_empty">if it is false,add item only in same item kind ,if it is true,only in empty slot</param>
    /// <returns>The part that add_item_to slot can't add.If there is all added,this method return 0</returns>
    private int add_item_to_existing_slot(ObscuredShort[] p_slots, ObscuredShort[] p_slots_num
        , int btype, int p_amount, bool set_to_empty)
    {
        {

            int amount_enabled_add;
            for (int i = 0; i < p_slots.Length; i++)
            {
                // The first mode only accepts slots already holding this block; the second only
                // accepts empty ones.
                if ((set_to_empty == false && (short)p_slots[i] == (short)btype)
                           || (set_to_empty == true && (short)p_slots[i] == 0))
                {
                    // Writing the id is what claims an empty slot in the second mode.
                    p_slots[i] = (ObscuredShort)(short)btype;
                    // Room left in this slot. Example: with count 480 and 50 to add, room is 20,
                    // so the slot becomes 500 and 30 carry on to later slots.
                    amount_enabled_add = (SLOT_MAX_AMOUNT) - (short)p_slots_num[i];
                    if (p_amount <= amount_enabled_add)
                    {
                        p_slots_num[i] = (ObscuredShort)((short)p_slots_num[i] + (short)p_amount);
                        p_amount = 0;
                        return p_amount;
                    }
                    else
                    {
                        p_slots_num[i] = (ObscuredShort)(SLOT_MAX_AMOUNT);
                        p_amount -= amount_enabled_add;
                    }
                }
            }
        }
        // Nonzero only when every eligible slot filled up.
        return p_amount;
    }



    public void on_slot_button2(entry_inventry_item button_comp)
    {

        // Outside slot editing, a press selects a weapon; weapon id 100 becomes weapon number 1
        // through slot_id - 99, so weapon numbers are 1-based.
        if (FmStatSharp.is_item_slots_disp == false)
        {
            if ((short)weapon_slots[button_comp.slot_id - WEAPON_SLOT_OFFSET] == 0)
            {
                return; //In case empty slot.
            }
            vp_FPSPlayer.SP.set_current_weapon(button_comp.slot_id - 99);
            return;
        }

        //editting slots
        if (button_comp.slot_id >= WEAPON_SLOT_OFFSET && vp_FPSPlayer.SP.is_vehicle_weapon_mode())
        {
            Debug.Log("Riding vehicle you cant change slots");
            return;
        }

        // The first press records the slot and shows the cursor, and the second press swaps ids
        // and counts between the two slots.
        if (current_selected_slot == -1)
        {
            //select the slot
            ugui_ingame_menu.SP.set_cursor(button_comp.slot_id);
            current_selected_slot = button_comp.slot_id;
            ugui_ingame_menu.SP.show_cancel_button();
        }
        else
        {
            //previously selected one and new selected are switching block infomations.
            int buff_id = get_item_id(button_comp.slot_id);
            int buff_num = get_item_num(button_comp.slot_id);
            set_item_id(button_comp.slot_id, get_item_id(current_selected_slot));
            set_item_id(current_selected_slot, (short)buff_id);
            set_item_num(button_comp.slot_id, get_item_num(current_selected_slot));
            set_item_num(current_selected_slot, (short)buff_num);
            // Reapplies the current weapon so a swapped weapon slot takes effect.
            vp_FPSPlayer.SP.set_current_weapon(current_cursor_index);

            current_selected_slot = -1;
            ugui_ingame_menu.SP.hide_cancel_button();
            ugui_ingame_menu.SP.hide_select_cursor();
            FlexiGameController.SP.refresh_slots();
        }

    }



    public void change_to_titan_weapons(TitanController p_comp)
    {
        //We need temporary player weapons.
        //We need weapon new ammo and stockammo values saved to local.
        for (int i = 0; i < 8; i++)
        {
            // The backup must be taken before the titan's weapons overwrite weapon_slots.
            cash_weapon_slots[i] = weapon_slots[i];
            cash_weapon_slots_num[i] = weapon_slots_num[i];
        }
        for (int i = 0; i < 8; i++)
        {
            weapon_slots[i] = (ObscuredShort)(short)p_comp.weapon_slots[i];
            weapon_slots_num[i] = (ObscuredShort)(short)p_comp.weapon_slots_num[i];
            if ((short)weapon_slots[i] != 0)
            {
                // The titan's per-slot current and stock ammo are pushed into the shared shooter
                // components for those weapons.
                vp_FPSShooter shooter_comp = ShopItem.get_shooter_comp_from_block_id((short)weapon_slots[i]);
                shooter_comp.m_AmmoCount = (ObscuredInt)p_comp.weapon_slots_current_ammos[i];
                shooter_comp.stock_ammo_count = (ObscuredInt)p_comp.weapon_slots_stock_ammos[i];
            }
        }
        FlexiGameController.SP.refresh_slots();
        // Records the current cursor and switches to weapon 4.
        set_weapon_and_cash();
    }

    /// <summary>
    /// Writes the weapon slots and shooter ammo back to the titan so its state carries over to the
    /// next ride, then restores the backup and the pre-ride weapon.
    /// </summary>
    public void back_to_player_weapons(TitanController p_comp)
    {
        for (int i = 0; i < 8; i++)
        {
            p_comp.weapon_slots[i] = (short)weapon_slots[i];
            p_comp.weapon_slots_num[i] = (short)weapon_slots_num[i];
            if (p_comp.weapon_slots[i] != 0)
            {
                vp_FPSShooter shooter_comp = ShopItem.get_shooter_comp_from_block_id(p_comp.weapon_slots[i]);
                p_comp.weapon_slots_current_ammos[i] = shooter_comp.m_AmmoCount;
                p_comp.weapon_slots_stock_ammos[i] = shooter_comp.stock_ammo_count;
            }
        }
        for (int i = 0; i < 8; i++)
        {
            weapon_slots[i] = cash_weapon_slots[i];
            weapon_slots_num[i] = cash_weapon_slots_num[i];
        }
        FlexiGameController.SP.refresh_slots();
        set_weapon_from_cash();
    }

    /// <summary>
    /// Must run before set_weapon_from_cash, which reads pre_ride_weapon.
    /// </summary>
    public void set_weapon_and_cash()
    {
        pre_ride_weapon = current_cursor_index;
        vp_FPSPlayer.SP.set_current_weapon(4); //4is hook
    }
    public void set_weapon_from_cash()
    {
        vp_FPSPlayer.SP.set_current_weapon(pre_ride_weapon);
    }



    /// <summary>
    /// Sets the selected slot's id and count to 0, the empty marker.
    /// </summary>
    public void trash_item()
    {
        set_item_id(current_selected_slot, 0);
        set_item_num(current_selected_slot, 0);
    }

    /// <summary>
    /// Example: item slot 5 on page 2 maps to index 69, and slot 103 maps to weapon index 3. Values
    /// are cast to short.
    /// </summary>
    private void set_item_id(int p_slot_id, int p_block_id)
    {
        if (p_slot_id >= WEAPON_SLOT_OFFSET)
        {
            weapon_slots[p_slot_id - WEAPON_SLOT_OFFSET] = (ObscuredShort)(short)p_block_id;
        }
        else
        {
            item_slots[p_slot_id + item_slot_page_index * 32] = (ObscuredShort)(short)p_block_id;
        }
    }

    private void set_item_num(int p_slot_id, int p_num)
    {
        if (p_slot_id >= WEAPON_SLOT_OFFSET)
        {
            weapon_slots_num[p_slot_id - WEAPON_SLOT_OFFSET] = (ObscuredShort)(short)p_num;
        }
        else
        {
            item_slots_num[p_slot_id + item_slot_page_index * 32] = (ObscuredShort)(short)p_num;
        }
    }

    /// <summary>
    /// Uses the same slot-id mapping as set_item_id.
    /// </summary>
    public int get_item_id(int p_slot_id)
    {
        if (p_slot_id >= WEAPON_SLOT_OFFSET)
        {
            return (short)weapon_slots[p_slot_id - WEAPON_SLOT_OFFSET];
        }
        else
        {
            return (short)item_slots[p_slot_id + item_slot_page_index * 32];
        }
    }
    public int get_item_num(int p_slot_id)
    {
        if (p_slot_id >= WEAPON_SLOT_OFFSET)
        {
            return (short)weapon_slots_num[p_slot_id - WEAPON_SLOT_OFFSET];
        }
        else
        {
            return (short)item_slots_num[p_slot_id + item_slot_page_index * 32];
        }

    }


    /// <summary>
    /// Wraps from the last page back to 0, so with 3 pages it goes 0, 1, 2, 0.
    /// </summary>
    public void go_next_item_page()
    {

        if (item_slot_page_index >= max_slot_page - 1)
        {
            item_slot_page_index = 0;
        }
        else
        {
            item_slot_page_index++;
        }
    }

    /// <summary>
    /// One-based label such as "2/3".
    /// </summary>
    public string get_item_page_text()
    {
        return new StringBuilder().Append(item_slot_page_index + 1)
        .Append("/")
        .Append(max_slot_page.ToString())
        .ToString();
    }


}
