/*
 * Runs the map editor menu. Start lists the user's .fm files as rows, or a single no-map row.
 * Outside popup mode it also resets the field-size counters and the base-map option. Field size
 * goes into FmStatManager.map_edit_chunk_wsize/vsize, and the base-map controls write the chosen
 * stage's .fm path to FmStatSharp.edit_base_map_path, where empty means no base map. Selecting a
 * row stores its file name for play, edit and delete. Creating a map checks the typed name first,
 * and each launch sets a game mode and loads the loading scene.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class FlexiMapEdit : MonoBehaviour {

	public bool is_popup_mode;

	public GameObject contents_map;
	public GameObject entry_map_prefab;
	public GameObject entry_no_map_prefab;

	public string current_file_name;
	private EntryMapEdit current_entry_comp;

	public InputField input_field_new_map;
	public Toggle tab_toggle_new;

	public Text fld_width_text;
	public Text fld_height_text;
	public int fld_width_max = 6;
	public int fld_height_max = 4;

	public GameObject base_map_select;
	public Text base_map_toggle_text;
	public Text base_map_name_text;

	private int current_base_stage_index;

	void Start () {
		// The map list is built even in popup mode; only the size and base-map controls are
		// skipped.
		get_file_info (FlexiDataManager.get_file_name (string.Empty));

		if (is_popup_mode) {
			return;
		}

		init_fld_size();
		init_base_map_option ();
	}

	/// <summary>
	/// Defaults are 3 by 2 chunks; the labels mirror the values because the step buttons parse them
	/// back.
	/// </summary>
	public void init_fld_size() {
		FmStatManager.map_edit_chunk_wsize = 3;
		FmStatManager.map_edit_chunk_vsize = 2;

		fld_width_text.text = FmStatManager.map_edit_chunk_wsize.ToString();
		fld_height_text.text = FmStatManager.map_edit_chunk_vsize.ToString();
	}

	/// <summary>
	/// The label text is parsed on each press, so it must stay numeric; with max 6, a width of 5
	/// becomes 6 and a further press leaves it at 6.
	/// </summary>
	public void fld_width_up() {
		int _val = int.Parse (fld_width_text.text);
		if (_val < fld_width_max) {
			_val++;
			FmStatManager.map_edit_chunk_wsize = _val;
			fld_width_text.text = _val.ToString();
		}
	}

	/// <summary>
	/// Width never drops below 1; pressing at 1 changes nothing.
	/// </summary>
	public void fld_width_down() {
		int _val = int.Parse (fld_width_text.text);
		if (_val > 1) {
			_val--;
			FmStatManager.map_edit_chunk_wsize = _val;
			fld_width_text.text = _val.ToString();
		}
	}

	public void fld_height_up() {
		int _val = int.Parse (fld_height_text.text);
		if (_val < fld_height_max) {
			_val++;
			FmStatManager.map_edit_chunk_vsize = _val;
			fld_height_text.text = _val.ToString();
		}
	}

	public void fld_height_down() {
		int _val = int.Parse (fld_height_text.text);
		if (_val > 1) {
			_val--;
			FmStatManager.map_edit_chunk_vsize = _val;
			fld_height_text.text = _val.ToString();
		}
	}

	/// <summary>
	/// update_base_map_name sets the path for stage 0, and the next line clears it, so the option
	/// starts OFF with no base map.
	/// </summary>
	public void init_base_map_option() {
		current_base_stage_index = 0;

		update_base_map_name (current_base_stage_index);
		base_map_toggle_text.text = "OFF";
		FmStatSharp.edit_base_map_path = string.Empty;
		base_map_select.SetActive (false);
	}

	/// <summary>
	/// If the named stage is not found, both the label and the path keep their old values.
	/// </summary>
	public void update_base_map_name(int p_map_index) {
		GameStage _game_stage = GameStage.GetGameStage (GameStage.BASE_STAGES [p_map_index]);
		if (_game_stage != null) {
			base_map_name_text.text = _game_stage.show_name;
			FmStatSharp.edit_base_map_path = _game_stage.fm_file_name + ".fm";
		}
	}

	public void toggle_base_map() {
		// Turning on shows the selector and sets the path to the shown map; the next or previous
		// button changes it.
		if (base_map_toggle_text.text == "ON") {
			// set off mode
			base_map_toggle_text.text = "OFF";
			base_map_select.SetActive (false);
			FmStatSharp.edit_base_map_path = string.Empty;
		} else if (base_map_toggle_text.text == "OFF") {
			// set on mode
			base_map_toggle_text.text = "ON";
			base_map_select.SetActive (true);
			update_base_map_name (current_base_stage_index);
		}
	}

	/// <summary>
	/// Wraps around: with three base stages, index 2 steps to 0.
	/// </summary>
	public void base_map_next() {
		current_base_stage_index++;
		if (current_base_stage_index >= GameStage.BASE_STAGES.Length) {
			current_base_stage_index = 0;
		}
		update_base_map_name (current_base_stage_index);
	}

	/// <summary>
	/// Wraps backward: index 0 steps to the last base stage.
	/// </summary>
	public void base_map_previous() {
		current_base_stage_index--;
		if (current_base_stage_index < 0) {
			current_base_stage_index = GameStage.BASE_STAGES.Length - 1;
		}
		update_base_map_name (current_base_stage_index);
	}

	/// <summary>
	/// int.Parse throws FormatException if the control passes non-numeric text.
	/// </summary>
	public void OnHorizontalSizeChange(string cont_name) {
		Debug.Log (cont_name);
		FmStatManager.map_edit_chunk_wsize = int.Parse (cont_name);
	}

	public void OnVerticalSizeChange(string cont_name) {
		Debug.Log (cont_name);
		FmStatManager.map_edit_chunk_vsize = int.Parse (cont_name);
	}

	/// <summary>
	/// The base stage is looked up by the name "base_" plus the control's value.
	/// </summary>
	public void OnBaseMapChange(string cont_name) {
		Debug.Log (cont_name);
		GameStage _game_stage = GameStage.GetGameStage ("base_" + cont_name);
		if (_game_stage != null) {
			FmStatSharp.edit_base_map_path = _game_stage.fm_file_name + ".fm";
		}
	}

	/// <summary>
	/// Only unchecking has an effect here: it clears the base-map path.
	/// </summary>
	public void OnBaseMapActivate(bool is_checked) {
		Debug.Log ("Base Map activate : " + is_checked.ToString ());
		if (is_checked) {
		} else {
			FmStatSharp.edit_base_map_path = string.Empty;
		}
	}

	/// <summary>
	/// A row's title is its file name, and that name is also passed as the file and directory
	/// fields.
	/// </summary>
	private void set_adv_map_entry(string p_title, string p_file_name, string p_dir_name, string p_creation_time, string p_update_time) {
		GameObject map_entry_obj = set_entry (contents_map, entry_map_prefab);
		EntryMapEdit map_entry_comp = map_entry_obj.GetComponent<EntryMapEdit> ();
		map_entry_comp.set_info (p_title, p_file_name, p_dir_name, p_creation_time, p_update_time);
	}

	private GameObject set_entry (GameObject p_contents, GameObject p_entry_prefab) {
		GameObject _obj = (GameObject)Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity);
		_obj.transform.SetParent(p_contents.transform, false);

		return _obj;
	}

	/// <summary>
	/// Default map files and non-.fm files are skipped and not counted; creation and write dates
	/// are shown as yyyy/MM/dd, where "/" is the culture's date separator.
	/// </summary>
	private void get_file_info(string p_path) {
		DirectoryInfo di = new DirectoryInfo (p_path);
		FileInfo[] files = di.GetFiles ();

		int files_count = 0;
		foreach (FileInfo file in files) {
			if (GameParams.is_def_map_file (file.Name)) {
				continue;
			}

			if (file.Name.EndsWith (".fm")) {
				set_adv_map_entry (file.Name,
					file.Name,
					file.Name,
					file.CreationTime.ToString ("yyyy/MM/dd"),
					file.LastWriteTime.ToString ("yyyy/MM/dd"));
			} else {
				continue;
			}
			files_count++;
		}

		// An empty list shows the no-map row instead.
		if (files_count == 0) {
			no_map_mode ();
		}
	}

	/// <summary>
	/// Switches to the new-map tab when that toggle exists, since there is nothing to pick.
	/// </summary>
	private void no_map_mode() {
		set_entry (contents_map, entry_no_map_prefab);
		if (tab_toggle_new) {
			tab_toggle_new.isOn = true;
		}
	}

	/// <summary>
	/// Keeps both the row and its file name so delete_map can remove the file and the row together.
	/// </summary>
	public void set_cur_map_data(EntryMapEdit p_comp) {
		current_entry_comp = p_comp;
		current_file_name = p_comp.header_file_name;
	}

	/// <summary>
	/// Mode 3 runs the selected file on the "test" stage; edit_current_map uses mode 2 with the
	/// same stage.
	/// </summary>
	public void play_current_map() {
		Debug.Log ("play_current_map");

		if (current_file_name == null || current_file_name == string.Empty) {
			show_dialog_error ("No map selected.");
			return;
		}

		GameStage _game_stage = GameStage.GetGameStage ("test");
		FlexiGameMode.SetGemeMode (3, _game_stage, current_file_name);

		Application.LoadLevel ("loading");
	}

	public void edit_current_map() {
		Debug.Log ("edit_current_map");

		if (current_file_name == null || current_file_name == string.Empty) {
			show_dialog_error ("No map selected.");
			return;
		}

		GameStage _game_stage = GameStage.GetGameStage ("test");
		FlexiGameMode.SetGemeMode (2, _game_stage, current_file_name);

		Application.LoadLevel ("loading");
	}

	/// <summary>
	/// The typed name gets ".fm" appended, and the terrain parameters come from the
	/// GenerateTerrainParams on this same object.
	/// </summary>
	public void create_new_map_and_play() {
		Debug.Log ("play_current_map");

		if (!check_map_input ()) {
			return;
		}

		GameStage _game_stage = GameStage.GetGameStage ("test");
		FlexiGameMode.SetGemeMode (2, _game_stage, input_field_new_map.text + ".fm");

		GenerateTerrainParams.current_params = gameObject.GetComponent<GenerateTerrainParams> ().terrain_params;

		Application.LoadLevel ("loading");
	}

	/// <summary>
	/// Checks run in order: empty, only letters, digits and underscore (for example "cave_01"
	/// passes and "my map" fails), a default map name, then an existing file.
	/// </summary>
	private bool check_map_input() {
		if (input_field_new_map.text == null || input_field_new_map.text == string.Empty) {
			show_dialog_error ("Map name cannot be empty.");
			return false;
		}

		if (!Regex.Match (input_field_new_map.text, @"^[a-zA-Z0-9_]+$").Success) {
			show_dialog_error ("Invalid map name.");
			return false;
		}

		if (GameParams.is_def_map_file (input_field_new_map.text)) {
			show_dialog_error ("Invalid map name.");
			return false;
		}

		if (System.IO.File.Exists (FlexiDataManager.get_file_name(input_field_new_map.text + ".fm"))) {
			show_dialog_error ("A map of this name already exists.");
			return false;
		}
			
		return true;
	}

	/// <summary>
	/// The dialog gets this object and the method name "delete_map"; it is not called directly
	/// anywhere here.
	/// </summary>
	public void push_delete_button() {
		if (current_file_name == null || current_file_name == string.Empty) {
			show_dialog_error ("No map selected.");
			return;
		}
		
		FlexiDialogManager.SP.yes_no_dialog.set_info_and_show ("Are you sure you want to delete this map?",
			"DELETE","CANCEL", base.gameObject, "delete_map", string.Empty);
	}

	/// <summary>
	/// The file is deleted first, then the selection is cleared and the row is destroyed, so play
	/// and edit report "No map selected." afterward.
	/// </summary>
	private void delete_map() {
		System.IO.File.Delete(FlexiDataManager.get_file_name (current_file_name));
		current_file_name = string.Empty;
		Destroy (current_entry_comp.gameObject);
	}

	private void show_dialog_error(string p_str) {
		FlexiDialogManager.SP.yes_dialog.set_info_and_show (p_str, "OK", null, string.Empty);
	}
}
