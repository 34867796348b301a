// The game's flexi_dynamic_cross: the crosshair whose four lines open with the weapon's spread.
using UnityEngine;

public class flexi_dynamic_cross : MonoBehaviour {

	public static flexi_dynamic_cross SP;

	public Transform line_up;
	public Transform line_down;
	public Transform line_left;
	public Transform line_right;

	// the lines' distance from the centre at no spread, and per unit of spread
	public float min_gap = 8f;
	public float gap_per_spread = 4f;

	void Awake() {
		SP = this;
	}

	// p_spread: the current shooter's ProjectileSpread
	public void set_accuracy(float p_spread) {
		float gap = min_gap + p_spread * gap_per_spread;
		line_up.localPosition = new Vector3(0f, gap, 0f);
		line_down.localPosition = new Vector3(0f, -gap, 0f);
		line_left.localPosition = new Vector3(-gap, 0f, 0f);
		line_right.localPosition = new Vector3(gap, 0f, 0f);
	}
}
