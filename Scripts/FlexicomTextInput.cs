/*
 * A text option entry whose string value can persist through FlexiDataManager under data_key.
 * set_info records the default, then loads and redraws, as Start does again. Finishing an edit
 * commits the field text through set_stat, which saves when storing is on. Each redraw writes stat
 * back into the field and calls the change callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComTextInput : MonoBehaviour {

	public string title;
	public string cd;
	public bool is_store_data;
	public string data_key;

	public string stat = string.Empty;
	public string default_stat = string.Empty;
	public Text text_label;
	public InputField input_field;

	OptionStringDelegate on_change_delegate;

	//---
	void Start () {
		load_data ();
		refresh_view ();
	}

	//----
	public void set_info(string p_title, string p_cd, bool p_is_store_data, string p_data_key, string p_stat, OptionStringDelegate p_on_change_delegate = null){
		title = p_title + ":";
		cd = p_cd;
		is_store_data = p_is_store_data;
		data_key = p_data_key;

		stat = p_stat;
		default_stat = stat;

		on_change_delegate = p_on_change_delegate;

		load_data ();
		refresh_view ();
	}

	//--
	public void on_end_edit () {
		Debug.Log ("on_end_edit");
	
		set_stat (input_field.text);
	}

	//---
	void refresh_view () {
		text_label.text = title;
		input_field.text = stat;

		if (on_change_delegate != null) {
			on_change_delegate (stat);
		}
	}

	//----
	public void set_to_default () {
		set_stat (default_stat);

	}

	void set_stat (string p_stat) {
		stat = p_stat;
		store_data ();
		refresh_view ();
	}

	//---
	void load_data () {
		if (is_store_data == false) {
			return;
		}

		// The current stat, which is the value given to set_info, is the fallback when nothing is
		// stored.
		stat = FlexiDataManager.road_string (data_key, stat);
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
