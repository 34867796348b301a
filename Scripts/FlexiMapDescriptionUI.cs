/*
 * Fills a stage-detail window. open_win looks up a GameStage by name, shows its title and
 * thumbnail, and adds EntryStageLevel rows for its levels under contents_obj. set_current_entry
 * records the chosen row and fills the level, status and description texts from it. goto_stage
 * uses that row to set the game mode and load the loading scene. close_win destroys the rows and
 * clears the selection, and SP points at the most recently awakened instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiMapDescriptionUI : MonoBehaviour {

	public static FlexiMapDescriptionUI SP;

	private int current_type;
	private GameStage current_comp;
	private EntryStageLevel current_selected_entry;

	public GameObject contents_obj;
	public GameObject entry_prefab;

	public Text text_title;
	public Image image_thumb;
	public Text text_level;
	public Text text_stat;
	public Text text_description;

	void Awake() {
		SP = this;
	}

	/// <summary>
	/// The check at the end sees any row still recorded, so close_win must have cleared the
	/// previous selection first.
	/// </summary>
	public void open_win(string p_stage_name) {
		gameObject.SetActive (true);
		current_comp = GameStage.GetGameStage (p_stage_name);
		if (current_comp != null) {
			text_title.text = current_comp.show_name;
			image_thumb.sprite = Resources.Load (current_comp.sprite, typeof(Sprite)) as Sprite;

			GameObject latest_entry_obj = null;
			// 3 matches neither status constant, so it marks the first pass through the loop.
			int before_stat = 3;

			foreach (GameStageLevel _level_comp in current_comp.game_stage_levels) {
				// The first level is stored as unlocked if it was locked, so a stage always opens
				// with a playable first level.
				if (before_stat == 3 && _level_comp.level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
					_level_comp.StoreLevelStat (FlexiMapLocation.AREA_STAT_UNLOCKED);
				}
				latest_entry_obj = set_entry_and_info (_level_comp);

				if (before_stat == 3) {
					if (_level_comp.level_stat == FlexiMapLocation.AREA_STAT_UNLOCKED) {
						latest_entry_obj.SendMessage ("button_select");
					}
				} else {
					// From the second level on, its row is created before this break, so the loop
					// adds at most two rows.
					break;
				}
				before_stat = _level_comp.level_stat;
			}

			// If no row has been selected yet, the last row created gets button_select instead.
			if (current_selected_entry == null && latest_entry_obj != null) {
				latest_entry_obj.SendMessage ("button_select");
			}
		}
	}

	public void close_win() {
		FlexiSeManager.play_menu_se (0);
		current_selected_entry = null;
		clear_lines ();
		gameObject.SetActive (false);
	}

	public void clear_lines() {
		foreach (Transform n in contents_obj.transform) {
			Destroy(n.gameObject);
		}
	}

	public void set_current_entry(EntryStageLevel _entry) {
		current_selected_entry = _entry;
		text_level.text = "LEVEL " + current_selected_entry.stage_comp.level.ToString();
		text_stat.text = _entry.stage_comp.GetStatText();
		text_stat.color = _entry.stage_comp.GetStatColor();

		FlexiOperation opr_comp = FlexiOperation.get_operation_with_level(_entry.stage_comp.operation_cd, current_selected_entry.stage_comp.level);
		if (opr_comp != null) {
			text_description.text = _entry.stage_comp.get_description_text();
		}
	}

	public GameObject set_entry_and_info(GameStageLevel p_level) {
		GameObject obj = set_entry (contents_obj, entry_prefab);
		EntryStageLevel comp = obj.GetComponent<EntryStageLevel> ();
		comp.set_info (p_level);

		return obj;
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the prefab's local layout under the list
	/// container.
	/// </summary>
	public GameObject set_entry(GameObject p_contents, GameObject p_entry_prefab) {
		GameObject _obj = (GameObject)Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity);
		_obj.transform.SetParent(p_contents.transform, false);

		return _obj;
	}

	/// <summary>
	/// Needs a selected row; without one, current_selected_entry is null at the first check.
	/// </summary>
	public void goto_stage() {
		FlexiSeManager.play_menu_se (0);

		if (current_selected_entry.stage_comp.level_stat == FlexiMapLocation.AREA_STAT_LOCKED) {
			Debug.Log ("this level is locked.");
			FlexiDialogManager.SP.yes_dialog.set_info_and_show ("This level is locked.", "OK", null, string.Empty);
			return;
		}

		// The chosen level is stored after the mode is set, and the round-time settings are copied
		// before the loading scene starts.
		FlexiGameMode.SetGemeMode (1, current_comp);
		FmStatSharp.current_game_stage.current_game_stage_level = current_selected_entry.stage_comp;

		GameParams.ROUND_TIME_MODE = FlexiGameMode.GetRoundTimeMode (current_comp.game_mode);
		GameParams.MULTI_ROUND_TIME = current_comp.round_time;
		Application.LoadLevel ("loading");
	}
}
