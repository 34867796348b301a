/*
 * Mutes or unmutes the menu music from the stored sound setting, at Start and on each
 * refresh_menu_bgm call.
 */
using UnityEngine;

public class FlexiMenuBgmManager : MonoBehaviour {

	public static FlexiMenuBgmManager SP;

	private AudioSource audio_source_comp;

	void Awake () {
		SP = this;
		audio_source_comp = this.GetComponent<AudioSource> ();
	}

	void Start () {
		refresh_menu_bgm ();
	}

	public void refresh_menu_bgm() {
		// A setting of 0 mutes the music; any other value plays it.
		if (DataController.data_sound == 0) {
			SP.bgm_off ();
		} else {
			SP.bgm_on ();
		}
	}

	public void bgm_on() {
		audio_source_comp.mute = false;
	}

	public void bgm_off() {
		audio_source_comp.mute = true;
	}
}
