/*
 * Stage picker window that steps an index through GameStage.BASE_STAGES with wraparound. Each
 * change reloads the title, the best score stored under the stage name plus "_bscr", and a
 * thumbnail sprite from Resources. start_game passes the selected stage to FlexiGameMode and loads
 * the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiStageSelectUI : MonoBehaviour {

	public Text text_title;
	public Text text_best_score;
	public Image image_thumb;
	
	int current_map_index;
	GameStage current_game_stage;

	void Start () {
		select_map ();
	}

	public void select_next_map()
	{
		FlexiSeManager.play_menu_se( 0 );

		// Wraps from the last stage to the first; with three stages, index 2 goes to 0.
		if (current_map_index == GameStage.BASE_STAGES.Length - 1) {
			current_map_index = 0;
		}else{
			current_map_index ++;
		}
		
		select_map ();
	}

	public void select_pre_map()
	{
		FlexiSeManager.play_menu_se( 0 );

		if (current_map_index == 0) {
			current_map_index = GameStage.BASE_STAGES.Length - 1;
		} else {
			current_map_index --;
		}
		
		select_map ();
	}

	public void select_map()
	{
		current_game_stage  = GameStage.GetGameStageByBaseIndex(current_map_index);
		
		text_title.text = current_game_stage.show_name;

		string k = current_game_stage.name + "_bscr";

		// A stage that was never played shows 0.
		int bscr = FlexiDataManager.road_int (k, 0);
		text_best_score.text = "BEST SCORE : " + bscr;
		
		// The as-cast yields null when no sprite is found, which leaves the image with no sprite.
		image_thumb.sprite = Resources.Load(current_game_stage.sprite, typeof(Sprite)) as Sprite;
	}

	public void start_game()
	{
		FlexiSeManager.play_menu_se( 0 );

		// current_game_stage is set by select_map, which Start and open_win call.
		FlexiGameMode.SetGemeMode( 1, current_game_stage );
		Application.LoadLevel ("loading");
	}

	public void cancel_stage_select()
	{
		hide_win ();
	}

	public void open_win()
	{
		FlexiSeManager.play_menu_se( 0 );

		// Opening the window always starts again at the first stage.
		current_map_index = 0;
		select_map ();
		this.gameObject.SetActive (true);
	}

	public void hide_win()
	{
		FlexiSeManager.play_menu_se( 0 );
		this.gameObject.SetActive (false);
	}
}
