// The start's scene table: the adventure scenes (ugui_adventure, fm_file_menu), the objects each holds as its scene file would.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void AddAdventure()
        {
            s_Table["ugui_adventure"] = UguiAdventure;
            s_Table["fm_file_menu"] = FmFileMenu;
        }

        // The adventure map menu: folders holding a header.fhd, listed with their screenshots; a new-map form;
        // play, edit and delete of the chosen map. Rows find their controller by the name "MenuController".
        static void UguiAdventure()
        {
            // the player's data folder, where the maps live, exists in an installed player even with no maps
            Add<FlexiSystemSetup>("FlexiSystemSetup");

            GameObject controller = Obj("MenuController", null, typeof(GenerateTerrainParams));
            // the menu's terrain settings for new maps: plan objects (trees, rocks, towers), the pixel-map town and the dungeon
            TerrainParams terrain = controller.GetComponent<GenerateTerrainParams>().terrain_params;
            terrain.is_put_plan_objs = terrain.is_generate_tree = terrain.is_generate_rock = terrain.is_generate_watch_tower = true;
            terrain.is_put_obj_by_pixel = terrain.is_pro_dungeon = true;
            ugui_adventure_ui ui = controller.AddComponent<ugui_adventure_ui>();
            ui.contents_map = Add<contents_adv_map>("contents_map").gameObject;
            ui.entry_map_prefab = Row<entry_adv_map>("entry_adv_map").gameObject;
            ui.entry_no_map_prefab = Prefab("entry_no_map");

            // the new-map form: the map's name (its folder; the field starts with "new_map", as the start types no
            // text) and play (key 1) or edit (key 2)
            ui.input_new_map = Add<ui_comp_input>("input_new_map");
            Obj("InputField", ui.input_new_map.transform, typeof(InputField)).GetComponent<InputField>().text = "new_map";
            ui.game_mode_type = Add<ui_comp_dic>("game_mode_type");
            ui.game_mode_type.keys = new[] { 1, 2 };
            ui.game_mode_type.toggles = new[] { Add<Toggle>("toggle_play", ui.game_mode_type.transform), Add<Toggle>("toggle_edit", ui.game_mode_type.transform) };
            ui.game_mode_type.toggles[0].isOn = true;
            ui.tab_toggle_new = Add<Toggle>("tab_new");

            // the delete dialog's buttons call MenuController.delete_map / hide_dialog_delete
            ui.dialog_delete_obj = Obj("dialog_delete");
            ui.dialog_delete_obj.SetActive(false);
            ui.dialog_error_obj = Blank(Add<flexi_dialog_error>("dialog_error")).gameObject;
            ui.dialog_error_obj.SetActive(false);
        }

        // The map editor's file menu: the user's .fm maps (built-in ones left out); a new-map form with the field
        // size and an optional base map; test play, edit and delete (asked through the yes/no dialog).
        static void FmFileMenu()
        {
            Add<FlexiSystemSetup>("FlexiSystemSetup");
            MenuDialogs("FlexiDialogManager", "dialog_yes_no", "dialog_yes");

            GameObject controller = Obj("MenuController", null, typeof(GenerateTerrainParams));
            FlexiMapEdit edit = controller.AddComponent<FlexiMapEdit>();
            edit.contents_map = Add<contents_adv_map>("contents_map").gameObject;
            edit.entry_map_prefab = Row<EntryMapEdit>("entry_map_edit").gameObject;
            edit.entry_no_map_prefab = Prefab("entry_no_map");
            edit.input_field_new_map = Add<InputField>("input_field_new_map");
            edit.input_field_new_map.text = "new_map"; // the name field's starting text, as in ugui_adventure
            edit.tab_toggle_new = Add<Toggle>("tab_new");
            edit.base_map_select = Obj("base_map_select");
            Blank(edit);
        }
    }
}
