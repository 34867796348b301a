// The game's ui_comp_dic: a choice of a form, one Toggle per key; selected_key is the key of the chosen entry.
using UnityEngine;
using UnityEngine.UI;

public class ui_comp_dic : MonoBehaviour {

	// the entries: keys[i] belongs to toggles[i]
	public int[] keys;
	public Toggle[] toggles;

	// the key of the toggle that is on; the first key when none is
	public int selected_key {
		get {
			for (int i = 0; i < toggles.Length; i++) {
				if (toggles[i] != null && toggles[i].isOn) {
					return keys[i];
				}
			}
			return keys[0];
		}
	}
}
