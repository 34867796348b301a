// The game's ui_comp_input: a text entry of a form; input_value is the text entered in its InputField.
using UnityEngine;
using UnityEngine.UI;

public class ui_comp_input : MonoBehaviour {

	// the InputField on this object or below it
	public string input_value {
		get {
			return GetComponentInChildren<InputField>().text;
		}
	}
}
