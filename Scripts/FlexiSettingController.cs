/*
 * Drives the settings screen: Start reads saved values through FlexiDataManager and
 * DataController, shows them on labels and sliders, and pushes them into MobileMove so the
 * on-screen controls preview at once. Toggle handlers play a menu sound, flip a 0/1 flag, save it
 * immediately and update its label. Slider handlers turn a slider value into MobileMove scale or
 * position fields, then ask MobileMove.SP to lay the pad out again. Sensitivity, control size and
 * the nine button sliders are written by save_sensi_and_back. The static load_button_setting
 * rebuilds the same MobileMove values from storage without this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiSettingController : MonoBehaviour
{
    public GameObject control_button_label;
    /// <summary>
    /// The *_comp fields are cached in Start, so every handler that writes a label expects Start to
    /// have run first.
    /// </summary>
    Text control_button_label_comp;

    public GameObject control_size_slider_obj;
    Slider control_size_slider_comp;
    /// <summary>
    /// Holds the raw slider value, which is what save_sensi_and_back writes, not the scaled arrow
    /// size.
    /// </summary>
    float control_size;

    public GameObject sound_button_label;
    Text sound_button_label_comp;

    public GameObject slider_obj;
    Slider sensi_slider_comp;
    /// <summary>
    /// Kept in sensitivity units, which is the slider fraction times max_sensi.
    /// </summary>
    float sensi;

    public GameObject block_shadow_label;
    Text block_shadow_label_comp;


	public Slider slider_gun_size;
	public Slider slider_gun_v;
	public Slider slider_gun_h;
	
	public Slider slider_jump_size;
	public Slider slider_jump_v;
	public Slider slider_jump_h;

	public Slider slider_aim_size;
	public Slider slider_aim_v;
	public Slider slider_aim_h;

	public Text aim_button_text;
	public FlexiZoomButton aim_button_comp;

    /// <summary>
    /// Divisor between stored sensitivity and slider position: a stored 1 shows as 0.5 on the
    /// slider, and a stored 2 shows as 1.
    /// </summary>
    float max_sensi = 2f;

    void Start()
    {
        control_button_label_comp = control_button_label.GetComponent<Text>();
        // Stored values other than 0 and 1 leave the label text as it was set in the scene.
        if (DataController.data_control == 1)
        {
            control_button_label_comp.text = "JOYSTICK";
        }
        else if (DataController.data_control == 0)
        {
            control_button_label_comp.text = "D-PAD";
        }

        sound_button_label_comp = sound_button_label.GetComponent<Text>();
        if (DataController.data_sound == 1)
        {
            sound_button_label_comp.text = "ON";
        }
        else if (DataController.data_sound == 0)
        {
            sound_button_label_comp.text = "OFF";
        }

		// Lets the menu music follow the loaded sound flag; this is skipped when no manager
		// instance exists.
		if( FlexiMenuBgmManager.SP != null )
		{
			FlexiMenuBgmManager.SP.refresh_menu_bgm();
		}

        block_shadow_label_comp = block_shadow_label.GetComponent<Text>();
        if (DataController.data_block_shadow == 1)
        {
            block_shadow_label_comp.text = "ON";
        }
        else if (DataController.data_block_shadow == 0)
        {
            block_shadow_label_comp.text = "OFF";
        }



        sensi_slider_comp = slider_obj.GetComponent<Slider>();

        // With nothing saved the default is 1, which puts the slider at 0.5.
        sensi = FlexiDataManager.road_float("data_sensi", 1f);

        // Calling the handler directly sets sensi without depending on the slider's change event.
        on_sensitivity_change(((float)sensi) / ((float)max_sensi));
        sensi_slider_comp.value = ((float)sensi) / ((float)max_sensi);

        control_size_slider_comp = control_size_slider_obj.GetComponent<Slider>();

        control_size = FlexiDataManager.road_float("data_control_size", 0.5f);

        // Applies the arrow size to MobileMove straight away, before the slider is set.
        on_control_size_change(control_size);
        control_size_slider_comp.value = control_size;

        // Applies the loaded control mode again, which also writes it back to storage and turns
        // MobileMove's joystick on or off.
        select_control(DataController.data_control);

        // Button sliders are loaded last; setting their values may fire the on_*_change handlers,
        // which use MobileMove.SP.
        init_buttons();
    }


    /// <summary>
    /// Switches between the two modes; any other stored value is left unchanged, but the sound
    /// still plays.
    /// </summary>
    public void toggle_control()
    {
        Debug.Log("toggle control");

		FlexiSeManager.play_menu_se( 0 );

        if( DataController.data_control == 1 )
        {
            select_control(0);
        }
        else if (DataController.data_control == 0)
        {
            select_control(1);
        }
    }

    /// <summary>
    /// Saves the mode at once and copies it into both the DataController and MobileMove statics;
    /// values other than 0 or 1 do nothing.
    /// </summary>
    public void select_control(int p_control)
    {
        if ( p_control == 0)
        {
            FlexiDataManager.write_data("data_control", 0);

            DataController.data_control = 0;
            MobileMove.data_control = 0;

            control_button_label_comp.text = "D-PAD";
            MobileMove.SP.joystick_off();
        }
        else if (p_control == 1)
        {
            FlexiDataManager.write_data("data_control", 1);
            DataController.data_control = 1;
            MobileMove.data_control = 1;

            control_button_label_comp.text = "JOYSTICK";
            MobileMove.SP.joystick_on();
        }
    }

    /// <summary>
    /// Flips and saves the sound flag, then has the menu music manager read it again so the music
    /// follows immediately.
    /// </summary>
    public void toggle_sound()
    {
        Debug.Log("toggle sound");

		FlexiSeManager.play_menu_se( 0 );

        if( DataController.data_sound == 1 )
        {
            FlexiDataManager.write_data("data_sound", 0);
            DataController.data_sound = 0;

            sound_button_label_comp.text = "OFF";
        }
        else if (DataController.data_sound == 0)
        {
            FlexiDataManager.write_data("data_sound", 1);
            DataController.data_sound = 1;

            sound_button_label_comp.text = "ON";
        }

		if( FlexiMenuBgmManager.SP != null )
		{
			FlexiMenuBgmManager.SP.refresh_menu_bgm();
		}
    }

    public void toggle_block_shadow()
    {
        Debug.Log("toggle_block_shadow");

		FlexiSeManager.play_menu_se( 0 );

        if (DataController.data_block_shadow == 1)
        {
            set_block_shadow(0);
        }
        else if (DataController.data_block_shadow == 0)
        {
            set_block_shadow(1);
        }
    }
    /// <summary>
    /// Any nonzero p_stat counts as on.
    /// </summary>
    public void set_block_shadow(int p_stat)
    {
        if (p_stat == 0)
        {
            FlexiDataManager.write_data("data_block_shadow", 0);
            DataController.data_block_shadow = 0;
            block_shadow_label_comp.text = "OFF";
        }
        else
        {
            FlexiDataManager.write_data("data_block_shadow", 1);
            DataController.data_block_shadow = 1;
            block_shadow_label_comp.text = "ON";
        }
    }
    /// <summary>
    /// Resets the control mode to joystick in storage, in DataController and on the label.
    /// </summary>
    public void set_to_default()
    {
        FlexiDataManager.write_data("data_control", 1);
        DataController.data_control = 1;
        control_button_label_comp.text = "JOYSTICK";
    }


    /// <summary>
    /// Scales the slider fraction to sensitivity units, so 0.75 gives 1.5; it stays in memory until
    /// save_sensi_and_back writes it.
    /// </summary>
    public void on_sensitivity_change(float input)
    {

        sensi = input * max_sensi;

        input = Mathf.Round(input * 100) / 100 * max_sensi;
    }
    public void on_control_size_change(float input)
    {
        control_size = input;
        // Arrow size is 30% of screen height at input 0.5 and 60% at input 1; for example, 0.5 on
        // a 1080-pixel screen gives 1080*0.3*1 = 324.
        MobileMove.SP.set_arrow_size(Screen.height * 0.3f * (input * 2f));

        // Sends the doubled size to any component on this object that has joystick_size_change; a
        // missing receiver is not an error.
        base.gameObject.SendMessage("joystick_size_change", input * 2f, SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Writes sensitivity, control size and every button slider; the toggles were already saved
    /// when they were flipped.
    /// </summary>
    public void save_sensi_and_back()
    {
        Debug.Log("save sensi");
        FlexiDataManager.write_data("data_sensi", sensi);

        FlexiDataManager.write_data("data_control_size", control_size);

        save_buttons_setting();
    }




	public void init_buttons()
	{
		// These defaults match load_button_setting and set_to_default_buttons, so an unsaved
		// layout looks the same everywhere.
		slider_gun_size.value = FlexiDataManager.road_float ("data_gun_b_size", 0.5f);
		slider_gun_v.value = FlexiDataManager.road_float ("data_gun_b_v", 0.5f);
		slider_gun_h.value = FlexiDataManager.road_float ("data_gun_b_h", 0.75f);

		
		slider_jump_size.value = FlexiDataManager.road_float ("data_jump_b_size", 0.5f);
		slider_jump_v.value = FlexiDataManager.road_float ("data_jump_b_v", 0.5f);
		slider_jump_h.value = FlexiDataManager.road_float ("data_jump_b_h", 0.75f);


		slider_aim_size.value = FlexiDataManager.road_float ("data_aim_b_size", 0.5f);
		slider_aim_v.value = FlexiDataManager.road_float ("data_aim_b_v", 0.5f);
		slider_aim_h.value = FlexiDataManager.road_float ("data_aim_b_h", 0.75f);

		// Loads the saved aim flag into MobileMove, then passes it back through
		// set_aim_button_setting so the button text matches.
		load_aim_button_setting ();
		set_aim_button_setting (MobileMove.is_aim_enable);
	}


	/// <summary>
	/// Static, so it runs without this screen; the gun and jump values go through the same
	/// conversions the live slider handlers use.
	/// </summary>
	public static void load_button_setting(){

		MobileMove.gun_button_scale = get_option_size (FlexiDataManager.road_float ("data_gun_b_size", 0.5f));
		MobileMove.gun_button_v = get_vertical_pos (FlexiDataManager.road_float ("data_gun_b_v", 0.5f));
		MobileMove.gun_button_h = get_horizontal_pos (FlexiDataManager.road_float ("data_gun_b_h", 0.75f));
		
		MobileMove.jump_button_scale = get_option_size (FlexiDataManager.road_float ("data_jump_b_size", 0.5f));
		MobileMove.jump_button_v = get_vertical_pos (FlexiDataManager.road_float ("data_jump_b_v", 0.5f));
		MobileMove.jump_button_h = get_horizontal_pos (FlexiDataManager.road_float ("data_jump_b_h", 0.75f));

		MobileMove.aim_button_scale = get_aim_button_size (FlexiDataManager.road_float ("data_aim_b_size", 0.5f));
		// The raw aim inputs are kept in MobileMove alongside the converted positions.
		MobileMove.aim_button_input_v = FlexiDataManager.road_float ("data_aim_b_v", 0.5f);
		MobileMove.aim_button_input_h = FlexiDataManager.road_float ("data_aim_b_h", 0.75f);
		MobileMove.aim_button_v = get_aim_button_y(MobileMove.aim_button_input_v);
		MobileMove.aim_button_h = get_aim_button_x(MobileMove.aim_button_input_h);

		load_aim_button_setting ();
	}

	public static void load_aim_button_setting(){
		// A missing key defaults to 1, so the aim button starts enabled; any stored value other
		// than 1 disables it.
		int v = FlexiDataManager.road_int ("data_is_aim_enable", 1);
		if (v == 1) {
			MobileMove.is_aim_enable = true;
		} else {
			MobileMove.is_aim_enable = false;
		}
	}

	public static void save_aim_button_setting(){
		if (MobileMove.is_aim_enable) {
			FlexiDataManager.write_data ("data_is_aim_enable", 1);
		} else {
			FlexiDataManager.write_data ("data_is_aim_enable", 0);
		}
	}

	/// <summary>
	/// Reads straight from the sliders, so it saves whatever they show, including values put there
	/// by set_to_default_buttons.
	/// </summary>
	public void save_buttons_setting()
	{
		FlexiDataManager.write_data ("data_gun_b_size", slider_gun_size.value);
		FlexiDataManager.write_data ("data_gun_b_v", slider_gun_v.value);
		FlexiDataManager.write_data ("data_gun_b_h", slider_gun_h.value);

		FlexiDataManager.write_data ("data_jump_b_size", slider_jump_size.value);
		FlexiDataManager.write_data ("data_jump_b_v", slider_jump_v.value);
		FlexiDataManager.write_data ("data_jump_b_h", slider_jump_h.value);

		FlexiDataManager.write_data ("data_aim_b_size", slider_aim_size.value);
		FlexiDataManager.write_data ("data_aim_b_v", slider_aim_v.value);
		FlexiDataManager.write_data ("data_aim_b_h", slider_aim_h.value);

		save_aim_button_setting ();
	}

	/// <summary>
	/// Only moves the sliders and sets the aim flag; nothing is stored until save_buttons_setting
	/// runs.
	/// </summary>
	public void set_to_default_buttons()
	{
		slider_gun_size.value = 0.5f;
		slider_gun_v.value = 0.5f;
		slider_gun_h.value = 0.75f;
			
		slider_jump_size.value = 0.5f;
		slider_jump_v.value = 0.5f;
		slider_jump_h.value = 0.75f;

		
		slider_aim_size.value = 0.5f;
		slider_aim_v.value = 0.5f;
		slider_aim_h.value = 0.75f;

		set_aim_button_setting (true);
	}

	/// <summary>
	/// Maps slider 0..1 to scale 0.5..1.5, so the default 0.5 gives 1.
	/// </summary>
	public static float get_option_size(float p_input)
	{
		return p_input + 0.5f;
	}

	public static float get_vertical_pos(float p_input)
	{
		// Inverted mapping: slider 0 gives 2 and slider 1 gives 0, so the default 0.5 gives 1.
		return (1f - p_input) * 2f;
	}

	public static float get_horizontal_pos(float p_input)
	{
		// Inverted with a span of 4, so the default 0.75 gives (1-0.75)*4 = 1.
		return (1f - p_input) * 4f;
	}

	/// <summary>
	/// Each live handler updates one MobileMove field, then set_dpad_pos_and_size lays out the
	/// buttons again.
	/// </summary>
	public void on_gun_size_change(float input)
	{
		MobileMove.gun_button_scale = get_option_size (input);
		MobileMove.SP.set_dpad_pos_and_size ();
	}

	public void on_gun_vertival_change(float input)
	{
		MobileMove.gun_button_v = get_vertical_pos(input);
		MobileMove.SP.set_dpad_pos_and_size ();
	}

	public void on_gun_horizontal_change(float input)
	{
		MobileMove.gun_button_h = get_horizontal_pos(input);
		MobileMove.SP.set_dpad_pos_and_size ();
	}

	public void on_jump_size_change(float input){
		MobileMove.jump_button_scale = get_option_size (input);
		MobileMove.SP.set_dpad_pos_and_size ();
	}
	
	public void on_jump_vertival_change(float input)
	{
		MobileMove.jump_button_v = get_vertical_pos(input);
		MobileMove.SP.set_dpad_pos_and_size ();
	}
	
	public void on_jump_horizontal_change(float input)
	{
		MobileMove.jump_button_h = get_horizontal_pos(input);
		MobileMove.SP.set_dpad_pos_and_size ();
	}

	/// <summary>
	/// The live aim size handler uses the generic size conversion, while the load path uses
	/// get_aim_button_size. A size preview can therefore differ from the layout applied after a
	/// reload.
	/// </summary>
	public void on_aim_size_change(float input){
		MobileMove.aim_button_scale = get_option_size(input);
		MobileMove.SP.set_dpad_pos_and_size ();
		// Refreshing the aim button makes its preview follow the new scale.
		aim_button_comp.refresh ();
	}
	
	public void on_aim_vertival_change(float input){
		// The raw value is stored as well, as load_button_setting does.
		MobileMove.aim_button_input_v = input;
		MobileMove.aim_button_v = get_aim_button_y(input);
		MobileMove.SP.set_dpad_pos_and_size ();
		aim_button_comp.refresh ();
	}
	
	public void on_aim_horizontal_change(float input){
		MobileMove.aim_button_input_h = input;
		MobileMove.aim_button_h = get_aim_button_x(input);
		MobileMove.SP.set_dpad_pos_and_size ();
		aim_button_comp.refresh ();
	}

	public static float get_aim_button_size(float p_input){
		// Gives scale 0 at input 0, 1 at 0.5 and 2 at 1, which is twice the span of
		// get_option_size.
		return 1f + 2f * (p_input - 0.5f);
	}

	public static float get_aim_button_y(float p_input){
		// Linear with 400 per slider unit, centred on the default 0.5; input 0.6 gives 69.20357 +
		// 40 = 109.20357.
		return 69.20357f + 400f * (p_input - 0.5f);
	}

	public static float get_aim_button_x(float p_input){
		// Same slope, centred on the default 0.75; input 0.5 gives -98.51086 - 100 = -198.51086.
		return -98.51086f + 400f * (p_input - 0.75f);
	}

	/// <summary>
	/// Flips the aim flag in memory only; save_aim_button_setting is what stores it.
	/// </summary>
	public void toggle_aim_button_setting()
	{
		FlexiSeManager.play_menu_se( 0 );

		if (MobileMove.is_aim_enable) {
			aim_button_off ();
		}else {
			aim_button_on ();
		}
	}
	public void set_aim_button_setting(bool p_aim)
	{
		if (p_aim) {
			aim_button_on ();
		}else {
			aim_button_off ();
		}
	}

	/// <summary>
	/// The label and the MobileMove flag always change together, so the text matches the mode.
	/// </summary>
	public void aim_button_on()
	{
		aim_button_text.text = "ALWAYS ON";
		MobileMove.is_aim_enable = true;
	}

	public void aim_button_off()
	{
		aim_button_text.text = "SNIPER RIFLE ONLY";
		MobileMove.is_aim_enable = false;
	}
}
