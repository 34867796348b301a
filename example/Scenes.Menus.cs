// The start's scene table: the menus scenes (menu_home, menu_player_name, menu_map, menu_stage_select, loading, menu_setting, flexi_cinput, ugui_stats), the objects each holds as its scene file would.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        static void AddMenus()
        {
            s_Table["menu_home"] = MenuHome;
            s_Table["menu_player_name"] = MenuPlayerName;
            s_Table["menu_map"] = MenuMap;
            s_Table["menu_stage_select"] = MenuStageSelect;
            s_Table["loading"] = Loading;
            s_Table["menu_setting"] = MenuSetting;
            s_Table["flexi_cinput"] = FlexiCinput;
            s_Table["ugui_stats"] = UguiStats;
        }

        // Buttons call the handlers of "menu_controller" (hf_menu_controller), e.g. menu_controller.goto_menu_stage_select.
        static void MenuHome()
        {
            MenuBase();
            MenuDialogs();
            Add<hf_home_controller>("home_controller");
            Add<hf_menu_controller>("menu_controller");
            Add<FlexiActByRelease>("button_multiplayer").is_no_multiplayer_release_destroy = true;
        }

        // name_controller.set_name_and_go_next saves the text of "ugui_user_name_input".
        static void MenuPlayerName()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            Add<hf_player_name_controller>("name_controller");
            Add<InputField>("ugui_user_name_input");
        }

        // The world map: area_<group>.push_button zooms into a group, location_<stage>.push_button opens its levels,
        // panel_description.goto_stage plays the chosen level; location_classic opens the stage carousel.
        static void MenuMap()
        {
            MenuBase();
            MenuDialogs();
            // The item shop panel (menu_map.open_shop_panel) with the prefabs and icons it and the map markers take.
            ItemShop(Add<flexi_prefab_manager>("prefab_manager"));

            LevelManager();

            // The map object also takes the SendMessage calls goto_menu_adventure and goto_multiplayer_menu.
            GameObject mapObj = Obj("menu_map");
            FlexiMenuMap map = mapObj.AddComponent<FlexiMenuMap>();
            mapObj.AddComponent<hf_menu_controller>();
            map.map_scroll_rect = Add<ScrollRect>("map_scroll");
            map.main_map_image_obj = Obj("map_image", Obj("map_scale", map.map_scroll_rect.transform).transform);
            map.button_zoom_back = Obj("button_zoom_back");

            FlexiMapDescriptionUI description = Add<FlexiMapDescriptionUI>("panel_description");
            description.contents_obj = Obj("level_list", description.transform, typeof(contents_adv_map));
            EntryStageLevel entry = Add<EntryStageLevel>("entry_stage_level");
            entry.highlight_obj = Obj("highlight", entry.transform);
            entry.highlight_obj.SetActive(false);
            description.entry_prefab = AsPrefab(entry);
            Blank(description).gameObject.SetActive(false);
            map._panel_description_comp = description;

            map._panel_stage_select_comp = Blank(Add<FlexiStageSelectUI>("panel_stage_select"));
            map._panel_stage_select_comp.gameObject.SetActive(false);
            Blank(map);

            // Five groups of five base stages; group 1 is open, each later group needs a higher rank.
            Transform image = map.main_map_image_obj.transform;
            for (int g = 0; g < 5; g++)
            {
                Location("area_" + (g + 1), image, LocationType.main_location, 1, g + 1, 0, null).zoom_h_pos = 0.3f + 0.1f * g;
                for (int s = 0; s < 5; s++)
                {
                    string stage = GameStage.BASE_STAGES[g * 5 + s];
                    Location("location_" + stage, image, LocationType.area_location, 2, g + 1, g * 5, stage);
                }
            }
            Location("location_adventure", image, LocationType.adventure, 1, 0, 0, null).gameObject.AddComponent<FlexiActByRelease>().is_no_adventure_mode_release_destroy = true;
            Location("location_classic", image, LocationType.classic_mode, 1, 0, 0, null);
            Location("location_multiplayer", image, LocationType.multiplayer_mode, 1, 0, 0, null).gameObject.AddComponent<FlexiActByRelease>().is_no_multiplayer_release_destroy = true;
            Location("location_ghq", image, LocationType.human_base, 1, 0, 0, null).gameObject.AddComponent<FlexiActByRelease>().is_no_human_base_mode_release_destroy = true;
        }

        // The classic mode's carousel: stage_select.select_next_map / select_pre_map, then stage_select.start_game.
        static void MenuStageSelect()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            Blank(Add<FlexiStageSelectUI>("stage_select"));
        }

        // Clears the previous scene's statics and goes on to the game scene; the menu music stays behind.
        static void Loading()
        {
            Add<FlexiMemoryManager>("memory_manager");
            Add<flexi_destroy_specific_obj>("destroy_menu_bgm").destroy_obj_name = "menu_BGM_audio(Clone)";
        }

        // The options screen (options_ui: tabs and entries built from the widget prefabs) and the older setting
        // controller (setting_controller.toggle_sound ...), with the on-screen controls they lay out.
        static void MenuSetting()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            flexi_prefab_manager prefabs = Add<flexi_prefab_manager>("prefab_manager");
            prefabs.gui_prefabs = new GameObject[14];
            prefabs.gui_prefabs[7] = AsPrefab(Add<FlexiComOnOff>("entry_on_off"));
            prefabs.gui_prefabs[8] = AsPrefab(Add<FlexiComSlider>("entry_slider"));
            FlexiComTextInput text_input = Blank(Add<FlexiComTextInput>("entry_text_input"));
            text_input.input_field.onEndEdit.AddListener(text_input.EndEdit);
            prefabs.gui_prefabs[9] = AsPrefab(text_input);
            prefabs.gui_prefabs[10] = AsPrefab(Add<FlexiComSelect>("entry_select"));
            prefabs.gui_prefabs[11] = AsPrefab(Add<FlexiComTabButton>("tab_button"));
            prefabs.gui_prefabs[12] = AsPrefab(Add<FlexiComLabel>("entry_label"));
            prefabs.gui_prefabs[13] = AsPrefab(Add<FlexiComButton>("entry_button"));

            // The on-screen controls shown while laying them out; left out where they are hidden (desktop).
            MobileMove mobile = Add<MobileMove>("mobile_move");
            mobile.joystick_obj = Obj("joystick", mobile.transform);
            mobile.dpad_obj = Obj("dpad", mobile.transform);
            mobile.gameObject.AddComponent<flexi_destroy_force_mobile>();
            FlexiZoomButton aim = Add<FlexiZoomButton>("aim_button");

            FlexiOptionsUI options = Add<FlexiOptionsUI>("options_ui");
            options.contents_tab_button = Obj("tab_buttons", options.transform).transform;
            options.contents_general_grid = Obj("general_grid", options.transform).transform;
            options.aim_button_comp = aim;

            FlexiSettingController setting = Add<FlexiSettingController>("setting_controller");
            setting.control_button_label = Obj("control_button_label", setting.transform, typeof(Text));
            setting.control_size_slider_obj = Obj("control_size_slider", setting.transform, typeof(Slider));
            setting.sound_button_label = Obj("sound_button_label", setting.transform, typeof(Text));
            setting.slider_obj = Obj("sensitivity_slider", setting.transform, typeof(Slider));
            setting.block_shadow_label = Obj("block_shadow_label", setting.transform, typeof(Text));
            setting.aim_button_comp = aim;
            Blank(setting);
        }

        // Key bindings (cInput): the bindings are set and the key menu opened; menu_controller.goto_setting goes back.
        static void FlexiCinput()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            GameObject cinput = Obj("cinput", null, typeof(flexi_cinput));
            Blank(cinput.AddComponent<flexi_cinput_options>());
        }

        // The stats screen: overview, weapon kills and achievements as rows, three tab toggles in one group;
        // menu_controller.back_from_stats goes back.
        static void UguiStats()
        {
            MenuBase();
            Add<hf_menu_controller>("menu_controller");
            flexi_stats_ui stats = Add<flexi_stats_ui>("stats_ui");
            stats.contents_overview = Obj("contents_overview", stats.transform);
            stats.contents_weapons = Obj("contents_weapons", stats.transform);
            stats.contents_achivements = Obj("contents_achivements", stats.transform);
            stats.entry_overview_prefab = AsPrefab(Add<entry_overview>("entry_overview"));
            entry_overview header = Add<entry_overview>("entry_overview_header");
            header.key_obj = Add<Text>("key", header.transform);
            stats.entry_overview_header_prefab = Host.MakePrefab(header.gameObject);
            stats.entry_weapon_prefab = AsPrefab(Add<EntryWeapons>("entry_weapon"));
            EntryAchievement achievement = Add<EntryAchievement>("entry_achivement");
            achievement.achieve_color = Color.yellow;
            stats.entry_achivement_prefab = AsPrefab(achievement);

            ToggleGroup tabs = Add<ToggleGroup>("tabs");
            foreach (string tab in new[] { "tab_overview", "tab_weapons", "tab_achivements" })
                Obj(tab, tabs.transform, typeof(Toggle), typeof(auto_toggle_set)).GetComponent<auto_toggle_set>().toggle_group_obj = tabs;
        }

        // ---------- what every menu scene holds ----------

        // The platform setup, the menu sounds, the menu music (one copy kept across scenes) and the fade overlay.
        static void MenuBase()
        {
            Add<FlexiSystemSetup>("system_setup");
            Obj("se_manager", null, typeof(AudioSource)).AddComponent<FlexiSeManager>().menu_sounds = new[] { Resources.Load<AudioClip>("menu_tap") };
            GameObject music = Prefab("menu_BGM_audio", typeof(AudioSource), typeof(FlexiMenuBgmManager), typeof(flexi_dont_destroy_on_load), typeof(flexi_destroy_dedicated));
            music.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("menu_bgm");
            music.GetComponent<AudioSource>().loop = true;
            Add<flexi_bgm_manager>("bgm_manager").audio_obj = music;
            Obj("transition", null, typeof(Animator), typeof(CanvasGroup), typeof(FlexiTransition));
        }

        // The two dialogs of FlexiDialogManager.SP (hidden until shown): yes_dialog.push_yes, yes_no_dialog.push_yes / push_no
        // (fm_file_menu names them otherwise).
        static void MenuDialogs(string manager = "dialog_manager", string yes_no = "yes_no_dialog", string yes = "yes_dialog")
        {
            FlexiDialogManager dialogs = Add<FlexiDialogManager>(manager);
            dialogs.yes_no_dialog = Blank(Add<ui_dialog_yes_no>(yes_no, dialogs.transform));
            dialogs.yes_dialog = Blank(Add<ui_dialog_yes_no>(yes, dialogs.transform));
            dialogs.yes_no_dialog.gameObject.SetActive(false);
            dialogs.yes_dialog.gameObject.SetActive(false);
        }

        // The level (XP) panels: the PvE, PvP and in-game level and the level-up message (hidden until a level up),
        // on one canvas kept across scenes; a scene the game starts in builds it, later scenes keep the first.
        static void LevelManager()
        {
            if (GameObject.Find("level_manager") != null) return;
            FlexiLevelManager levels = Obj("level_manager", null, typeof(Canvas), typeof(flexi_dont_destroy_on_load)).AddComponent<FlexiLevelManager>();
            levels.pve_level_ui = Blank(Add<FlexiLevelUI>("pve_level", levels.transform));
            levels.pvp_level_ui = Blank(Add<FlexiLevelUI>("pvp_level", levels.transform));
            levels.ingame_level_ui = Blank(Add<FlexiLevelUI>("ingame_level", levels.transform));
            levels.message_level_up = Obj("message_level_up", levels.transform, typeof(hf_auto_inactive));
            levels.message_level_up.SetActive(false);
        }

        // A text entry's field ends its edit into on_end_edit, as the prefab joins them; a copy's field calls the copy.
        static void EndEdit(this FlexiComTextInput input, string text)
        {
            input.on_end_edit();
        }

        // A row or widget prefab: its plain UI fields filled, then kept out of the scene.
        static GameObject AsPrefab(Component component)
        {
            return Host.MakePrefab(Blank(component).gameObject);
        }

        // A marker on the world map (a UI button: it has a RectTransform).
        static FlexiMapLocation Location(string name, Transform parent, LocationType type, int level, int group, int rank, string stage)
        {
            FlexiMapLocation location = Obj(name, parent, typeof(RectTransform)).AddComponent<FlexiMapLocation>();
            location.location_type = type;
            location.location_level = level;
            location.location_group_id = group;
            location.required_rank = rank;
            location.stage_name = stage ?? string.Empty;
            location.highlight_effect = Obj("highlight", location.transform);
            return Blank(location);
        }
    }
}
