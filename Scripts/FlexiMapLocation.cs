/*
 * Shows one location button on the world map. Start sets the button's icon, background colour,
 * highlight and label from its locked or unlocked status. push_button shows a locked dialog, with
 * the required rank when one is set, or passes the location to FlexiMenuMap.SP. GetAreaStat
 * decides the status, and StoreLevelStat saves a status under the group's key.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiMapLocation : MonoBehaviour {

    public const int AREA_STAT_LOCKED = 1;
    public const int AREA_STAT_UNLOCKED = 2;

    public Image icon_sprite;
    public Image bg_sprite;
    public GameObject highlight_effect;
    public Text text_label;

    public int required_rank;
    
    public LocationType location_type = LocationType.area_location;
    public int location_level = 1;
    public int location_group_id = 1;

    public float zoom_h_pos = 0.5f;
    public float zoom_v_pos = 0.5f;

    public string stage_name = string.Empty;

    /// <summary>
    /// Starts locked; check_world_location and StoreLevelStat overwrite it.
    /// </summary>
    private int area_stat = AREA_STAT_LOCKED;	// for newbie

    void Start () {
        check_world_location ();
        refresh_highlight_effect ();
        refresh_label ();
    }

    public void push_button() {

        // Only area locations can be locked here; any other type always goes on to the menu map.
        if (location_type == LocationType.area_location && area_stat == AREA_STAT_LOCKED) {
            Debug.Log ("This area is locked.");
            
            if (required_rank != 0) {
                FlexiDialogManager.SP.yes_dialog.set_info_and_show (
					string.Format("This area is locked.\n\n(Required Rank : {0})", required_rank), "OK", null, string.Empty);
            } else {
                FlexiDialogManager.SP.yes_dialog.set_info_and_show ("This area is locked.", "OK", null, string.Empty);
            }

	        return;
        }

        Vector2 origin_pos = this.gameObject.GetComponent<RectTransform> ().anchoredPosition;

        FlexiMenuMap.SP.first_location_selected(this);
    }

    /// <summary>
    /// Statuses other than the two constants leave the icon, colour and cached status unchanged.
    /// </summary>
    private void check_world_location () {
        if (location_type == LocationType.area_location) {
            if (GetAreaStat () == AREA_STAT_LOCKED) {
                icon_sprite.sprite = flexi_prefab_manager.SP.common_icons [0];
                this.bg_sprite.color = Color.gray;

                area_stat = AREA_STAT_LOCKED;
            } else if (GetAreaStat () == AREA_STAT_UNLOCKED) {
                icon_sprite.sprite = flexi_prefab_manager.SP.common_icons [1];
                this.bg_sprite.color = Color.yellow;

                area_stat = AREA_STAT_UNLOCKED;
            }
        }
    }

    /// <summary>
    /// Non-area locations always have their highlight hidden.
    /// </summary>
    private void refresh_highlight_effect() {
        if (location_type == LocationType.area_location) {	// temp
            if (GetAreaStat () == AREA_STAT_LOCKED) {
                if (highlight_effect) {
                    highlight_effect.SetActive (false);
                }
            } else if (GetAreaStat () == AREA_STAT_UNLOCKED) {
                if (highlight_effect) {
                    highlight_effect.SetActive (true);
                }
            }			
		} else {
			if (highlight_effect) {
				highlight_effect.SetActive (false);
			}
		}
    }

    /// <summary>
    /// An unknown stage name leaves the label empty.
    /// </summary>
    private void refresh_label() {
		if (location_type == LocationType.area_location && text_label != null) {	// temp
			GameStage _game_stage = GameStage.GetGameStage (stage_name);
			if (_game_stage != null) {
				text_label.text = _game_stage.show_name;
			} else {
				text_label.text = "";
			}
		}
    }

    /// <summary>
    /// Group 1 is always unlocked. A nonzero required_rank is compared with the player's rank: with
    /// required_rank 5, a player at rank 3 is locked and at rank 5 is unlocked. Otherwise the
    /// stored value is read, defaulting to locked.
    /// </summary>
    public int GetAreaStat() {
        if (location_group_id == 1) {   // for newbie
            return AREA_STAT_UNLOCKED;
        }

        if (required_rank != 0) {
            if (required_rank > (int)DataController.data_player_rank) {
                return AREA_STAT_LOCKED;
            }

            return AREA_STAT_UNLOCKED;
        }
			
		int _stat = FlexiDataManager.road_int (GetAreaStatKey (), AREA_STAT_LOCKED);
        return _stat;
    }

    public void StoreLevelStat(int p_stat) {
        FlexiDataManager.write_data (GetAreaStatKey (), p_stat);

        area_stat = p_stat;
    }

    /// <summary>
    /// Group 4 gives "4#wld"; every location with the same group id shares this key and so shares
    /// its stored status.
    /// </summary>
    public string GetAreaStatKey() {
        return location_group_id.ToString () + "#wld";
    }

    /// <summary>
    /// True only for the multiplayer, adventure, classic and human base location types.
    /// </summary>
    public bool is_special_localtion() {
        if (location_type == LocationType.multiplayer_mode || location_type == LocationType.adventure ||
            location_type == LocationType.classic_mode || location_type == LocationType.human_base) {
            return true;
        }

        return false;
    }
}
