/*
 * Builds the options screen on the FlexiComUI tab framework and turns each control change into
 * game settings. Start creates three tabs and opens "general". create_group_contents then rebuilds
 * the shared grid for the chosen tab, passing each entry a data key string, values and a callback.
 * The callbacks convert the control value into DataController flags, MobileMove static button
 * sizes and positions, or FmStatSharp field-of-view values. They then ask the live MobileMove.SP
 * and the zoom button to re-lay themselves out when those exist. load_fov_data applies the same
 * FOV converters to the saved "data_fov" value outside this screen.
 */
using UnityEngine;

public class FlexiOptionsUI : FlexiComUI {

	// make_inspector
    public FlexiZoomButton aim_button_comp;

	public FlexiOptionsUI () {
	}
    
	void Start () {
		this.create_tab_buttons ();
		this.select_tab_and_refresh ("general");
    }
    
	public void create_tab_buttons () {
		this.create_tab_button (this.contents_tab_button, "general", "GENERAL");
		this.create_tab_button (this.contents_tab_button, "control", "CONTROL");
		this.create_tab_button (this.contents_tab_button, "button", "BUTTON");
	}

	public override void create_group_contents (string p_group_cd) {
        // Every group draws into contents_general_grid, so the grid is emptied first; an unknown
        // group code leaves it empty.
        this.clear_group_contents (contents_general_grid.transform);
        if (p_group_cd == "general") {
            this.create_entry_label (contents_general_grid, "GENERAL", "label_general");
            this.create_entry_text_input (contents_general_grid, "NAME", "name", true, "PlayerName", "Player", null);
            this.create_entry_slider (contents_general_grid, "SENSITIVITY", "sensitivity", true, "data_sensi", 1.0f, 0.0f, 3.5f, null); // sensitivity スライダ
            this.create_entry_on_off (contents_general_grid, "BGM", "bgm", true, "data_sound", true, refresh_bgm);
            this.create_entry_on_off (contents_general_grid, "BLOCK SHADOW", "block_shadow", true, "data_block_shadow", true, set_block_shadow);
            // The "data_fov" key and the 0.0f default here match what load_fov_data reads back, so
            // change them together.
            this.create_entry_slider (contents_general_grid, "FOV", "fps_fov", true, "data_fov", 0.0f, 0.0f, 1.0f, on_fov_change);
        }
        else if (p_group_cd == "control") {
            this.create_entry_label (contents_general_grid, "CONTROL", "label_control");
            // Options 0 and 1 are the only values select_control acts on.
            this.create_entry_select (contents_general_grid, "CONTROL", "select_test", true, "data_control", 0, new int[] {0, 1}, GameParams.get_control_name, select_control);
            this.create_entry_slider (contents_general_grid, "CONTROL SIZE", "control_size", true, "data_control_size", 0.5f, 0.0f, 1.0f, this.on_control_size_change);
            this.create_entry_button (contents_general_grid, "GAMEPAD BINDING >>", "keybinding", this.goto_cinput);
        }
		else if (p_group_cd == "button") {
			this.create_entry_label (contents_general_grid, "GUN BUTTON", "label_gun");
			this.create_entry_slider (contents_general_grid, "SIZE", "gun_size", true, "data_gun_b_size", 0.5f, 0.0f, 1.0f, this.on_gun_size_change);
            this.create_entry_slider (contents_general_grid, "VERTICAL", "gun_v", true, "data_gun_b_v", 0.5f, 0.0f, 1.0f, on_gun_vertival_change);
            this.create_entry_slider (contents_general_grid, "HORIZONTAL", "gun_h", true, "data_gun_b_h", 0.75f, 0.0f, 1.0f, on_gun_horizontal_change);

			this.create_entry_label (contents_general_grid, "JUMP BUTTON", "label_jump");
			this.create_entry_slider (contents_general_grid, "SIZE", "jump_size", true, "data_jump_b_size", 0.5f, 0.0f, 1.0f, on_jump_size_change);
            this.create_entry_slider (contents_general_grid, "VERTICAL", "jump_v", true, "data_jump_b_v", 0.5f, 0.0f, 1.0f, on_jump_vertival_change);
            this.create_entry_slider (contents_general_grid, "HORIZONTAL", "jump_h", true, "data_jump_b_h", 0.75f, 0.0f, 1.0f, on_jump_horizontal_change);

			this.create_entry_label (contents_general_grid, "AIM BUTTON", "label_aim");
			this.create_entry_slider (contents_general_grid, "SIZE", "aim_size", true, "data_aim_b_size", 0.5f, 0.0f, 1.0f, on_aim_size_change);
            this.create_entry_slider (contents_general_grid, "VERTICAL", "aim_v", true, "data_aim_b_v", 0.5f, 0.0f, 1.0f, on_aim_vertival_change);
            this.create_entry_slider (contents_general_grid, "HORIZONTAL", "aim_h", true, "data_aim_b_h", 0.75f, 0.0f, 1.0f, on_aim_horizontal_change);
            // The options list 1 before 0, and the default is 1; with a null callback, a change
            // here runs no code in this class.
            this.create_entry_select (contents_general_grid, "AIM BUTTON", "aim_button_stat", true, "data_is_aim_enable", 1, new int[] {1, 0}, GameParams.get_aim_button_stat_name, null);
		}
    }

    /// <summary>
    /// Stores the toggle as 0 or 1 in DataController.data_sound, then lets the menu BGM manager
    /// re-evaluate when one exists.
    /// </summary>
    public void refresh_bgm (bool p_stat) {
        if (!p_stat) {
            DataController.data_sound = 0;
        }
        else {
            DataController.data_sound = 1;
        }
        if (FlexiMenuBgmManager.SP != null) {
            FlexiMenuBgmManager.SP.refresh_menu_bgm ();
        }
    }

    public void set_block_shadow (bool p_stat) {
        if (!p_stat) {
            DataController.data_block_shadow = 0;
        }
        else {
            DataController.data_block_shadow = 1;
        }
    }

    /// <summary>
    /// Only 0 (joystick off) and 1 (joystick on) are handled, and any other value changes nothing.
    /// The mode is written to both DataController and MobileMove's static field before the live
    /// instance, if any, is switched.
    /// </summary>
    public void select_control (int p_control) {
        if (p_control == 0) {
            DataController.data_control = p_control;
            MobileMove.data_control = p_control;
            if (MobileMove.SP) {
                MobileMove.SP.joystick_off ();
            }
        }
        else if (p_control == 1) {
            DataController.data_control = p_control;
            MobileMove.data_control = p_control;
            if (MobileMove.SP) {
                MobileMove.SP.joystick_on ();
            }
        }
    }

    public void goto_cinput () {
        Application.LoadLevel ("flexi_cinput");
    }

    /// <summary>
    /// Doubles the 0–1 slider into a 0–2 factor: on a 1080-pixel-high screen, 0.5 gives an arrow
    /// size of 1080 × 0.3 × 1 = 324 and a joystick factor of 1.
    /// </summary>
    public void on_control_size_change (float input) {
        if (MobileMove.SP != null) {
            MobileMove.SP.set_arrow_size (Screen.height * 0.3f * (input * 2.0f));
        }
        if (MobileMove.SP != null) {
            MobileMove.SP.joystick_size_change (input * 2.0f);
        }
    }

    /// <summary>
    /// Maps the 0–1 slider to a 0.5–1.5 scale, so the 0.5 default gives 1.0.
    /// </summary>
    public static float get_option_size (float p_input) {
        return p_input + 0.5f;
    }

    public static float get_vertical_pos (float p_input) {
        // pos は左下が 0,0 なので大きい数ほど上になるので、反対にモディファイする
        return (1.0f - p_input) * 2.0f;
    }

    /// <summary>
    /// 0 gives 4, the 0.75 default gives 1, and 1 gives 0.
    /// </summary>
    public static float get_horizontal_pos (float p_input) {
        return (1.0f - p_input) * 4.0f;
    }

	/// <summary>
	/// Each gun and jump callback writes one MobileMove static, which is set even when no
	/// MobileMove.SP exists, then re-lays out the live pad.
	/// </summary>
	public void on_gun_size_change (float input) {
		MobileMove.gun_button_scale = FlexiOptionsUI.get_option_size (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
	}

    public void on_gun_vertival_change (float input) {
		MobileMove.gun_button_v = FlexiOptionsUI.get_vertical_pos (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
	}

    public void on_gun_horizontal_change (float input) {
		MobileMove.gun_button_h = FlexiOptionsUI.get_horizontal_pos (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
	}

	public void on_jump_size_change (float input) {
		MobileMove.jump_button_scale = FlexiOptionsUI.get_option_size (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
	}

    public void on_jump_vertival_change (float input) {
		MobileMove.jump_button_v = FlexiOptionsUI.get_vertical_pos (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
	}

    public void on_jump_horizontal_change (float input) {
		MobileMove.jump_button_h = FlexiOptionsUI.get_horizontal_pos (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
	}

	/// <summary>
	/// Uses the same 0.5–1.5 scale as the other buttons, then also refreshes the zoom button
	/// component.
	/// </summary>
	public void on_aim_size_change (float input) {
		MobileMove.aim_button_scale = FlexiOptionsUI.get_option_size (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
        if (aim_button_comp != null) {
            aim_button_comp.refresh ();
        }
	}

    /// <summary>
    /// Unlike the gun and jump buttons, the aim button converts through get_aim_button_y rather
    /// than get_vertical_pos, and it also keeps the raw slider value.
    /// </summary>
    public void on_aim_vertival_change (float input) {
        MobileMove.aim_button_input_v = input; // backup
		MobileMove.aim_button_v = FlexiOptionsUI.get_aim_button_y (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
        if (aim_button_comp != null) {
            aim_button_comp.refresh ();
        }
	}

    public void on_aim_horizontal_change (float input) {
        MobileMove.aim_button_input_h = input; // backup
		MobileMove.aim_button_h = FlexiOptionsUI.get_aim_button_x (input);
        if (MobileMove.SP != null) {
            MobileMove.SP.set_dpad_pos_and_size ();
        }
        if (aim_button_comp != null) {
            aim_button_comp.refresh ();
        }
	}

	public static float get_aim_button_size (float p_input) { // ここの値 1.0f は FlexiZoomButton の z_scale と HudManager の default_aim_z_scale に合わせること
		// 0 gives 0, 0.5 gives 1.0, and 1 gives 2.0.
		return 1.0f + 2.0f * (p_input - 0.5f);
	}

    /// <summary>
    /// Linear with 400 units across the slider: the 0.5 default returns 69.20357, 0 gives
    /// -130.79643, and 1 gives 269.20357.
    /// </summary>
    public static float get_aim_button_y (float p_input) {
        return 69.20357f + 400.0f * (p_input - 0.5f);
    }

    /// <summary>
    /// Centred on the 0.75 default, which returns -98.51086; 0 gives -398.51086, and 1 gives
    /// 1.48914.
    /// </summary>
    public static float get_aim_button_x (float p_input) {
        return -98.51086f + 400.0f * (p_input - 0.75f);
    }

    /// <summary>
    /// Applies the saved "data_fov" value, or 0 when it is absent, to both FOV fields; 0 gives 60
    /// for each.
    /// </summary>
    public static void load_fov_data () {
        FmStatSharp.basic_fov = FlexiOptionsUI.get_fov_size (FlexiDataManager.road_float ("data_fov", 0.0f));
        FlexiOptionsUI.load_hand_fov_data ();
    }

    public static void load_hand_fov_data () {
        FmStatSharp.hand_fov = FlexiOptionsUI.get_hand_fov_size (FlexiDataManager.road_float ("data_fov", 0.0f));
    }

    /// <summary>
    /// Both fields follow the same slider value, so the hand FOV moves at half the rate of the
    /// basic FOV.
    /// </summary>
    public void on_fov_change (float input) {
        FmStatSharp.basic_fov = FlexiOptionsUI.get_fov_size (input);
        FmStatSharp.hand_fov = FlexiOptionsUI.get_hand_fov_size (input);
    }

    public static float get_fov_size (float p_input) {
        // 0 gives 60, 0.5 gives 90, and 1 gives 120.
        return 60.0f + 60.0f * p_input;
    }

    public static float get_hand_fov_size (float p_input) {
        // 0 gives 60, 0.5 gives 75, and 1 gives 90.
        return 60.0f + 30.0f * p_input;
    }
}
