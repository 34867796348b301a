using UnityEngine;
using UnityEngine.UI;

// a UI entry overview instance
[System.Serializable]
public class entry_overview : MonoBehaviour {
	public Text key_obj;
	public Text data_obj;
	/// <summary>
	/// Only the key text is required; data_obj may be unassigned, as on header entries, so its
	/// write is skipped.
	/// </summary>
	public virtual void set_info (string p_key, string p_data) {
		key_obj.text = p_key;
		// make sure data object exists
		if(data_obj) {
			data_obj.text = p_data;
		}
	}
}
