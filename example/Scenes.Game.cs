// The start's scene table: the game scenes (flexitest), the objects each holds as its scene file would.
using System;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;

namespace Example
{
    public static partial class Scenes
    {
        static void AddGame()
        {
            // Registers Flexitest under the key flexitest in s_Table, beside the scenes
            // AddAdventure and AddDemo register. Flexitest builds its objects in one pass, top to
            // bottom, so any part that is read later by name or by field already exists when it is
            // wired.
            s_Table["flexitest"] = Flexitest;
        }

        // The game scene: the game controller (world, spawns, rules), the player with its cameras and weapons, the
        // HUD, the prefab tables and the path finder.
        static void Flexitest()
        {
            // System setup and input come before the HUD, just as the adventure scenes start with
            // FlexiSystemSetup.
            Add<FlexiSystemSetup>("FlexiSystemSetup");
            Add<flexi_cinput>("flexi_cinput");

            // ---------- HUD (built first: the player and the controllers find parts of it by name in Awake) ----------
            Transform ui = Obj("UI_zombie", null, typeof(Canvas)).transform;
            // The canvas root is tagged UI, and the HUD pieces below are parented under it through
            // the ui transform.
            ui.gameObject.tag = "UI";
            // the name tags and health bars of targets, pooled
            TargetService targets = Add<TargetService>("TargetService");
            // The order of the two indicator prefabs is fixed: index 0 is the HUD tag
            // (TargetIndicatorHud) and index 1 is the map marker (TargetIndicatorMap). Indicator
            // builds each one with its own component type.
            targets.IndicatorPrefabs = new GameObject[] { Indicator("indicator_hud", typeof(TargetIndicatorHud)), Indicator("indicator_map", typeof(TargetIndicatorMap)) };
            // An empty array rather than null, so any walk over the colors finds zero entries
            // instead of failing.
            targets.Colors = new TargetService.TargetColor[0];
            targets.damage_ind_parent = Obj("damage_ind_parent", ui);
            // The prefab is built in three steps: Prefab makes the object with DamageInd, Blank is
            // applied to that component, and its GameObject goes through Host.MakePrefab before
            // TargetService keeps the result.
            targets.prefab_damage_ind = Host.MakePrefab(Blank(Prefab("damage_ind", typeof(DamageInd)).GetComponent<DamageInd>()).gameObject);
            Add<ObjectPoolService>("ObjectPoolService");

            Obj("Camera", ui, typeof(Camera));
            // This camera later becomes the parent of the weapon hands and is handed to
            // FlexiMineController as hand_camera.
            Transform hud_camera = Obj("HUDCAMERA_zombie", null, typeof(Camera)).transform;
            // The player section looks up target_hud again with GameObject.Find, so this name must
            // stay as written and the object must stay active until then.
            Obj("target_hud", null, typeof(Camera)).tag = "HudCamera";
            // The map camera's FlexiRotateLimit targets can only be filled once the player and its
            // TPS pivot exist, so they are set in the player section.
            GameObject map_camera = Obj("map_camera", null, typeof(Camera), typeof(flexi_mini_map), typeof(FlexiRotateLimit));

            // The titan's health bar is created but not stored. The player's bar is kept because
            // vp_FPSPlayer and FlexiMineController both take its GameObject.
            Blank(Add<hf_player_health>("ugui_titan_health", ui));
            hf_player_health player_health = Blank(Add<hf_player_health>("ugui_player_health", ui));

            Transform top_bar = Obj("top_bar", ui).transform;
            Obj("Text", Obj("mission", top_bar).transform, typeof(Text));
            FlexiInGameMissionMes mission_mes = Blank(Obj("ingame_mission", ui, typeof(Animation), typeof(FlexiInGameMissionMes)).GetComponent<FlexiInGameMissionMes>());
            // TextEffect adds the text_mes_effect clip to the message's own Animation and returns
            // that same Animation, which anim_comp then holds.
            mission_mes.anim_comp = TextEffect(mission_mes.GetComponent<Animation>());

            flexi_game_ui_cs game_ui = Blank(Add<flexi_game_ui_cs>("game_ui", ui));
            game_ui.contents_ammo_message = Obj("contents_ammo_message", game_ui.transform);
            game_ui.progress_circle_obj = Blank(Add<FlexiProggressCircle>("progress_circle", game_ui.transform)).gameObject;
            // The progress circle is wired first and then deactivated, so game_ui holds a
            // reference to an object that starts hidden. map_loading and game_start_mes follow the
            // same order.
            game_ui.progress_circle_obj.SetActive(false);
            game_ui.map_loading_obj = Obj("map_loading", game_ui.transform);
            game_ui.map_loading_bar = Blank(Add<FlexiProgressBar>("map_loading_bar", game_ui.map_loading_obj.transform));
            game_ui.map_loading_obj.SetActive(false);
            // the start message hides itself a moment after it is shown
            game_ui.game_start_mes_obj = Obj("game_start_mes", game_ui.transform, typeof(hf_auto_inactive));
            game_ui.game_start_mes_obj.SetActive(false);
            game_ui.contents_score_message = Obj("contents_score_message", game_ui.transform);
            // The score message prefab comes from GeneralMes, the same builder used for the game
            // controller's general_mes.
            game_ui.score_mes_prefab = GeneralMes("score_mes");
            game_ui.killed_mes_obj = Obj("killed_mes", game_ui.transform);
            game_ui.control_progress_obj = Obj("control_progress", game_ui.transform);
            game_ui.control_name_label = Blank(Add<FlexiMessageLabel>("control_name", game_ui.control_progress_obj.transform));
            game_ui.control_progress_bar = Blank(Add<FlexiProgressBar>("control_bar", game_ui.control_progress_obj.transform));
            game_ui.item_slots_obj = Obj("item_slots", game_ui.transform);
            // The zoom button is given a RectTransform so the d-pad can take it as button_zoom
            // once the player is wired.
            game_ui.zoom_button_obj = Obj("zoom_button", game_ui.transform, typeof(RectTransform));

            ugui_ingame_menu menu = Blank(Add<ugui_ingame_menu>("ugui_ingame_menu", ui));
            // There are 8 weapon slots (weapon_slot_0..weapon_slot_7) and 32 item slots
            // (item_slot_0..item_slot_31). Each is a child of the menu, built by Slot with six
            // mask sprites; each loop bound matches its array length.
            menu.weapon_slot_entries = new entry_inventry_item[8];
            for (int i = 0; i < 8; i++) menu.weapon_slot_entries[i] = Slot("weapon_slot_" + i, menu.transform);
            menu.item_slot_entries = new entry_inventry_item[32];
            for (int i = 0; i < 32; i++) menu.item_slot_entries[i] = Slot("item_slot_" + i, menu.transform);
            menu.cursor_obj = Obj("cursor", menu.transform);
            menu.select_cursor_obj = Obj("select_cursor", menu.transform);
            menu.win_weapon_edit = Blank(Add<FlexiWinWeaponEdit>("win_weapon_edit", menu.transform));
            menu.win_weapon_edit.button_edit = Obj("button_edit", menu.win_weapon_edit.transform);
            menu.win_weapon_edit.button_cancel = Obj("button_cancel", menu.win_weapon_edit.transform);

            FlexiScoreBoard board = Add<FlexiScoreBoard>("score_root", ui);
            board.contents = Obj("contents", board.transform);
            // The row gets its bg_highlight child before Host.MakePrefab, and the board is hidden
            // only after its prefab is set. FlexiMineController and FlexiScoreManager both receive
            // this board's object as score_root_obj.
            EntryResultOverview row = Blank(Prefab("entry_result_overview", typeof(EntryResultOverview)).GetComponent<EntryResultOverview>());
            row.bg_highlight_obj = Obj("bg_highlight", row.transform);
            board.entry_prefab = Host.MakePrefab(row.gameObject);
            board.gameObject.SetActive(false);

            FlexiTextLogs kill_log = Add<FlexiTextLogs>("kill_log", ui);
            // The log has five rows, log_0..log_4. The array length and the loop bound are both 5;
            // a larger bound would throw IndexOutOfRangeException.
            kill_log.text_logs = new EntryTextLog[5];
            for (int i = 0; i < 5; i++) kill_log.text_logs[i] = Blank(Add<EntryTextLog>("log_" + i, kill_log.transform));
            // The round timer is a plain Text under the top bar. FlexiMineController receives it
            // later as round_time_label_comp.
            Text round_time = Add<Text>("round_time", top_bar);
            Blank(Add<ui_team_scores>("team_scores", top_bar));
            Blank(Add<FlexiAmmoView>("ammo_view", ui));
            FlexiDetectionRadar radar = Add<FlexiDetectionRadar>("radar", ui);
            // The radar gets 8 outside signals, 8 mid signals and one centre signal, 17 in all.
            // Each is a CanvasGroup with a LordevanRadarSignal, placed directly under the radar.
            radar.outside_signals = new LordevanRadarSignal[8];
            radar.mid_signals = new LordevanRadarSignal[8];
            for (int i = 0; i < 8; i++)
            {
                radar.outside_signals[i] = Obj("outside_signal_" + i, radar.transform, typeof(CanvasGroup), typeof(LordevanRadarSignal)).GetComponent<LordevanRadarSignal>();
                radar.mid_signals[i] = Obj("mid_signal_" + i, radar.transform, typeof(CanvasGroup), typeof(LordevanRadarSignal)).GetComponent<LordevanRadarSignal>();
            }
            radar.center_signal = Obj("center_signal", radar.transform, typeof(CanvasGroup), typeof(LordevanRadarSignal)).GetComponent<LordevanRadarSignal>();

            FlexiChatManager chat = Blank(Add<FlexiChatManager>("chat", ui));
            // The chat log lives on the chat object itself, with its five rows chat_0..chat_4 as
            // children beside contents and team_label.
            FlexiTextLogs chat_log = chat.gameObject.AddComponent<FlexiTextLogs>();
            chat_log.text_logs = new EntryTextLog[5];
            for (int i = 0; i < 5; i++) chat_log.text_logs[i] = Blank(Add<EntryTextLog>("chat_" + i, chat.transform));
            chat.contents_obj = Obj("contents", chat.transform);
            // The listener drops the string that onEndEdit passes and calls finish_input with no
            // argument. So ending an edit in the chat's input field goes through finish_input.
            chat.input_comp.onEndEdit.AddListener(text => chat.finish_input());
            chat.team_label_obj = Obj("team_label", chat.transform);

            FlexiBuffManager buffs = Add<FlexiBuffManager>("buffs", ui);
            // There are three buff entries, buff_0..buff_2, and each is deactivated right after it
            // is built.
            buffs.buff_objs = new EntryBuff[3];
            for (int i = 0; i < 3; i++)
            {
                buffs.buff_objs[i] = Blank(Add<EntryBuff>("buff_" + i, buffs.transform));
                buffs.buff_objs[i].gameObject.SetActive(false);
            }
            FlexiDamageArrowManager arrows = Add<FlexiDamageArrowManager>("damage_arrows", ui);
            // Four damage arrows and four dots fill arrays of length 4 by index. The arrows go
            // through Blank; the dots are plain objects.
            arrows.damage_arrow_objs = new GameObject[4];
            for (int i = 0; i < 4; i++) arrows.damage_arrow_objs[i] = Blank(Add<damage_arrow>("damage_arrow_" + i, arrows.transform)).gameObject;
            FlexiDotManager dots = Add<FlexiDotManager>("dots", ui);
            dots.dot_objs = new GameObject[4];
            for (int i = 0; i < 4; i++) dots.dot_objs[i] = Obj("dot_" + i, dots.transform);
            // The reward contents object is created under the UI root, not under get_items, and is
            // assigned straight from the Add result.
            Add<FlexiGetItemsManager>("get_items", ui).contents_reward = Obj("contents_reward", ui);
            // the level (XP) panels (one copy kept across scenes)
            LevelManager();

            // Both crosses are kept: the TPS camera receives both, and MineGameController receives
            // the plain one as cross_hair_obj.
            GameObject cross_hair = Obj("cross_hair", ui);
            flexi_dynamic_cross cross = Add<flexi_dynamic_cross>("dynamic_cross", ui);
            cross.line_up = Obj("up", cross.transform).transform;
            cross.line_down = Obj("down", cross.transform).transform;
            cross.line_left = Obj("left", cross.transform).transform;
            cross.line_right = Obj("right", cross.transform).transform;

            FlexiDialogManager dialogs = Add<FlexiDialogManager>("dialogs", ui);
            // The two dialogs are the same type, ui_dialog_yes_no, on separate objects, and both
            // start hidden.
            dialogs.yes_no_dialog = Blank(Add<ui_dialog_yes_no>("yes_no_dialog", dialogs.transform));
            dialogs.yes_dialog = Blank(Add<ui_dialog_yes_no>("yes_dialog", dialogs.transform));
            dialogs.yes_no_dialog.gameObject.SetActive(false);
            dialogs.yes_dialog.gameObject.SetActive(false);

            MobileMove mobile = Add<MobileMove>("mobile_move", ui);
            mobile.joystick_obj = Obj("joystick", mobile.transform);
            mobile.dpad_obj = Obj("dpad", mobile.transform);
            // the buttons the d-pad lays out: fire and jump, the aim button the HUD shows and the ride button the player shows
            FlexiDpadManager dpad = mobile.gameObject.AddComponent<FlexiDpadManager>();
            // The d-pad sits on the mobile_move object. Only the gun and jump buttons exist at
            // this point, so button_ride and button_zoom are set after the player and the zoom
            // button are wired.
            dpad.button_gun = Obj("button_gun", mobile.transform, typeof(RectTransform)).GetComponent<RectTransform>();
            dpad.button_jump = Obj("button_jump", mobile.transform, typeof(RectTransform)).GetComponent<RectTransform>();

            // ---------- the player ----------
            GameObject player = Obj("FPSPlayer", null, typeof(CharacterController), typeof(AudioSource), typeof(Target),
                typeof(vp_FPSController), typeof(vp_FPSPlayer), typeof(CheckCurrentBlock));
            // Layer 8 is the same layer a car or truck is switched to while it is ridden.
            player.tag = "Player";
            player.layer = 8;
            CharacterController body = player.GetComponent<CharacterController>();
            // Worked: a capsule of height 1.8 centred at 0.9 runs from y 0 to y 1.8 of the
            // player's origin, so the origin is at the feet. Radius 0.4 makes the body 0.8 wide.
            // Zombies get the same capsule.
            body.height = 1.8f;
            body.radius = 0.4f;
            body.center = new Vector3(0f, 0.9f, 0f);
            GameObject fps_camera = Obj("FPSCamera", player.transform, typeof(Camera), typeof(vp_FPSCamera), typeof(flexi_camera_ray_cs));
            fps_camera.tag = "MainCamera";
            // GameObject.Find only returns active objects, so the target_hud camera built in the
            // HUD section must still be active here.
            targets.hud_camera = GameObject.Find("target_hud").GetComponent<Camera>();
            targets.main_camera = fps_camera.GetComponent<Camera>();
            // The player's own mesh is a SelfMesh child set up by Avatar, the same builder the
            // titans use on their root.
            Avatar(Obj("SelfMesh", player.transform));
            // the scanner that tells the player which vehicle it stands by
            GameObject scanner = Obj("scanner", player.transform, typeof(SphereCollider), typeof(TargetTrigger));
            // Worked: a sphere of radius 2 centred 1 above the origin reaches from y -1 to y 3 and
            // 2 units out sideways.
            scanner.GetComponent<SphereCollider>().radius = 2f;
            scanner.GetComponent<SphereCollider>().center = new Vector3(0f, 1f, 0f);
            scanner.GetComponent<TargetTrigger>().is_player_scanner = true;
            scanner.GetComponent<TargetTrigger>().EnterMessage = new TargetMessage(1, 0, 0);
            // The enter and exit messages differ only in the sign of their first value: 1 on
            // entering and -1 on leaving.
            scanner.GetComponent<TargetTrigger>().ExitMessage = new TargetMessage(-1, 0, 0);
            // The TPS camera hangs under a pivot child of the player. The same pivot later becomes
            // the map rotation's secondary target.
            Transform tps_pivot = Obj("tps_pivot", player.transform).transform;
            FlexiTpsCamera tps = Obj("TpsCamera", tps_pivot, typeof(Camera), typeof(FlexiTpsCamera)).GetComponent<FlexiTpsCamera>();
            tps.dynamic_cross = cross.gameObject;
            tps.cross_hair = cross_hair;
            tps.map_camera_obj = map_camera;

            vp_FPSPlayer fps_player = Blank(player.GetComponent<vp_FPSPlayer>());
            fps_player.sniper_scope_obj = Obj("sniper_scope", ui);
            // The ride button needs a RectTransform because the d-pad takes it as button_ride.
            fps_player.titan_ride_button_obj = Obj("titan_ride_button", ui, typeof(RectTransform));
            dpad.button_ride = fps_player.titan_ride_button_obj.GetComponent<RectTransform>();
            dpad.button_zoom = game_ui.zoom_button_obj.GetComponent<RectTransform>();
            fps_player.player_health_obj = player_health.gameObject;
            fps_player.button_crouch = Obj("button_crouch", ui, typeof(RectTransform)).GetComponent<RectTransform>();
            fps_player.prefab_just_burning = Prefab("just_burning");
            // There are four player circles, player_circle_0..player_circle_3, and each is its own
            // prefab.
            fps_player.player_circles = new GameObject[4];
            for (int i = 0; i < 4; i++) fps_player.player_circles[i] = Prefab("player_circle_" + i);
            player.GetComponent<vp_FPSController>().camera_obj = fps_camera;
            FlexiRotateLimit map_rotate = map_camera.GetComponent<FlexiRotateLimit>();
            // The map camera follows the player's position. It uses the player's rotation as the
            // primary target and the TPS pivot's rotation as the secondary.
            map_rotate.target_transform = player.transform;
            map_rotate.primary_target_rotation = player.transform;
            map_rotate.secondary_target_rotation = tps_pivot;
            // a cure zone a few steps ahead of where the player starts on the scene's default map (x 24, z 24): a trigger
            // that heals the player who walks into it
            GameObject cure = Obj("cure_zone", null, typeof(BoxCollider), typeof(hf_cure_zone));
            // Worked, for an unscaled object: the 6×4×6 box around (24, 2, 30), with the default
            // collider centre, covers x 21..27, y 0..4 and z 27..33. A player starting at z 24
            // reaches its near edge after 3 units.
            cure.transform.position = new Vector3(24f, 2f, 30f);
            cure.GetComponent<BoxCollider>().isTrigger = true;
            cure.GetComponent<BoxCollider>().size = new Vector3(6f, 4f, 6f);

            // weapon 1..33 of the camera (ShopItem weapon_index), each with the block id of the store weapon it fires, its
            // model (FlexiWeaponSkin, with the places of the three scopes) and the WeaponController the weapon edit screen
            // fits scopes through; weapon 16 holds the block to place (weapon id 0) and shows it as a cube
            GameObject[] weapons = new GameObject[34];
            // The array has 34 entries so that weapon numbers 1..33 are the indices, and index 0
            // stays null. Each weapon's 11 weapon_skins entries all point at the same model, and
            // the weapon starts inactive.
            for (int i = 1; i <= 33; i++)
            {
                weapons[i] = Obj("weapon_" + i, fps_camera.transform, typeof(vp_FPSWeapon), typeof(vp_FPSShooter), typeof(WeaponController));
                FlexiWeaponSkin model = WeaponModel("model", weapons[i].transform);
                WeaponController wc = weapons[i].GetComponent<WeaponController>();
                wc.weapon_skins = new FlexiWeaponSkin[11];
                for (int k = 0; k < wc.weapon_skins.Length; k++) wc.weapon_skins[k] = model;
                weapons[i].SetActive(false);
            }
            // For each store weapon, get_player_obj_index(icon_id)[0] picks the weapon object, and
            // its shooter takes icon_id as weapon_id. If two items pick the same weapon, the later
            // item in WEAPON1_ITEMS wins. Weapons that no item picks keep whatever weapon_id
            // vp_FPSShooter starts with.
            foreach (string item in ShopItem.WEAPON1_ITEMS)
            {
                int icon_id = ShopItem.GetShopItem(item).icon_id;
                weapons[ShopItem.get_player_obj_index(icon_id)[0]].GetComponent<vp_FPSShooter>().weapon_id = icon_id;
            }

            // the hands drawn by the hand camera
            GameObject hands = Obj("hands", hud_camera, typeof(FlexiWeaponHandMove), typeof(FlexiHandWeapons), typeof(WeaponSwitcher));
            // The hands get an empty hand_skin_objs array. Their models sit in the switcher's 21
            // entries, hand_skin_0..hand_skin_20, each a WeaponModel under the hands.
            hands.GetComponent<FlexiHandWeapons>().hand_skin_objs = new GameObject[0];
            // the hand models by skin index (ShopItem skin 0..20)
            WeaponSwitcher switcher = hands.GetComponent<WeaponSwitcher>();
            switcher.weapon_skins = new GameObject[21];
            for (int i = 0; i < switcher.weapon_skins.Length; i++) switcher.weapon_skins[i] = WeaponModel("hand_skin_" + i, hands.transform).gameObject;

            // ---------- the game controller (its hf_menu_controller leaves the game: goto_menu_home) ----------
            GameObject gc = Obj("GameController", null,
                typeof(AudioSource), typeof(FlexiScoreManager), typeof(FlexiMissionManager), typeof(MineGameController), typeof(FlexiGameController),
                typeof(FlexiObjectSpawn), typeof(GenerateTerrainParams), typeof(FlexiPlanManager), typeof(FlexiMineController), typeof(hf_menu_controller));
            // FillPrefabTables fills the prefab manager's tables near the end of the scene. The
            // material manager on the same object gets eight character skin slots, left null.
            flexi_prefab_manager prefabs = Add<flexi_prefab_manager>("flexi_prefab_manager");
            prefabs.gameObject.AddComponent<flexi_material_manager>().chara_skins = new Material[8];
            FlexiBgmManager bgm = Blank(Obj("bgm", null, typeof(AudioSource), typeof(CustomAudioSource), typeof(FlexiBgmManager)).GetComponent<FlexiBgmManager>());
            // The music clips go in order: ready, battle, boss, result. Resources.Load returns
            // null for a name with no asset, so any of these slots can hold null.
            bgm.bgms = new AudioClip[] { Clip("bgm_ready"), Clip("bgm_battle"), Clip("bgm_boss"), Clip("bgm_result") };
            Obj("se", null, typeof(AudioSource)).AddComponent<FlexiSeManager>().menu_sounds = new[] { Clip("menu_tap") };
            Obj("background", null, typeof(FlexiBackgroundManager)).GetComponent<FlexiBackgroundManager>().sky = Add<TOD_Sky>("Sky");

            FlexiGameController game = gc.GetComponent<FlexiGameController>();
            // Net adds a NetworkIdentity if the prefab has none, registers it and returns the same
            // prefab, so the result can go straight into PrefabSyncInfo.
            game.PrefabSyncInfo = Net(Prefab("sync_info"));
            // This preview cube prefab is reused later as the plan manager's
            // preview_block_obj_prefab.
            game.i_prefabMultiPreviewObjCube = Prefab("preview_obj_cube", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(ChunkMaker));
            // The weapon cube is a child of weapon 16, the block weapon, and Cube gives it a unit
            // mesh. FlexiMineController receives weapon 16 itself as block_shooter_obj.
            game.i_weapon_cube_obj = Cube(Obj("weapon_cube", weapons[16].transform, typeof(MeshFilter), typeof(MeshRenderer), typeof(uv_texture_cs)));
            game.cursor_cube_obj = Obj("cursor_cube");
            game.ready_button_obj = Obj("ready_button", ui);
            game.ready_time_label = Obj("ready_time_label", ui);
            game.ready_time_label_comp = game.ready_time_label.AddComponent<Text>();
            game.respawn_label = Obj("respawn_label", ui);
            game.respawn_label_comp = game.respawn_label.AddComponent<Text>();
            game.is_gene_zombie = true;
            game.astar_comp = Add<AstarPath>("A*");
            // The pathfinder gets a single LayerGridGraph; Zombie gives every zombie prefab a
            // Seeker.
            game.astar_comp.astarData.graphs = new NavGraph[] { new LayerGridGraph() };

            FlexiMineController mine = gc.GetComponent<FlexiMineController>();
            mine.i_prefabEditBlock = Prefab("edit_block");
            mine.block_shooter_obj = weapons[16];
            // These HUD parts are shared: the scoreboard and the kill log also go to
            // FlexiScoreManager, and the player's health bar also goes to vp_FPSPlayer.
            mine.score_root_obj = board.gameObject;
            mine.kill_log_win_obj = kill_log.gameObject;
            mine.player_health_obj = player_health.gameObject;
            mine.round_time_label_comp = round_time;
            mine.hand_camera = hud_camera.gameObject;
            mine.map_camera = map_camera;

            MineGameController mgc = Blank(gc.GetComponent<MineGameController>());
            mgc.cross_hair_obj = cross_hair;
            mgc.general_mes_prefab = GeneralMes("general_mes");
            mgc.general_mes_root = Obj("general_mes_root", ui);
            mgc.general_mes_effect_prefab = Prefab("general_mes_effect");
            mgc.hit_signal_obj = Obj("hit_signal", ui);
            mgc.damaged_obj = Obj("damaged", ui);
            mgc.no_ammo_obj = Obj("no_ammo", ui);
            mgc.game_over_obj = Obj("game_over", ui);
            // game_over_label is read from MineGameController after Blank. SetParent with false
            // keeps the label's local position, rotation and scale rather than its world ones, and
            // then the panel hides with the label inside it.
            mgc.game_over_label.transform.SetParent(mgc.game_over_obj.transform, false);
            mgc.game_over_obj.SetActive(false);

            FlexiScoreManager score = Blank(gc.GetComponent<FlexiScoreManager>());
            score.score_root_obj = board.gameObject;
            score.kill_log_comp = kill_log;

            // the plan browser (edit mode): its panels, hidden until opened; the rows of the plan files, whose parent
            // clears the rows' highlight; the preview rig and the item shop that holds the chosen plan's preview
            FlexiPlanManager plans = gc.GetComponent<FlexiPlanManager>();
            // The rename and select panels are wired and then hidden. The plan list
            // (contents_plans, a contents_adv_map) is a child of the select panel, so it hides
            // with it.
            plans.rename_panel_obj = Blank(Add<UiPlanFileRename>("rename_panel", ui)).gameObject;
            plans.rename_panel_obj.SetActive(false);
            plans.select_panel_obj = Obj("select_panel", ui);
            plans.contents_map = Obj("contents_plans", plans.select_panel_obj.transform, typeof(contents_adv_map));
            plans.select_panel_obj.SetActive(false);
            plans.entry_map_prefab = Row<EntryPlanFile>("entry_plan").gameObject;
            plans.entry_no_map_prefab = Prefab("entry_no_plan");
            plans.preview_block_obj_prefab = game.i_prefabMultiPreviewObjCube;
            // preview_point is a child of an object named flexi_preview_obj(Clone).
            // weapon_preview_point is created under preview_parent.parent, which makes it a
            // sibling of preview_point.
            plans.preview_parent = Obj("preview_point", Obj("flexi_preview_obj(Clone)").transform).transform;
            Obj("weapon_preview_point", plans.preview_parent.parent);
            FlexiItemShopUI shop = Add<FlexiItemShopUI>("item_shop", ui);
            shop.weapon_customize_comp = Add<FlexiWeaponEditUI>("weapon_customize", shop.transform);
            shop.gem_shop_panel = Obj("gem_shop_panel", shop.transform);

            // ---------- prefabs the game instantiates by index ----------
            FillPrefabTables(prefabs);
            // This has to run after FillPrefabTables, because it reads the arrays that method
            // fills. The objects registered here are 3, 4, 7, 20 and 21 (sentry gun, satellite,
            // oil drum, ship gun, control point), bullets 1, 6, 7, 8 and 9 (rocket, grenade,
            // grenade launcher, fire, zombie fire) and block 6 (the vehicle). The pickups are not
            // registered.
            foreach (GameObject spawned in new[] { prefabs.object_prefabs[3], prefabs.object_prefabs[4], prefabs.object_prefabs[7], prefabs.object_prefabs[20],
                prefabs.object_prefabs[21], prefabs.enemy_bullets[1], prefabs.enemy_bullets[6], prefabs.enemy_bullets[7], prefabs.enemy_bullets[8],
                prefabs.enemy_bullets[9], prefabs.block_prefabs[6] })
                Net(spawned);
            // Every zombie prefab and every titan prefab is registered as well.
            foreach (GameObject spawned in prefabs.zombie_prefabs) Net(spawned);
            foreach (GameObject spawned in prefabs.titan_prefabs) Net(spawned);

            // the client's ping
            Obj("ping", top_bar, typeof(Text), typeof(FlexiGetPing));
        }

        // flexi_prefab_manager's arrays at the indices the game uses.
        static void FillPrefabTables(flexi_prefab_manager pm)
        {
            // One chunk prefab fills block indices 0, 3, 4 and 5. item_chunk is index 1,
            // water_chunk is index 2 and has no MeshCollider, and the vehicle is index 6, for
            // seven entries in all.
            GameObject chunk = Prefab("chunk", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(ChunkMaker));
            GameObject item_chunk = Prefab("item_chunk", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(ChunkMaker));
            GameObject water_chunk = Prefab("water_chunk", typeof(MeshFilter), typeof(MeshRenderer), typeof(ChunkMaker));
            GameObject vehicle_chunk = Prefab("block_vehicle", typeof(MeshFilter), typeof(MeshRenderer), typeof(MeshCollider), typeof(ChunkMaker),
                typeof(FlexiNetworkBlockObj), typeof(FlexiBlockDropShip), typeof(Target));
            // The drop ship is wired to the FlexiNetworkBlockObj on its own object and given a
            // target_mesh_collider child before MakePrefab. MakePrefab's return value is not used;
            // the array keeps vehicle_chunk.
            Blank(vehicle_chunk.GetComponent<FlexiBlockDropShip>()).net_block_comp = vehicle_chunk.GetComponent<FlexiNetworkBlockObj>();
            vehicle_chunk.GetComponent<FlexiBlockDropShip>().target_mesh_collider_obj = Obj("target_mesh_collider", vehicle_chunk.transform);
            Host.MakePrefab(vehicle_chunk);
            pm.block_prefabs = new GameObject[] { chunk, item_chunk, water_chunk, chunk, chunk, chunk, vehicle_chunk };

            // [0] explosion, [1] block debris, [4] burning, [6] bullet line, [7] zombie spawn, [8] impact, [10] hit spark
            pm.effect_prefabs = new GameObject[11];
            // All 11 effect slots start as plain effect_i objects. Slot 6 is then replaced by the
            // LineRenderer bullet line and slot 1 by the block debris.
            for (int i = 0; i < pm.effect_prefabs.Length; i++) pm.effect_prefabs[i] = Prefab("effect_" + i);
            pm.effect_prefabs[6] = Prefab("bullet_line", typeof(LineRenderer));
            // The debris carries two prefabs: a textured cube for block bits, and a pickup with
            // all three flags false for item bits.
            bk_debri_cs debri = Prefab("block_debri", typeof(bk_debri_cs)).GetComponent<bk_debri_cs>();
            debri.particle_prefab = Cube(Prefab("debri_particle", typeof(MeshFilter), typeof(MeshRenderer), typeof(uv_texture_cs)));
            debri.item_particle_prefab = Pickup("debri_item", false, false, false);
            pm.effect_prefabs[1] = debri.gameObject;

            // [0] enemy spawn, [1] player spawn, [2] TNT generator, [3] sentry gun, [4] satellite, [7] oil drum,
            // [8] titan call, [9] ammo, [11] health pack, [14] NPC, [18] plan spawn, [19] satellite spawn, [20] ship gun, [21] control point
            pm.object_prefabs = new GameObject[22];
            // The loop fills all 22 slots first, so the tags on 0, 1, 18 and 19 land on those
            // generic objects. Slots 2, 3, 4, 7, 8, 9, 11, 14, 20 and 21 are replaced afterwards;
            // the rest, such as 5, 6 and 10, stay plain.
            for (int i = 0; i < pm.object_prefabs.Length; i++) pm.object_prefabs[i] = Prefab("object_" + i);
            pm.object_prefabs[0].tag = "enemy_spawn";
            pm.object_prefabs[1].tag = "player_spawn";
            pm.object_prefabs[2] = Prefab("tnt_generator", typeof(flexi_oil_drum_spawn));
            pm.object_prefabs[3] = Prefab("sentry_gun", typeof(BoxCollider), typeof(sentry_gun_cs), typeof(Target));
            // The sentry gun carries the same satellite tag as the satellite itself.
            pm.object_prefabs[3].tag = "satellite";
            pm.object_prefabs[4] = Prefab("satellite", typeof(MeshRenderer), typeof(BoxCollider), typeof(FlexiSatellite), typeof(Target));
            pm.object_prefabs[4].tag = "satellite";
            pm.object_prefabs[7] = Prefab("oil_drum", typeof(BoxCollider), typeof(Rigidbody), typeof(FlexiExplosive));
            pm.object_prefabs[8] = Pickup("titan_call", false, false, true);
            pm.object_prefabs[9] = Pickup("ammo", true, false, false);
            pm.object_prefabs[11] = Pickup("health_pack", false, true, false);
            pm.object_prefabs[14] = Prefab("npc", typeof(CapsuleCollider), typeof(NpcController));
            pm.object_prefabs[18].tag = "bobj_enemy_spawn";
            pm.object_prefabs[19].tag = "obj_spawn";
            pm.object_prefabs[20] = Prefab("ship_gun", typeof(BoxCollider), typeof(sentry_gun_cs), typeof(Target));
            // a control point's zone: a trigger round its block, on a kinematic body so the avatars' bodies touch it too
            pm.object_prefabs[21] = Prefab("control_point", typeof(BoxCollider), typeof(Rigidbody), typeof(Target), typeof(FlexiControlPoint));
            // Worked, for an unscaled object: the 6×4×6 trigger around the origin reaches 3 units
            // out on x and z, and 2 units above and below.
            pm.object_prefabs[21].GetComponent<BoxCollider>().isTrigger = true;
            pm.object_prefabs[21].GetComponent<BoxCollider>().size = new Vector3(6f, 4f, 6f);
            pm.object_prefabs[21].GetComponent<Rigidbody>().isKinematic = true;
            pm.object_prefabs[21].tag = "control_point";

            // rockets and grenades by FlexiObjectSpawn.get_rocket_prefab, the zombies' shots and fire
            pm.enemy_bullets = new GameObject[10];
            // All ten bullet slots start as FlexiBulletController shots. Replacing slots 1, 2, 5,
            // 6, 7, 8 and 9 leaves 0, 3 and 4 as the only ones with that component.
            for (int i = 0; i < pm.enemy_bullets.Length; i++) pm.enemy_bullets[i] = Prefab("enemy_bullet_" + i, typeof(SphereCollider), typeof(Rigidbody), typeof(FlexiBulletController));
            pm.enemy_bullets[1] = Rocket("rocket", FlexiRocket.Type.RPG);
            pm.enemy_bullets[2] = Prefab("poison", typeof(SphereCollider), typeof(Rigidbody), typeof(EnemyPoison));
            pm.enemy_bullets[5] = Prefab("hit_floor_effect");
            pm.enemy_bullets[6] = Rocket("grenade", FlexiRocket.Type.Grenade);
            pm.enemy_bullets[7] = Rocket("grenade_launcher", FlexiRocket.Type.GrenadeLauncher);
            pm.enemy_bullets[8] = Prefab("fire", typeof(SphereCollider), typeof(Rigidbody), typeof(EnemyFire));
            pm.enemy_bullets[9] = Prefab("zombie_fire", typeof(SphereCollider), typeof(Rigidbody), typeof(EnemyFire));
            GameObject burning = Prefab("fire_burning", typeof(FireBurning));
            // One fire_burning prefab is shared by the poison shot and both fire shots.
            pm.enemy_bullets[2].GetComponent<EnemyPoison>().prefab_fire_burning = burning;
            pm.enemy_bullets[8].GetComponent<EnemyFire>().prefab_fire_burning = burning;
            pm.enemy_bullets[9].GetComponent<EnemyFire>().prefab_fire_burning = burning;
            foreach (GameObject b in pm.enemy_bullets)
            {
                // GetComponent returns null on the seven replaced slots, so the check skips them.
                // Slots 0, 3 and 4 get effect 10 as muzzle fire, effect 8 as explosion and an
                // empty detachOnDeath; the effect table must already be filled at this point, and
                // it is.
                FlexiBulletController fbc = b.GetComponent<FlexiBulletController>();
                if (fbc != null) { fbc.muzzleFire = pm.effect_prefabs[10]; fbc.explosion = pm.effect_prefabs[8]; fbc.detachOnDeath = new GameObject[0]; }
            }

            // by zombie type (ZombieInfoData.zombie_cnt)
            pm.zombie_prefabs = new GameObject[ZombieInfoData.zombie_cnt];
            // There is one prefab per zombie type, and its index is the type Zombie reads its
            // flags from.
            for (int i = 0; i < pm.zombie_prefabs.Length; i++) pm.zombie_prefabs[i] = Zombie("zombie_" + i, i);

            // by titan type: [1] titan, [2] car, [3] truck (TitanController.TYPE_*)
            pm.titan_prefabs = new GameObject[4];
            // Titan turns index 0 into TYPE_TITAN, while indices 1..3 keep their index as their
            // type.
            for (int i = 0; i < pm.titan_prefabs.Length; i++) pm.titan_prefabs[i] = Titan("titan_" + i, i);
            pm.weapon_prefabs = new GameObject[24];
            for (int i = 0; i < pm.weapon_prefabs.Length; i++) pm.weapon_prefabs[i] = Prefab("weapon_model_" + i);
            pm.weapon_attachment_prefabs = new GameObject[3];
            for (int i = 0; i < pm.weapon_attachment_prefabs.Length; i++)
            {
                // Each of the three scopes gets a dot child before Host.MakePrefab. The array
                // keeps the object Prefab returned.
                pm.weapon_attachment_prefabs[i] = Prefab("scope_" + i, typeof(FlexiScopeController));
                pm.weapon_attachment_prefabs[i].GetComponent<FlexiScopeController>().dot_obj = Obj("dot", pm.weapon_attachment_prefabs[i].transform);
                Host.MakePrefab(pm.weapon_attachment_prefabs[i]);
            }
            pm.gui_prefabs = new GameObject[14];
            for (int i = 0; i < pm.gui_prefabs.Length; i++) pm.gui_prefabs[i] = Prefab("gui_" + i);
            // GUI slot 6 is replaced by the ammo message, stored as the object Host.MakePrefab
            // returns.
            pm.gui_prefabs[6] = Host.MakePrefab(Blank(Prefab("ammo_message", typeof(ammo_message_cs)).GetComponent<ammo_message_cs>()).gameObject);
            pm.sounds = new AudioClip[11];
            // Eleven sounds, se_0..se_10, are loaded by name through Clip.
            for (int i = 0; i < pm.sounds.Length; i++) pm.sounds[i] = Clip("se_" + i);
            Icons(pm);
        }

        // a prefab the server spawns on the clients: it has a NetworkIdentity and the clients know it
        static GameObject Net(GameObject prefab)
        {
            // The NetworkIdentity is added only when the prefab has none, so calling Net twice on
            // one prefab never adds a second. ClientScene.RegisterPrefab then lets clients spawn
            // it.
            if (prefab.GetComponent<UnityEngine.Networking.NetworkIdentity>() == null) prefab.AddComponent<UnityEngine.Networking.NetworkIdentity>();
            UnityEngine.Networking.ClientScene.RegisterPrefab(prefab);
            return prefab;
        }

        // a pick-up box textured from the block atlas; the player takes it by touching it
        static GameObject Pickup(string name, bool ammo, bool health, bool titan_call)
        {
            // The box is a trigger. The three flags choose its kind: (true, false, false) for
            // ammo, (false, true, false) for the health pack, (false, false, true) for the titan
            // call, and all false for debris items.
            GameObject go = Cube(Prefab(name, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(uv_texture_cs)));
            go.GetComponent<BoxCollider>().isTrigger = true;
            uv_texture_cs uv = go.GetComponent<uv_texture_cs>();
            uv.is_item = true;
            uv.is_ammo = ammo;
            uv.is_health = health;
            uv.is_titan_call = titan_call;
            return go;
        }

        static GameObject Rocket(string name, FlexiRocket.Type type)
        {
            GameObject go = Prefab(name, typeof(SphereCollider), typeof(Rigidbody), typeof(FlexiRocket));
            go.GetComponent<FlexiRocket>().type = type;
            // Only the RPG flies without gravity; the grenade and the grenade launcher keep the
            // Rigidbody's default gravity.
            if (type == FlexiRocket.Type.RPG) go.GetComponent<Rigidbody>().useGravity = false;
            return go;
        }

        // a unit cube mesh of 24 vertices (four per face), as uv_texture_cs textures it
        static GameObject Cube(GameObject go)
        {
            // Faces share no vertices, so RecalculateNormals gives each face one flat normal
            // instead of averaging normals across the corners.
            Mesh mesh = new Mesh();
            Vector3[] v = new Vector3[24];
            int[] t = new int[36];
            Vector3[] n = { Vector3.forward, Vector3.back, Vector3.up, Vector3.down, Vector3.right, Vector3.left };
            for (int f = 0; f < 6; f++)
            {
                // The up and down faces use right as their first edge, because crossing a normal
                // with a parallel vector gives zero.
                Vector3 a = n[f].y != 0f ? Vector3.right : Vector3.up;
                Vector3 b = Vector3.Cross(n[f], a);
                // Worked, face 0: n is forward (0,0,1), a is up, and b = Cross(forward, up) =
                // (-1,0,0). The corners come out as (0.5,-0.5,0.5), (0.5,0.5,0.5), (-0.5,0.5,0.5)
                // and (-0.5,-0.5,0.5), the z = 0.5 face of a cube spanning -0.5..0.5.
                v[f * 4] = (n[f] - a - b) * 0.5f;
                v[f * 4 + 1] = (n[f] + a - b) * 0.5f;
                v[f * 4 + 2] = (n[f] + a + b) * 0.5f;
                v[f * 4 + 3] = (n[f] - a + b) * 0.5f;
                int[] q = { 0, 1, 2, 0, 2, 3 };
                // Each face gets two triangles, (0,1,2) and (0,2,3), offset by 4f; face 2, for
                // example, uses 8,9,10 and 8,10,11. Six faces of six indices fill all 36 entries.
                for (int i = 0; i < 6; i++) t[f * 6 + i] = f * 4 + q[i];
            }
            mesh.vertices = v;
            mesh.triangles = t;
            mesh.RecalculateNormals();
            // Every call makes a new Mesh, so cubes never share one mesh object.
            go.GetComponent<MeshFilter>().sharedMesh = mesh;
            return go;
        }

        // an inventory slot with the six shape masks of its block icon
        static entry_inventry_item Slot(string name, Transform parent)
        {
            entry_inventry_item slot = Blank(Add<entry_inventry_item>(name, parent));
            slot.sprites_mask = new Sprite[6];
            // The six masks, mask_0..mask_5, are loaded from Resources by name.
            for (int i = 0; i < 6; i++) slot.sprites_mask[i] = Resources.Load<Sprite>("mask_" + i);
            return slot;
        }

        // a vehicle the player boards: its body (tag "titan" for the player's scanner), seats, weapons and the mesh that
        // a titan's pilot controls. A titan's body is 3 high (its colliders are off while it is ridden); a car or a
        // truck is an open chassis 1 high with its seats on top, and its layer is the player's while it is ridden
        // (vp_FPSPlayer sends changer_layers 8, then 24 when the rider gets off).
        static GameObject Titan(string name, int type)
        {
            // The layer switcher's change_objs holds only the root object, so only the root's
            // layer is switched.
            GameObject go = Prefab(name, typeof(BoxCollider), typeof(Rigidbody), typeof(Target), typeof(TitanController), typeof(FlexiLayerSwitcher));
            go.tag = "titan";
            go.layer = 24;
            go.GetComponent<FlexiLayerSwitcher>().change_objs = new GameObject[] { go };
            go.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            Avatar(go);
            TitanController titan = go.GetComponent<TitanController>();
            titan.titan_type = type == 0 ? TitanController.TYPE_TITAN : type;
            float height = titan.titan_type == TitanController.TYPE_TITAN ? 3f : 1f;
            // Worked: a titan's box is 2×3×2 centred at y 1.5, spanning y 0..3. A car's or truck's
            // box is 2×1×2 centred at y 0.5, spanning y 0..1.
            go.GetComponent<BoxCollider>().center = new Vector3(0f, height / 2f, 0f);
            go.GetComponent<BoxCollider>().size = new Vector3(2f, height, 2f);
            titan.max_riders = titan.titan_type == TitanController.TYPE_TITAN ? 1 : 4;
            titan.m_seat_info = new TitanController.SeatInfo[titan.max_riders];
            for (int i = 0; i < titan.max_riders; i++)
            {
                titan.m_seat_info[i] = new TitanController.SeatInfo();
                titan.m_seat_info[i].seat_obj = Obj("seat_" + i, go.transform);
                // Worked, for a car: seats 0..3 land at (-0.5,1.05,0.5), (0.5,1.05,0.5),
                // (-0.5,1.05,-0.5) and (0.5,1.05,-0.5), 0.05 above the roof. A titan's single seat
                // is at (-0.5,3.05,0.5). Every seat's get-off point is 2 units along x.
                titan.m_seat_info[i].seat_obj.transform.localPosition = new Vector3(i % 2 == 0 ? -0.5f : 0.5f, height + 0.05f, i < 2 ? 0.5f : -0.5f);
                titan.m_seat_info[i].get_off_pos = new Vector3(2f, 0f, 0f);
            }
            // the titan's guns (titanmsg, titangl, titanfire), the car's and truck's (vclmg, vclrocket), loaded, from
            // slot 4 on: the pilot takes slot 4 in hand (UserPlayer.set_weapon_and_cash)
            string[] guns = titan.titan_type == TitanController.TYPE_TITAN ? new[] { "titanmsg", "titangl", "titanfire" } : new[] { "vclmg", "vclrocket" };
            for (int i = 0; i < guns.Length; i++)
            {
                // The zero-based slots used are 3, 4 and 5 for a titan and 3 and 4 for a vehicle,
                // so the slot arrays need at least six entries. The stock is the magazine size
                // times the magazine count: a magazine of 30 with 4 magazines gives 30 loaded and
                // 120 in stock.
                titan.weapon_slots[3 + i] = (short)ShopItem.GetShopItem(guns[i]).icon_id;
                titan.weapon_slots_num[3 + i] = 1;
                titan.weapon_slots_current_ammos[3 + i] = ShopItem.GetWeaponMagSize(guns[i]);
                titan.weapon_slots_stock_ammos[3 + i] = titan.weapon_slots_current_ammos[3 + i] * ShopItem.GetWeaponMags(guns[i]);
            }
            titan.highlight_obj = Obj("highlight", go.transform);
            return Host.MakePrefab(go);
        }

        // a player's (or a titan pilot's) mesh: its animator, its parts (cloak, upper body, shield and highlight, the
        // last two hidden), the bone its aim bends, its effects and ragdoll; the skin meshes are art
        public static OtherPlayerController Avatar(GameObject go)
        {
            // The Animator goes on before OtherPlayerController. The shield and highlight are
            // created and then hidden, and each avatar gets its own fresh ragdoll and effect
            // prefabs.
            go.AddComponent<Animator>();
            OtherPlayerController avatar = Blank(go.AddComponent<OtherPlayerController>());
            avatar.skin_objs = new GameObject[0];
            avatar.cloak_obj = Obj("cloak", go.transform);
            avatar.upper_body_obj = Obj("upper_body", go.transform);
            avatar.shield_obj = Obj("shield", go.transform);
            avatar.shield_obj.SetActive(false);
            avatar.highlight_obj = Obj("avatar_highlight", go.transform);
            avatar.highlight_obj.SetActive(false);
            avatar.axis_bone = Obj("axis_bone", go.transform).transform;
            avatar.ragdoll_prefab = Prefab("ragdoll");
            avatar.spawn_effect_prefab = Prefab("spawn_effect");
            avatar.dash_effect_prefab = Prefab("dash_effect");
            avatar.poison_effect_prefab = Prefab("poison_effect");
            return avatar;
        }

        // a HUD message (its text typed out by FlexiTypewriter) with a score line
        static GameObject GeneralMes(string name)
        {
            FlexiGeneralMes mes = Blank(Prefab(name, typeof(Animation), typeof(FlexiGeneralMes)).GetComponent<FlexiGeneralMes>());
            mes.anim_comp = TextEffect(mes.GetComponent<Animation>());
            mes.anim_bg_comp = TextEffect(Obj("bg", mes.transform, typeof(Animation)).GetComponent<Animation>());
            // The typewriter goes on the object of text_mes, which is read from the message after
            // Blank. The message and its bg child both get the flicker clip.
            mes.type_writer_comp = mes.text_mes.gameObject.AddComponent<FlexiTypewriter>();
            return Host.MakePrefab(mes.gameObject);
        }

        // an Animation with the messages' flicker clip
        static Animation TextEffect(Animation anim)
        {
            // The clip is a new, empty AnimationClip with no curves, added under the name
            // text_mes_effect. The same Animation is returned so the call can be chained.
            anim.AddClip(new AnimationClip(), "text_mes_effect");
            return anim;
        }

        // a name tag and health bar that TargetService pools for each Target
        static GameObject Indicator(string name, Type kind)
        {
            GameObject go = Prefab(name, kind);
            // The cast throws InvalidCastException unless kind derives from TargetIndicator. The
            // two callers pass TargetIndicatorHud and TargetIndicatorMap.
            TargetIndicator ind = (TargetIndicator)go.GetComponent(kind);
            ind.Meshes = new MeshRenderer[0];
            ind.NameVisual = Obj("name", go.transform);
            ind.TextMesh = ind.NameVisual.AddComponent<Text>();
            ind.HealthBar = Obj("health_bar", go.transform);
            ind.HealthBarImage = ind.HealthBar.AddComponent<Image>();
            ind.LevelVisual = Obj("level", go.transform);
            ind.LevelText = ind.LevelVisual.AddComponent<Text>();
            ind.LevelImage = Obj("level_bg", ind.LevelVisual.transform).AddComponent<Image>();
            return Host.MakePrefab(go);
        }

        // a weapon model with the places of the three scopes
        static FlexiWeaponSkin WeaponModel(string name, Transform parent)
        {
            FlexiWeaponSkin model = Add<FlexiWeaponSkin>(name, parent);
            // Each model gets three scope_pos children, plus empty mesh_indices and meshes arrays.
            // The same builder makes each camera weapon's model and each hand skin.
            model.attachment_pos = new Transform[3];
            for (int a = 0; a < 3; a++) model.attachment_pos[a] = Obj("scope_pos_" + a, model.transform).transform;
            model.mesh_indices = new int[0];
            model.meshes = new Mesh[0];
            return model;
        }

        static AudioClip Clip(string name)
        {
            // Resources.Load returns null when no asset has this name, so callers may store null
            // clips.
            return Resources.Load<AudioClip>(name);
        }

        // a zombie of one type: its AI (FlexiCharaController) with the path seeker, name tag and body; the inspector
        // flags follow the type's name (ZombieInfoData)
        static GameObject Zombie(string name, int type)
        {
            GameObject z = Prefab(name, typeof(Animator), typeof(CapsuleCollider), typeof(Rigidbody), typeof(AudioSource), typeof(Seeker), typeof(Target), typeof(FlexiCharaController));
            z.tag = "enemy";
            // Zombies are tagged enemy and put on layer 16. Their capsule matches the player's,
            // spanning y 0..1.8 with radius 0.4, and rotation is frozen so the body stays upright.
            z.layer = 16;
            CapsuleCollider col = z.GetComponent<CapsuleCollider>();
            col.center = new Vector3(0f, 0.9f, 0f);
            col.height = 1.8f;
            col.radius = 0.4f;
            z.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
            z.GetComponent<Animator>().applyRootMotion = true; // its walk clips move it
            FlexiCharaController c = z.GetComponent<FlexiCharaController>();
            c.seeker = z.GetComponent<Seeker>();
            c.rib_obj = Obj("rib", z.transform);
            Obj("CharacterMesh", z.transform, typeof(SkinnedMeshRenderer));
            c.shoot_point = Obj("shoot_point", c.rib_obj.transform).transform;
            // The shoot point sits under the rib, 1.5 up and 0.5 forward of it.
            c.shoot_point.localPosition = new Vector3(0f, 1.5f, 0.5f);
            // Worked: type 11 is a gunner in rocket mode with shoot_prefab_index 1, and type 9 is
            // a gunner with index 0. Types 12 and 14 set both boss flags, and type 0 sets none of
            // these flags.
            c.is_fire = type == 1;
            c.is_tnt = type == 2;
            c.is_poison = type == 3;
            c.is_gunner = type == 9 || type == 11;
            c.is_rocket_mode = type == 11;
            c.shoot_prefab_index = type == 11 ? 1 : 0;
            c.is_boss = c.is_boss_attack = type == 12 || type == 14;
            return Host.MakePrefab(z);
        }
    }
}
