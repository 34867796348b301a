/*
 * Shows a level badge, XP progress bar and attack/defence boost percentages in a canvas group,
 * then fades the panel out. set_info fills the widgets and calls show_ui, which restarts a
 * four-second countdown that Update runs down. The countdown pauses while
 * FmStatSharp.is_item_slots_disp is set. show_ui(true) keeps the panel up until hide_ui is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiLevelUI : MonoBehaviour {

	public CanvasGroup group_comp;

	public Text text_level;
	public Image bg_level;
	public Text text_progress;
	public Image bar_level;

	public Text text_attack_boost;
	public Text text_defence_boost;

	private float show_time;
	private bool show_always;

	private float show_duration = 4;

	void Start () {
	
	}

	void Update () {

		if (show_always) {
			return;
		}

		if (show_time > 0) {
			if (!FmStatSharp.is_item_slots_disp) {
				show_time -= Time.deltaTime;
			}

			// Alpha equals the seconds left, so with 0.5 s remaining the panel is half
			// transparent.
			if (show_time <= 1) {
				group_comp.alpha = show_time;
			}

			if (show_time <= 0) {
				hide_ui ();
			}
		}

	}

	public void set_info(FlexiLevel p_level, bool show_added_xp) {
		text_level.text = p_level.current_level.ToString();
		text_progress.text = p_level.get_progress_str(show_added_xp);
		bar_level.fillAmount = p_level.get_progress_rate();

		if (text_attack_boost) {
			// A weapon boost rate of 1.25 for the current PvE level gives (1.25 - 1) * 100 = 25,
			// shown as ATTACK +25%.
			text_attack_boost.text = string.Format("ATTACK +{0}%",
				Mathf.RoundToInt((FlexiLevelManager.GetLevelBoostRateWeapon(FlexiLevelManager.SP.get_pve_current_level()) - 1 ) * 100));
		}

		if (text_defence_boost) {
			text_defence_boost.text = string.Format("DEFENCE +{0}%",
				Mathf.RoundToInt((FlexiLevelManager.GetLevelBoostRateArmor(FlexiLevelManager.SP.get_pve_current_level()) - 1 ) * 100));
		}

		show_ui ();
	}

	public void set_colors(FlexiLevel p_level) {
		text_level.color = p_level.color_level_number_text;
		bg_level.color = p_level.color_level_number_bg;
		bar_level.color = p_level.color_progress_bar;
	}

	/// <summary>
	/// A plain show_ui() call does not clear a show_always flag set earlier; only hide_ui clears
	/// it.
	/// </summary>
	public void show_ui(bool is_always = false) {
		if (is_always) {
			show_always = true;
		}
		group_comp.alpha = 1;
		show_time = show_duration;
		gameObject.SetActive (true);
	}
		
	public void hide_ui() {
		show_time = 0;
		show_always = false;
		gameObject.SetActive (false);
	}
}
