/*
 * Clamps the object's local x position to the range min_x to max_x in LateUpdate, after other
 * scripts have moved it that frame, keeping y and z as they are; the constructor sets -250 and 250
 * as defaults, which inspector values can replace.
 */
using UnityEngine;

[System.Serializable]
public class flexi_panel_pos_limit : MonoBehaviour {
	public int max_x;
	public int min_x;

	private Transform my_transform;
	public flexi_panel_pos_limit(){
		// prepare for slider-like operation
		float cur_max_x = 250;
		float cur_min_x = -250;
		
		max_x = (int)cur_max_x;
		min_x = (int)cur_min_x;
	}
	
	// Use this for initialization
	public virtual void Awake () {
		my_transform = this.transform;
	}
	
	public virtual void LateUpdate() {

		// Example: with the defaults, an x of 300 becomes 250 and an x of -310 becomes -250, while
		// 120 is left alone.
		if(my_transform.localPosition.x > max_x) {
			int tmp_v;
			Vector3 v3;
			tmp_v = (int)max_x;
			v3 = my_transform.localPosition;
			v3.x = tmp_v;
			my_transform.localPosition = v3;
		}
		
		if(my_transform.localPosition.x < min_x) {
			int tmp_v;
			Vector3 v3;
			tmp_v = (int)min_x;
			v3 = my_transform.localPosition;
			v3.x = tmp_v;
			my_transform.localPosition = v3;
		}
	}
}
