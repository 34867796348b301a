/*
 * Shows a timed message: set_info or set_score_info fills the text, toggles the typewriter and
 * starts fade_time counting down in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiGeneralMes : MonoBehaviour {
	public UnityEngine.UI.Text text_mes;
	public UnityEngine.UI.Text score_mes;

	public Animation anim_comp;
	public Animation anim_bg_comp;
	public FlexiTypewriter type_writer_comp;
	public CanvasGroup canvas_comp;

	private float fade_time = 0f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha is 2 × fade_time in the last half second, so 0.5 s left gives 1 and 0.25 s gives
		// 0.5. At zero the whole GameObject is destroyed, so a panel needs a positive time before
		// its first Update.
		if (fade_time > 0f) {
			fade_time -= Time.deltaTime;
			if (fade_time < 0.5f) {
				canvas_comp.alpha = 2*fade_time;
			}
		} else {
			Destroy(this.gameObject);
		}
	}

	public void set_info(string p_text, float p_fade_time, bool is_type_writer, bool is_flickering) {
		text_mes.text = p_text;
		type_writer_comp.enabled = is_type_writer;
		anim_comp.enabled = is_flickering;
		
		fade_time = p_fade_time;
		if (anim_bg_comp) {
			anim_bg_comp.Play("text_mes_effect");
		}
	}

	public void set_score_info(string p_text, int p_score, float p_fade_time, bool is_type_writer) {
		text_mes.text = p_text;
		score_mes.text = p_score.ToString ();
		type_writer_comp.enabled = is_type_writer;
		
		fade_time = p_fade_time;
	}
}
