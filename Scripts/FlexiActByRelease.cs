/*
 * Removes its GameObject on Start when any enabled flag matches the release settings in
 * FmStatSharp; the first matching check destroys it and returns. The two multiplayer flags are
 * opposites, so enabling both removes the object in every build.
 */
using UnityEngine;

public class FlexiActByRelease : MonoBehaviour {
	public bool is_no_multiplayer_release_destroy;
	public bool is_multiplayer_release_destroy;
	public bool is_no_adventure_mode_release_destroy;
	public bool is_no_human_base_mode_release_destroy;

	void Start () {
		if(is_no_multiplayer_release_destroy && FmStatSharp.is_no_multiplayer_release) {
			Destroy(gameObject);
			return;
		}
		if(is_multiplayer_release_destroy && !FmStatSharp.is_no_multiplayer_release) {
			Destroy(gameObject);
			return;
		}
		if(is_no_adventure_mode_release_destroy && FmStatSharp.is_no_adventure_mode_release) {
			Destroy(gameObject);
			return;
		}
		if(is_no_human_base_mode_release_destroy && FmStatSharp.is_no_human_base_mode_release) {
			Destroy(gameObject);
			return;
		}
	}
	
}
