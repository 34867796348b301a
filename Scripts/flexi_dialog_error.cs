/*
 * Writes a passed message into the dialog's text; ugui_adventure_ui reaches it through
 * SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class flexi_dialog_error : MonoBehaviour {
	public Text text_mes;
	public virtual void set_mes (string p_str) {
		text_mes.text = p_str;
	}
}
