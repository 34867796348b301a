/*
 * An option entry that cycles through a fixed list of integers, keeping both the value (stat) and
 * its position in select_array (current_selected_index). push_up and push_down step the index with
 * wrap-around, copy the value there into stat, save when storing is on and redraw. select_next
 * repeats the last direction used. Redraws show the value, or the text kbn_name_delegate returns
 * for it, and call the change callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComSelect : MonoBehaviour {

	public string title;
	public string cd;
	public bool is_store_data;
	public string data_key;

	public int stat;
	public int default_stat;
	public Text text_label;
	public Text text_data;

	KbnNameDelegate kbn_name_delegate;
	OptionIntDelegate on_change_delegate;

	/// <summary>
	/// Starts upward, so select_next before any push moves up.
	/// </summary>
	int last_direction = DIRECTION_UP;

	const int DIRECTION_UP = 1;
	const int DIRECTION_DOWN = 2;

	public int current_selected_index;
	public int[] select_array;

	//---
	void Start () {
		load_data ();
		refresh_view ();
	}

	//--
	public void set_info(string p_title, string p_cd, bool p_is_store_data, string p_data_key, int p_stat, int[] p_select_array, 
		KbnNameDelegate p_func, OptionIntDelegate p_on_change_delegate = null){
		title = p_title + ":";
		cd = p_cd;
		is_store_data = p_is_store_data;
		data_key = p_data_key;

		stat = p_stat;
		default_stat = stat;

		select_array = p_select_array;

		kbn_name_delegate = p_func;

		on_change_delegate = p_on_change_delegate;

		// Computed before load_data so the index matches p_stat even when storing is off;
		// load_data recomputes it for a stored value.
		current_selected_index = get_index_from_stat (stat);

		load_data ();
		refresh_view ();
	}

	//---
	void refresh_view () {
		text_label.text = title;

		if (kbn_name_delegate == null) {
			text_data.text = select_array [current_selected_index].ToString();
		} else {
			text_data.text = kbn_name_delegate (select_array [current_selected_index]);
		}

		if (on_change_delegate != null) {
			on_change_delegate (stat);
		}
	}

	//----
	void load_data () {
		if (is_store_data == false) {
			return;
		}
			
		stat = FlexiDataManager.road_int (data_key, stat);

		current_selected_index = get_index_from_stat (stat);
	}

	//---
	void store_data () {
		if (is_store_data == false) {
			return;
		}

		FlexiDataManager.write_data (data_key, stat);
		FlexiDataManager.exec_save_data ();
	}

	//----
	public void push_up () {
		if (select_array == null) {
			return;
		}

		last_direction = DIRECTION_UP;

		// With select_array {10, 20, 30}, a push up from index 2 wraps to index 0 and sets stat to
		// 10.
		if (current_selected_index == select_array.Length-1) {
			current_selected_index = 0;
		} else {
			current_selected_index++;
		}

		stat = select_array [current_selected_index];

		store_data ();

		refresh_view ();
	}

	//-----
	public void push_down () {
		if (select_array == null) {
			return;
		}

		last_direction = DIRECTION_DOWN;

		if (current_selected_index == 0) {
			current_selected_index = select_array.Length-1;
		} else {
			current_selected_index--;
		}

		stat = select_array [current_selected_index];

		store_data ();

		refresh_view ();
	}

	//----
	public void select_next () {
		if (last_direction == DIRECTION_UP) {
			push_up ();
		} else {
			push_down ();
		}
	}

	//---
	public void set_to_default () {
		set_stat (default_stat);
	}

	//---
	void set_stat (int p_stat) {
		stat = p_stat;
		current_selected_index = get_index_from_stat (stat);
		store_data ();
		refresh_view ();

	}

	/// <summary>
	/// Returns the first matching position. A value not in the array falls back to index 0, so the
	/// display shows select_array[0] while stat keeps the unmatched value.
	/// </summary>
	int get_index_from_stat (int p_stat) {
		for (int i=0; i<select_array.Length; i++) {
			if (select_array [i] == p_stat) {
				return i;
			}
		}

		return 0;
	}

}
