/*
 * Runs the adventure map screen: it lists each map folder under the base data path that holds a
 * .fhd header file, lets the player select, play, edit, delete or create maps, and reports
 * problems in an error dialog. Selecting an entry stores its header file and folder here and in
 * static game state; play, edit and create then fill the FmStatSharp and FmStatManager statics
 * from the "test" game stage and load the "loading" scene, so those statics are what the next
 * scene receives. The play, edit and delete buttons report "No map selected." until
 * set_cur_adv_map_data has given a header file name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

using System.IO;
using System.Text.RegularExpressions;

[System.Serializable]
public class ugui_adventure_ui : MonoBehaviour {
	// content containers
	public GameObject contents_map;

	// template UI entry for instantiation
	public GameObject entry_map_prefab;
	public GameObject entry_no_map_prefab;

	// input by user
	public ui_comp_input input_new_map;
	public ui_comp_dic game_mode_type;

	// current selected data
	private String current_file_name;	// filename of header file
	private String current_dir_name;	// path to map folder
	private entry_adv_map current_entry_comp;

	// dialog object to show in main thread
	public GameObject dialog_delete_obj;
	public GameObject dialog_error_obj;

	public Toggle tab_toggle_new;

	// Use this for initialization
	public virtual void Start () {
		// find map files
		get_file_info(FlexiDataManager.get_file_name(""));
	}

	public virtual void set_adv_map_entry (String p_title, String p_file_name, String p_dir_name, String p_update_time) {
		GameObject entry = set_entry(contents_map, entry_map_prefab);
		entry_adv_map entry_comp = (entry_adv_map)entry.GetComponent(typeof(entry_adv_map));
		entry_comp.set_info(p_title, p_file_name, p_dir_name, p_update_time);
	}

	public virtual GameObject set_entry (GameObject p_contents, GameObject p_entry_prefab) {
		GameObject entry = (GameObject)MonoBehaviour.Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity);
		entry.transform.SetParent(p_contents.transform, false);
		return entry;
	}

	/*
	 * get path to FHD file, and dir info
	 */
	public virtual void get_file_info( String p_path ) {
		DirectoryInfo dirs = new DirectoryInfo( p_path );
		FileInfo[] files = dirs.GetFiles();
		DirectoryInfo[] folders = dirs.GetDirectories();
		String cur_ext = null;
		int ct = 0;
		foreach (DirectoryInfo cur_folder in folders) {
			// The folder name is joined to p_path by plain concatenation, so p_path must end with
			// a separator for the path to point inside it.
			cur_ext = flexi_file_util.get_ext_file_in_dir( p_path + cur_folder.Name, ".fhd" );
			
			// Only folders with a non-empty result get an entry; that result becomes the entry's
			// header file name, and the folder's last write date is shown as yyyy/MM/dd.
			if( cur_ext != "" ){
				set_adv_map_entry(cur_folder.Name, cur_ext, cur_folder.Name, cur_folder.LastWriteTime.ToString("yyyy/MM/dd"));
			}
			
			ct++;
		}
		// ct counts every subfolder, including those without a header, so the no-map panel appears
		// only when p_path has no subfolders at all.
		if(ct == 0){
			no_map_mode();
		}
	}

	/** switch to no map mode
	 * Set mode to no map mode. Instantiate no-map panel.
	 */
	public virtual void no_map_mode( ){
		set_entry(contents_map, entry_no_map_prefab);

		// switch tab to new map
		if(tab_toggle_new)	tab_toggle_new.isOn = true;

	}

	// set selected map data
	public virtual void set_cur_adv_map_data( entry_adv_map p_comp ) {
		// Keeps the entry for delete_map and publishes folder and header file to MyWorld and
		// FmStatManager right away, before any play or edit.
		current_entry_comp = p_comp;
		current_file_name = p_comp.header_file_name;
		current_dir_name = p_comp.dir_name;
		
		MyWorld.map_folder_name = current_dir_name;
		
		FmStatManager.work_current_fm_file_path = current_file_name;
	}
	public virtual void play_current_map() {
		Debug.Log("play_current_map");
		// An empty name also counts as no selection, which is the state delete_map leaves behind.
		if(current_file_name == null || current_file_name == "") {
			show_dialog_error("No map selected.");
		}else{	// OK
			// Play and edit differ only in is_edit_mode; both take stage name, background index
			// and zombie preset from the "test" stage and clear the custom map flags before
			// loading.
			var cur_stage = GameStage.GetGameStage("test");
			FmStatSharp.current_game_stage = cur_stage;
			FmStatManager.current_fm_file_path = current_file_name;
			FmStatSharp.is_edit_mode = false;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.current_stage_name = cur_stage.name;
			FmStatSharp.stage_background_index = cur_stage.background_index;
			FmStatSharp.zombie_preset = cur_stage.zombie_preset;
			
			Application.LoadLevel("loading");
		}
	}

	// edit selected map
	public virtual void edit_current_map() {
		Debug.Log("edit_current_map");
		if(current_file_name == null || current_file_name == "") {
			show_dialog_error("No map selected.");
		}else{	// OK

			var cur_stage = GameStage.GetGameStage("test");
			FmStatSharp.current_game_stage = cur_stage;
			FmStatManager.current_fm_file_path = current_file_name;
			FmStatSharp.is_edit_mode = true;
			FmStatSharp.is_custom_map = false;
			FmStatSharp.is_custom_multi = false;
			FmStatSharp.current_stage_name = cur_stage.name;
			FmStatSharp.stage_background_index = cur_stage.background_index;
			FmStatSharp.zombie_preset = cur_stage.zombie_preset;
			
			Application.LoadLevel("loading");
		}
	}

	// create new map and start
	public virtual void create_new_map_and_play() {
		// check input
		if(!check_map_input() ){
			return;
		}

		// read test mode (create new default)
		var cur_stage = GameStage.GetGameStage("test");
		FmStatSharp.current_game_stage = cur_stage;
		// A new map always uses header.fhd as its header file, inside a folder named after the
		// validated input.
		FmStatManager.current_fm_file_path = "header" + ".fhd";
		MyWorld.map_folder_name = input_new_map.input_value;

		// Mode key 1 means play; any other selected key opens the editor.
		if(game_mode_type.selected_key == 1)	FmStatSharp.is_edit_mode = false;
		else	FmStatSharp.is_edit_mode = true;

		FmStatSharp.is_custom_map = false;
		FmStatSharp.is_custom_multi = false;
		// Before loading, a GenerateTerrainParams component on this same object supplies the
		// terrain parameters, so the object needs one.
		FmStatSharp.current_stage_name = cur_stage.name;

		// set to generate terrain params
		GenerateTerrainParams.current_params = this.gameObject.GetComponent<GenerateTerrainParams>().terrain_params;

		FmStatSharp.stage_background_index = cur_stage.background_index;
		FmStatSharp.zombie_preset = cur_stage.zombie_preset;

		Application.LoadLevel("loading");
	}

	public virtual bool check_map_input( ){
		// Checks stop at the first failure and show one message: empty name, then any character
		// other than letters, digits and underscore, then an existing folder of that name.
		if(input_new_map.input_value == null || input_new_map.input_value == ""){
			show_dialog_error("Map name cannot be empty.");
			return false;
		// check alpha-num with regex
		} else if(!Regex.Match(input_new_map.input_value, @"^[a-zA-Z0-9_]+$").Success) {
			show_dialog_error("Invalid map name.");
			return false;
		// check duplication
		}else{
			var d = new DirectoryInfo(FlexiDataManager.get_file_name(input_new_map.input_value));
			if( d.Exists ){
				show_dialog_error("A map of this name already exists.");
				return false;
			}
		}

		return true;
	}

	// function for UI

	public virtual void push_delete_button( ) {
		if(current_file_name == null || current_file_name == "") {
			show_dialog_error("No map selected.");
		}else{	// OK
			dialog_delete_obj.SetActive(true);
		}
	}

	public virtual void hide_dialog_delete( ) {
		dialog_delete_obj.SetActive(false);
	}
	public virtual void delete_map( ) {
		// raw delete directory from adventure folder
		Directory.Delete(FlexiDataManager.get_file_name(current_dir_name), true);
		// Clearing the name makes play, edit and delete report no selection until another entry is
		// chosen; the folder name and the statics set at selection keep their values.
		current_file_name = "";

		// destroy a entry
		UnityEngine.Object.Destroy(current_entry_comp.gameObject);

		hide_dialog_delete();
	}

	public virtual void show_dialog_error( string p_str ) {
		dialog_error_obj.SetActive(true);
		// The text reaches a set_mes method on the dialog object, such as flexi_dialog_error's, by
		// SendMessage.
		dialog_error_obj.SendMessage("set_mes", p_str);
	}
	public virtual void hide_dialog_error( ) {
		dialog_error_obj.SetActive(false);
	}

}
