/*
 * Builds a room-creation form in Start from inherited entry builders on contents_general_grid, and
 * keeps static game-mode, map and player-count settings in step with the user's choices. Changing
 * the mode re-runs the map and max-player handlers, so an earlier map or player count is checked
 * again under the new rule mode. A choice that fails a check is not stored; the handler instead
 * advances that select to its next option. Creating the room is handed to a CreateGameView
 * component on the same GameObject.
 */
using UnityEngine;

public class FlexiCreateRoomUI : FlexiComUI {

    // room name
    public FlexiComTextInput text_name;

    // mode
    private FlexiComSelect select_mode;

    // map
    public FlexiComSelect select_map;

	// max players
	public FlexiComSelect select_max_players;
    /// <summary>
    /// Last player count that on_change_max_players accepted; its starting value of 2 is also the
    /// initial selection passed to the max players select.
    /// </summary>
    public int current_max_players = 2;

    void Start(){

        Debug.Log("false string : " + false.ToString());

        text_name = create_entry_text_input(contents_general_grid,"ROOM NAME","room_name",false,string.Empty, "Dedicated Server",null);

        // Mode changes go through on_change_multi_mode, which updates the static FlexiGameMode
        // state before the map and player count are checked again.
        select_mode = create_entry_select(contents_general_grid, "MODE", "multi_mode", false, string.Empty,1,FlexiGameMode.multi_game_modes,FlexiGameMode.get_multi_gmode_text,on_change_multi_mode);

        // Options are plain indices into GameStage.CLLASIC_STAGES, labelled through get_map_name.
        select_map = create_entry_select(contents_general_grid, "MAP", "multi_map", false, string.Empty,0,get_map_index_array(),get_map_name,on_change_map);

        create_entry_on_off(contents_general_grid,"MAP ROTATION","map_rotate",false,string.Empty,true,on_change_map_rotation);

		// Offers 2 to 12 players, labelled by get_max_players_str, starting at
		// current_max_players.
		select_max_players = create_entry_select(contents_general_grid, "MAX PLAYERS", "max_players", false, string.Empty,current_max_players,new int[]{2,3,4,5,6,7,8,9,10,11,12},get_max_players_str,on_change_max_players);

		create_entry_button(contents_general_grid,"CREATE","create",exec_create_server);

    }

    private void on_change_multi_mode(int p_rule_mode){

        FlexiGameMode.current_rule_game_mode = p_rule_mode;
        // The multiplayer mode is derived from the rule mode here, so current_rule_game_mode must
        // already be set when later handlers read it.
        FlexiGameMode.current_multi_mode = FlexiGameMode.GetMultiplayerGameMode(false,p_rule_mode);

        // Checks the current map and player count again under the new rule mode; for example,
        // switching to a team-based mode while 5 players is selected makes on_change_max_players
        // advance the select.
        on_change_map(FlexiMultiPlayerUtil.selected_map_index);
        on_change_max_players(current_max_players);

    }

    private void on_change_map(int p_map_index){

        // A spawned server neither checks nor stores the map choice.
        if(Barebones.MasterServer.BmArgs.StartSpawned){

            Debug.Log("spawned server no change");
            return;
        }

        GameStage t_select_stage_data = GameStage.GetGameStage(GameStage.CLLASIC_STAGES[p_map_index]);
        if(!FlexiGameMode.is_multiplay_mode_compatible_map(FlexiGameMode.current_rule_game_mode,t_select_stage_data)){

            // An incompatible map is not stored, so selected_map_index keeps its previous value
            // and the select moves on.
            select_map.select_next();

        }else{

            FlexiMultiPlayerUtil.selected_map_index = p_map_index;

        }

    }

    /// <summary>
    /// Returns the identity sequence 0 to Length-1, so three stages give {0,1,2}.
    /// </summary>
    private int[] get_map_index_array(){

        int[] t_result = new int[GameStage.CLLASIC_STAGES.Length];

        for(int i=0;i<GameStage.CLLASIC_STAGES.Length;i++){
            t_result[i] = i;
        }

        return t_result;

    }

    private string get_map_name(int p_map_index){

		GameStage t_select_stage_data = GameStage.GetGameStage(GameStage.CLLASIC_STAGES[p_map_index]);
        if(t_select_stage_data!=null){
            return t_select_stage_data.show_name;
        }else{
            // Label used when the stage lookup returns null.
            return "UNKNOWN";
        }

	}

    private void on_change_map_rotation(bool p_stat){

        Debug.Log("on_change_map_rotation");

        // On a dedicated server the rotation toggle has no effect.
        if(FmStatSharp.is_dedicated){
            return;
        }

        if(p_stat == false){

            MultiplayerMenuCs.is_rotate_map = false;

        }else{

            MultiplayerMenuCs.is_rotate_map = true;

        }

    }

	private void on_change_max_players(int p_players){

        // team base pvp and odd number is prohibisted
        FlexiRuleGameMode t_current_rule_mode = FlexiRuleGameMode.modes[FlexiGameMode.current_rule_game_mode];
        // With a team-based PvP rule mode, an odd count such as 5 is rejected and
        // current_max_players keeps its old value, while 6 is accepted.
        if(t_current_rule_mode.is_team_base_pvp_mode && (p_players % 2 == 1)){

            select_max_players.select_next();

            return;

        }

		current_max_players = p_players;

	}

	private string get_max_players_str(int p_players){

		return p_players.ToString();

	}

    private void exec_create_server(){

        // Needs a CreateGameView on this GameObject; without one, t_view is null and the next call
        // throws.
        Barebones.MasterServer.CreateGameView t_view = GetComponent<Barebones.MasterServer.CreateGameView>();
        t_view.OnCreateClick();

    }

}
