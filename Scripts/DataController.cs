/*
 * Holds the player's saved settings, equipment and progress in static fields, filled from
 * FlexiDataManager by load_all_data. Any equipment slot that loads empty gets a starter item. That
 * item is written back with its matching "_buy" flag and raises FlexiDataManager.is_store_last.
 * After all slots are checked, a single exec_save_data call saves every default at once, and the
 * flag is cleared.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DataController : MonoBehaviour {

    // Previous Saved Data
    public static int data_best_score = 0;
    public static float data_sensi = 1.00f;
    public static int data_ad = 0;
    public static int data_control = 0;
    public static int data_iko = 0;

    public static ObscuredString data_head_equipment = string.Empty;
    public static string data_body_equipment = string.Empty;
    public static string data_foot_equipment = string.Empty;
    public static ObscuredString data_cloak_equipment = string.Empty;
    public static string data_weapon1_equipment = string.Empty;
    public static string data_weapon2_equipment = string.Empty;

    public static int data_sound = 1;
    public static int data_block_shadow = 1;

    public static ObscuredInt data_total_score = 0;
    public static ObscuredInt data_player_rank = 0;
    public static ObscuredInt data_total_zombies = 0;

    public static void load_all_data()
    {
        data_best_score = FlexiDataManager.road_int("data_best_score", 0);
        // The gem total is stored on FlexiDataManager, not in this class.
        FlexiDataManager.data_total_gems = FlexiDataManager.road_int("data_total_gems", 0);
        data_total_score = FlexiDataManager.road_int("data_total_score", 0);

        data_sensi = FlexiDataManager.road_float("data_sensi", 1.0f);
        data_ad = FlexiDataManager.road_int("data_ad", 0);
        data_control = FlexiDataManager.road_int("data_control", 0);
        data_sound = FlexiDataManager.road_int("data_sound", 1);
        data_block_shadow = FlexiDataManager.road_int("data_block_shadow", 1);

        data_head_equipment = FlexiDataManager.road_string("data_head_equipment");
        data_body_equipment = FlexiDataManager.road_string("data_body_equipment");
        data_foot_equipment = FlexiDataManager.road_string("data_foot_equipment");
        data_cloak_equipment = FlexiDataManager.road_string("data_cloak_equipment");
        data_weapon1_equipment = FlexiDataManager.road_string("data_weapon1_equipment");
        data_weapon2_equipment = FlexiDataManager.road_string("data_weapon2_equipment");

        // The cast puts an ObscuredString on both sides of the comparison; the body, foot and
        // weapon slots are plain strings and compare directly.
        if (data_head_equipment == (ObscuredString)string.Empty)
        {
            FlexiDataManager.write_data("data_head_equipment", "head1");
            FlexiDataManager.write_data("head1_buy", 1);
            data_head_equipment = "head1";

            // Any of the six slot branches can set this flag; the save at the end checks it once.
            FlexiDataManager.is_store_last = true;
        }
        if (data_body_equipment == string.Empty)
        {
            FlexiDataManager.write_data("data_body_equipment", "body1");
            FlexiDataManager.write_data("body1_buy", 1);
            data_body_equipment = "body1";

            FlexiDataManager.is_store_last = true;
        }
        if (data_foot_equipment == string.Empty)
        {
            FlexiDataManager.write_data("data_foot_equipment", "foot1");
            FlexiDataManager.write_data("foot1_buy", 1);
            data_foot_equipment = "foot1";

            FlexiDataManager.is_store_last = true;
        }
        if (data_cloak_equipment == (ObscuredString)string.Empty)
        {
            FlexiDataManager.write_data("data_cloak_equipment", "cloakNo");
            FlexiDataManager.write_data("cloakNo_buy", 1);
            data_cloak_equipment = "cloakNo";

            FlexiDataManager.is_store_last = true;
        }

        if (data_weapon1_equipment == string.Empty)
        {
            FlexiDataManager.write_data("data_weapon1_equipment", "mp5");
            FlexiDataManager.write_data("mp5_buy", 1);
            data_weapon1_equipment = "mp5";

            FlexiDataManager.is_store_last = true;
        }

        // Both weapon slots default to "mp5". When both are empty, "mp5_buy" is written twice with
        // the same value.
        if (data_weapon2_equipment == string.Empty)
        {
            FlexiDataManager.write_data("data_weapon2_equipment", "mp5");
            FlexiDataManager.write_data("mp5_buy", 1);
            data_weapon2_equipment = "mp5";

            FlexiDataManager.is_store_last = true;
        }

        // Rank defaults to 1 and the zombie count to 0 when nothing is saved. Neither writes a
        // default back.
        data_player_rank = FlexiDataManager.road_int("data_player_rank", 1);
        data_total_zombies = FlexiDataManager.road_int("data_total_zombies", 0);

        // A save happens only when a default was written, so a normal load does no write; the flag
        // is left false afterward.
        if (FlexiDataManager.is_store_last)
        {
            FlexiDataManager.exec_save_data();
            FlexiDataManager.is_store_last = false;
        }
    }
}
