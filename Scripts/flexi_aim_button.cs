/*
 * Each time the object is enabled, scales it and places it on its local x and y using the aim
 * button settings held in MobileMove.
 */
using UnityEngine;

[System.Serializable]
public class flexi_aim_button : MonoBehaviour {
	public virtual void Awake () {
	
	}

	public virtual void OnEnable () {
		// size
		transform.localScale = new Vector3(1f, 1f, 1f) * MobileMove.aim_button_scale;
		// pos
		float tmp_v;
		Vector3 v3;
		tmp_v = MobileMove.aim_button_v;
		v3 = transform.localPosition;
		v3.y = tmp_v;
		transform.localPosition = v3;

		tmp_v = MobileMove.aim_button_h;
		v3 = transform.localPosition;
		v3.x = tmp_v;
		transform.localPosition = v3;
	}

}
