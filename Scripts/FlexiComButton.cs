/*
 * Holds a button's group code and label, and runs the callback given to set_info when
 * button_pushed is called; with no callback, pushing does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComButton : MonoBehaviour {

	public string group_cd;
	public Text button_label;

	OptionNoParamDelegate push_delegate;

	//---
	public void set_info(string p_group_cd, string p_label_name, OptionNoParamDelegate p_func = null){
		group_cd = p_group_cd;
		button_label.text = p_label_name;

		push_delegate = p_func;
	}

	//---
	public void button_pushed(){
		if (push_delegate != null) {
			push_delegate ();
		}
	}

}
