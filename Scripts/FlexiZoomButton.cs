/*
 * Scales and places the aim button from saved settings each time it is enabled. Inputs from 0 to 1
 * map to offsets from -250 to 250.
 */
using UnityEngine;

public class FlexiZoomButton : MonoBehaviour
{
	private void Start() {
	}

	private void OnEnable() {
		refresh();
	}

	public void refresh() {
		base.transform.localScale = new Vector3(1f, 1f, 1f) * MobileMove.aim_button_scale;
		base.transform.localPosition = new Vector3(500f * (MobileMove.aim_button_input_h - 0.5f), 500f * (MobileMove.aim_button_input_v - 0.5f), 0f);
	}
}
