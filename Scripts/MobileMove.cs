// The game's MobileMove: the on-screen controls' layout, set by the options screens and read by the buttons (FlexiDpadManager, FlexiZoomButton, flexi_aim_button).
using UnityEngine;

public class MobileMove : MonoBehaviour {

	public static MobileMove SP;

	// "data_control": 0 d-pad, 1 joystick
	public static int data_control = 0;

	// button scale (1 is the default size) and offsets in button units from the home position (1 is home)
	public static float gun_button_scale = 1f;
	public static float gun_button_h = 1f;
	public static float gun_button_v = 1f;
	public static float jump_button_scale = 1f;
	public static float jump_button_h = 1f;
	public static float jump_button_v = 1f;

	// aim button: scale, position in local units, and the raw slider values (0..1) it was set from
	public static float aim_button_scale = 1f;
	public static float aim_button_h = FlexiSettingController.get_aim_button_x(0.75f);
	public static float aim_button_v = FlexiSettingController.get_aim_button_y(0.5f);
	public static float aim_button_input_h = 0.75f;
	public static float aim_button_input_v = 0.5f;
	// false shows the aim button only with a sniper rifle
	public static bool is_aim_enable = true;

	// the two move controls this object switches between
	public GameObject joystick_obj;
	public GameObject dpad_obj;

	void Awake() {
		SP = this;
	}

	void Start() {
		data_control = FlexiDataManager.road_int("data_control", 0);
		if (data_control == 1) {
			joystick_on();
		} else {
			joystick_off();
		}
	}

	public void joystick_on() {
		joystick_obj.SetActive(true);
		dpad_obj.SetActive(false);
	}

	public void joystick_off() {
		joystick_obj.SetActive(false);
		dpad_obj.SetActive(true);
	}

	/// <summary>
	/// Scales the joystick (1 is the default size).
	/// </summary>
	public void joystick_size_change(float p_scale) {
		joystick_obj.transform.localScale = new Vector3(p_scale, p_scale, p_scale);
	}

	/// <summary>
	/// Sets the d-pad's size in pixels; its default size is 30% of the screen height.
	/// </summary>
	public void set_arrow_size(float p_size) {
		if (dpad_obj && Screen.height > 0) {
			float scale = p_size / (Screen.height * 0.3f);
			dpad_obj.transform.localScale = new Vector3(scale, scale, scale);
		}
	}

	/// <summary>
	/// Lays out the buttons again from the statics above.
	/// </summary>
	public void set_dpad_pos_and_size() {
		if (FlexiDpadManager.SP != null) {
			FlexiDpadManager.SP.refresh_buttons();
		}
	}
}
