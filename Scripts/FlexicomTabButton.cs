/*
 * A tab in a FlexiComUI panel. set_info stores the panel object, group code and label.
 * button_pushed sends select_tab_and_refresh with the group code to that object, which then
 * colours this tab through button_selected or button_deselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComTabButton : MonoBehaviour {

	public GameObject control_obj;
	public string group_cd;
	public string label_name;

	public Text button_label;
	public Image button_image;

	//---
	void Start () {
	
	}

	//-----
	public void set_info(GameObject p_control_obj, string p_group_cd, string p_label_name){
		control_obj = p_control_obj;
		group_cd = p_group_cd;
		label_name = p_label_name;

		button_label.text = label_name;
	}

	//---
	public void button_pushed () {
		control_obj.SendMessage ("select_tab_and_refresh", group_cd);
	}

	//---
	public void button_selected () {
		button_image.color = Color.cyan;
	}

	//---
	public void button_deselected () {
		button_image.color = new Color (0.8f, 0.8f, 0.8f);
	}
}
