/*
 * A slider option entry whose float value can persist through FlexiDataManager under data_key.
 * Moving the slider calls on_slider_change, which updates stat and redraws without saving.
 * on_end_drag commits the slider value through set_stat, which saves and then redraws. set_info
 * sets the slider range before loading and redrawing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComSlider : MonoBehaviour {

	public string title;
	public string cd;
	public bool is_store_data;
	public string data_key;

	public float stat = 0.5f;
	public float default_stat = 0.5f;
	public float stat_max = 1.0f;
	public float stat_min;
	public Text text_label;
	public Slider slider_data;

	OptionFloatDelegate on_change_delegate;

	//---
	void Start () {
		load_data ();
		refresh_view ();
	}

	//----
	public void set_info(string p_title, string p_cd, bool p_is_store_data, string p_data_key, float p_stat, float p_stat_min, float p_stat_max, OptionFloatDelegate p_on_change_delegate = null){
		title = p_title + ":";
		cd = p_cd;
		is_store_data = p_is_store_data;
		data_key = p_data_key;

		stat = p_stat;

		stat_min = p_stat_min;
		stat_max = p_stat_max;
		slider_data.minValue = stat_min;
		slider_data.maxValue = stat_max;

		// The default is the passed value, taken before any stored value is loaded.
		default_stat = stat;

		on_change_delegate = p_on_change_delegate;

		load_data ();
		refresh_view ();
	}

	//-----
	public void on_slider_change (float input) {
	
		// Saving is left to on_end_drag, so dragging alone writes nothing to FlexiDataManager.
		stat = input;
		refresh_view ();
	}

	//--
	public void on_end_drag () {
		set_stat (slider_data.value);
	}

	//----
	public void set_to_default () {
		set_stat (default_stat);

	}
	//---
	void set_stat (float p_stat) {
		stat = p_stat;
		store_data ();
		refresh_view ();
	}

	//---
	void refresh_view () {
		text_label.text = title;
		slider_data.value = stat;

		if (on_change_delegate != null) {
			on_change_delegate (stat);
		}
	}

	//---
	void load_data () {
		if (is_store_data == false) {
			return;
		}

		stat = FlexiDataManager.road_float (data_key, stat);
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
