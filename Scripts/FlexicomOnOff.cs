/*
 * An on/off option entry whose value can persist through FlexiDataManager under data_key. set_info
 * records the default, then loads any stored value and redraws; Start repeats the load and redraw.
 * Every change goes through set_stat, which saves when storing is on and then redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComOnOff : MonoBehaviour {

	public string title;
	public string cd;
	public bool is_store_data;
	public string data_key;

	public bool stat;
	public bool default_stat;
	public Text text_label;
	public Text text_data;

	OptionBoolDelegate on_change_delegate;

	//---
	void Start () {
		load_data ();
		refresh_view ();
	}

	//----
	public void set_info(string p_title, string p_cd, bool p_is_store_data, string p_data_key, bool p_stat, OptionBoolDelegate p_on_change_delegate = null){
		title = p_title+ ":";
		cd = p_cd;
		is_store_data = p_is_store_data;
		data_key = p_data_key;

		stat = p_stat;
		default_stat = stat;

		on_change_delegate = p_on_change_delegate;

		load_data ();
		refresh_view ();
	}

	//----
	public void button_pushed () {
		if (stat) {
			set_stat (false);
		} else {
			set_stat (true);
		}
	}


	//---
	void refresh_view () {
		text_label.text = title;
		
		if (stat) {
			text_data.text = "ON";
		} else {
			text_data.text = "OFF";
		}

		// The callback fires on every redraw, including those from set_info and Start, not only on
		// user toggles.
		if (on_change_delegate != null) {
			on_change_delegate (stat);
		}
	}

	//---
	public void set_to_default () {
		set_stat (default_stat);
	}

	//---
	void set_stat (bool p_stat) {
		stat = p_stat;
		store_data ();
		refresh_view ();
	}

	//---
	void load_data () {
		if (is_store_data == false) {
			return;
		}

		stat = FlexiDataManager.road_bool (data_key, stat);
	}

	//---
	void store_data () {
		if (is_store_data == false) {
			return;
		}

		FlexiDataManager.write_data (data_key, stat);
		FlexiDataManager.exec_save_data ();
	}
}
