/*
 * Stores a title and code, and shows the title on its Text when set_info is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiComLabel : MonoBehaviour {

	public string title;
	public string cd;

	public Text text_label;

	//---
	void Start () {
	
	}

	//---
	public void set_info(string p_title, string p_cd){
		title = p_title;
		cd = p_cd;

		text_label.text = title;
	}
}
