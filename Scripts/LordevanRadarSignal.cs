/*
 * Fades this object's CanvasGroup from opaque to clear over 1.5 seconds, once on spawn and again
 * each time show_signal restarts the countdown.
 */
using UnityEngine;

public class LordevanRadarSignal : MonoBehaviour {
	private CanvasGroup canvas_comp;

	private const float disp_duration = 1.5f;
	private float disp_time = disp_duration;

	private void Start() {
		canvas_comp = GetComponent<CanvasGroup>();
	}

	private void Update() {
		if ( disp_time > 0 ) {
			disp_time -= Time.deltaTime;
			canvas_comp.alpha = Mathf.Max( 0, disp_time / disp_duration );
		}
	}

	public void show_signal() {
		disp_time = disp_duration;
	}
}
