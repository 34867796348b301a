/*
 * Base for option panels built from instantiated prefab widgets. Tab buttons go under
 * contents_tab_button and entries go under a grid transform. Subclasses override
 * create_group_contents to fill a group, and select_tab_and_refresh highlights the matching tab
 * before rebuilding. Each create_ helper instantiates a prefab from
 * flexi_prefab_manager.SP.gui_prefabs, hands its arguments to the widget's set_info, then parents
 * and scales it. set_default_current_group resets the children of contents_general_grid through
 * messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComUI : MonoBehaviour {

	public Transform contents_tab_button;
	public Transform contents_general_grid;

	//----
	public virtual void create_group_contents(string p_group_cd){
	}
		
	/// <summary>
	/// FlexiComTabButton calls this by name through SendMessage with its group code, so the name
	/// and the single string parameter must stay as they are.
	/// </summary>
	public void select_tab_and_refresh (string p_group_cd) {
		select_tab (p_group_cd, contents_tab_button);
		create_group_contents (p_group_cd);
	}

	//---
	protected void select_tab (string p_group_cd, Transform p_contents_transform) {
		FlexiComTabButton loc_comp;
		foreach (Transform loc_tran in p_contents_transform) {
			loc_comp = loc_tran.gameObject.GetComponent<FlexiComTabButton> ();
			if (loc_comp != null) {
				if (loc_comp.group_cd == p_group_cd) {
					loc_comp.button_selected ();
				} else {
					loc_comp.button_deselected ();
				}
			}
		}
	}

	//---
	protected void clear_group_contents (Transform p_contents_transform) {
		// Destroy takes effect at the end of the frame, so the removed children still sit under
		// the transform until then.
		foreach (Transform loc_tran in p_contents_transform) {
			Destroy (loc_tran.gameObject);
		}
	}

	//----
	public void set_default_current_group () {
		// DontRequireReceiver lets children without set_to_default be skipped silently. The OnOff,
		// Select, Slider and TextInput entries revert to the value passed to their set_info and
		// save it when storing is on.
		foreach (Transform loc_tran in contents_general_grid) {
			loc_tran.gameObject.SendMessage ("set_to_default", SendMessageOptions.DontRequireReceiver);
		}
	}


	//----
	protected void create_tab_button(Transform p_tran, string p_group_cd, string p_label_name){
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [11]) as GameObject;
		FlexiComTabButton loc_comp = loc_obj.GetComponent<FlexiComTabButton> ();
		// The tab keeps this panel's GameObject, and its button_pushed sends
		// select_tab_and_refresh back here.
		loc_comp.set_info (this.gameObject, p_group_cd, p_label_name);

		loc_obj.transform.SetParent (p_tran);
		// SetParent keeps world transform by default, so the scale is set explicitly after
		// parenting; entries below use 1.3 instead.
		loc_obj.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}

	//---
	protected void create_entry_on_off(Transform p_tran, string p_title, string p_cd, bool p_is_store_data, string p_data_key, bool p_stat, OptionBoolDelegate p_on_change_delegate = null){
		// p_is_store_data and p_data_key decide whether the widget loads and saves its value
		// through FlexiDataManager. p_stat is the default and the fallback when nothing is stored.
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [7]) as GameObject;
		FlexiComOnOff loc_comp = loc_obj.GetComponent<FlexiComOnOff> ();
	
		loc_comp.set_info (p_title, p_cd, p_is_store_data, p_data_key, p_stat, p_on_change_delegate);

		loc_obj.transform.SetParent (p_tran);
		loc_obj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.0f);
	}

	//---
	protected void create_entry_slider(Transform p_tran, string p_title, string p_cd, bool p_is_store_data, string p_data_key, float p_stat, float p_stat_min, float p_stat_max, OptionFloatDelegate p_on_change_delegate = null){
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [8]) as GameObject;
		FlexiComSlider loc_comp = loc_obj.GetComponent<FlexiComSlider> ();

		loc_comp.set_info (p_title, p_cd, p_is_store_data, p_data_key, p_stat, p_stat_min, p_stat_max, p_on_change_delegate);

		loc_obj.transform.SetParent (p_tran);
		loc_obj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.0f);
	}

	//----
	protected FlexiComTextInput create_entry_text_input(Transform p_tran, string p_title, string p_cd, bool p_is_store_data, string p_data_key, string p_stat, OptionStringDelegate p_on_change_delegate = null){
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [9]) as GameObject;
		FlexiComTextInput loc_comp = loc_obj.GetComponent<FlexiComTextInput> ();

		loc_comp.set_info (p_title, p_cd, p_is_store_data, p_data_key, p_stat, p_on_change_delegate);

		loc_obj.transform.SetParent (p_tran);
		loc_obj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.0f);

		return loc_comp;
	}

	//----
	protected FlexiComSelect create_entry_select(Transform p_tran, string p_title, string p_cd, bool p_is_store_data, string p_data_key, int p_stat, int[] p_select_array,
		 KbnNameDelegate p_func, OptionIntDelegate p_on_change_delegate = null){
		// p_select_array lists the allowed values in cycling order. When p_func is not null, it
		// turns a value into the displayed text.
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [10]) as GameObject;
		FlexiComSelect loc_comp = loc_obj.GetComponent<FlexiComSelect> ();

		loc_comp.set_info (p_title, p_cd, p_is_store_data, p_data_key, p_stat, p_select_array, p_func, p_on_change_delegate);

		loc_obj.transform.SetParent (p_tran);
		loc_obj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.0f);

		return loc_comp;
	}

	//---
	protected void create_entry_label(Transform p_tran, string p_title, string p_cd){
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [12]) as GameObject;
		FlexiComLabel loc_comp = loc_obj.GetComponent<FlexiComLabel> ();

		loc_comp.set_info (p_title, p_cd);

		loc_obj.transform.SetParent (p_tran);
		loc_obj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.0f);
	}

	//---
	protected void create_entry_button(Transform p_tran, string p_title, string p_cd, OptionNoParamDelegate p_func = null){
		GameObject loc_obj = GameObject.Instantiate (flexi_prefab_manager.SP.gui_prefabs [13]) as GameObject;
		FlexiComButton loc_comp = loc_obj.GetComponent<FlexiComButton> ();

		// FlexiComButton.set_info takes the code first, so p_cd becomes group_cd and p_title
		// becomes the label.
		loc_comp.set_info (p_cd, p_title, p_func);

		loc_obj.transform.SetParent (p_tran);
		loc_obj.transform.localScale = new Vector3 (1.3f, 1.3f, 1.0f);
	}

}
