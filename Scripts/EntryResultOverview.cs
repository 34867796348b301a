/*
 * A scoreboard row. Place 0 builds a header: white column labels, plus a name cell that shows the
 * humans or zombies team total for team 1 or 2, or "NAME" for any other team. Any other place
 * shows the entry's rank, level, name, kills, deaths and score; level and kills depend on whether
 * the mode is PvP. A row belonging to the local player is highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntryResultOverview : MonoBehaviour
{
    public Image bg_obj;

    public Text place_obj;
    public Text level_obj;
    public Text name_obj;
    public Text kills_obj;
    public Text death_obj;
    public Text score_obj;

    public GameObject bg_highlight_obj;

    // respwan override
    public void set_info(int p_place, FPSPlayerNodeFm p_entry)
    {
        // -1 matches neither team branch, so a header built through this overload shows "NAME".
        set_info(p_place, p_entry, -1);     //  origin => -1
	}

    // get information
    public void set_info(int p_place, FPSPlayerNodeFm p_entry, int team_id)
    {
        // The header branch never reads p_entry, so null can be passed for it.
        if (p_place == 0)       // header...
        {
            place_obj.text = "P";
            level_obj.text = "LV";

            if (team_id == 1)
            {
                name_obj.text = "HUMANS : " + FlexiScoreManager.SP.a_team_score.ToString();
                bg_obj.color = new Color(0.2f, 0.2f, 1.0f);
            }
            else if (team_id == 2)
            {
                name_obj.text = "ZOMBIES : " + FlexiScoreManager.SP.b_team_score.ToString();
                bg_obj.color = new Color(1.0f, 0.2f, 0.2f);
            }
            else
            {
                name_obj.text = "NAME";
                bg_obj.color = new Color(0.2f, 0.2f, 1.0f);
            }

            change_to_white_text();
            kills_obj.text = "KILLS";
            death_obj.text = "DEATHS";
            score_obj.text = "SCR";
        }
        else
        {
            place_obj.text = p_place.ToString();

            if (FlexiGameMode.is_pvp_mode())
            {
                level_obj.text = p_entry.pvp_level.ToString();
            }
            else
            {
                level_obj.text = p_entry.pve_level.ToString();
            }

            name_obj.text = p_entry.playerName;

            if (FlexiGameMode.is_pvp_mode())
            {
                kills_obj.text = p_entry.kills.ToString();
            }
            else
            {
                // Outside PvP, the kills column counts zombie kills instead of player kills.
                kills_obj.text = p_entry.zombie_kills.ToString();
            }
            death_obj.text = p_entry.deaths.ToString();

            // The score is recalculated just before display instead of being read as stored.
            p_entry.calc_score();
            score_obj.text = p_entry.score.ToString();
        }

        // check player is self
        if(p_entry != null && FlexiNetworkManager.get_default_owner() == p_entry.networkPlayer)
        {
            // The highlight is only ever switched on here, never off.
            bg_highlight_obj.SetActive(true);
        }
    }

    private void change_to_white_text()
    {
        place_obj.color = Color.white;
        level_obj.color = Color.white;
        name_obj.color = Color.white;
        kills_obj.color = Color.white;
        death_obj.color = Color.white;
        score_obj.color = Color.white;
    }
}
