/*
 * Switches the score HUD between three layouts: hidden, a single team score, and an A/B two-team
 * score with optional control-point counts. The choice depends on the network and rule mode. Other
 * code can also update the displayed numbers. The static SP points to the instance that last ran
 * Awake, so callers reach the HUD through ui_team_scores.SP.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_team_scores : MonoBehaviour
{
    public static ui_team_scores SP;

    public Text humans_label;

    public Text zombies_label;

    public Text humans_score;

    public Text zombies_score;

    public Text humans_cp_count;

    public Text zombies_cp_count;

    public Text team_label;

    public Text team_score;


    void Awake()
    {
        SP = this;
    }


    /// <summary>
    /// Checks run in priority order. A local game hides everything, even in team PvP; team-based
    /// PvP shows the A/B layout; rule mode 2 hides everything; any other case shows the single team
    /// score. Nothing here re-runs this when the mode changes, so callers must call it again.
    /// </summary>
    public void set_team_scores_disp()
    {
        if ( FlexiNetworkManager.is_local_game() )
        {
            change_to_no_disp_mode();
            return;
        }

        if ( FlexiGameMode.is_team_base_pvp_mode() )
        {
            change_to_ab_team_mode();
            return;
        }

        if ( FlexiGameMode.current_rule_game_mode == 2 )
        {
            change_to_no_disp_mode();
            return;
        }

        change_to_team_hp_mode();
    }


    /// <summary>
    /// The setters only write text; whether that text is visible depends on the layout last chosen
    /// by set_team_scores_disp.
    /// </summary>
    public void set_team_ticket( int p_ticket )
    {
        team_score.text = p_ticket.ToString();
    }


    public void set_ab_team_score( int p_a_score, int p_b_score )
    {
        humans_score.text = p_a_score.ToString();
        zombies_score.text = p_b_score.ToString();
    }


    /// <summary>
    /// Counts appear in parentheses; for example, 3 and 1 show as "(3)" and "(1)".
    /// </summary>
    public void set_ab_team_cp_count( int p_a_count, int p_b_count )
    {
        humans_cp_count.text = "(" + p_a_count.ToString() + ")";
        zombies_cp_count.text = "(" + p_b_count.ToString() + ")";
    }


    void change_to_no_disp_mode()
    {
        team_label.gameObject.SetActive( false );
        team_score.gameObject.SetActive( false );

        humans_label.gameObject.SetActive( false );
        humans_score.gameObject.SetActive( false );
        humans_cp_count.gameObject.SetActive( false );

        zombies_label.gameObject.SetActive( false );
        zombies_score.gameObject.SetActive( false );
        zombies_cp_count.gameObject.SetActive( false );
    }


    void change_to_team_hp_mode()
    {
        team_label.gameObject.SetActive( true );
        team_score.gameObject.SetActive( true );

        humans_label.gameObject.SetActive( false );
        humans_score.gameObject.SetActive( false );
        humans_cp_count.gameObject.SetActive( false );

        zombies_label.gameObject.SetActive( false );
        zombies_score.gameObject.SetActive( false );
        zombies_cp_count.gameObject.SetActive( false );
    }


    /// <summary>
    /// Control-point counts are shown only in control-point PvP; other A/B modes hide them.
    /// </summary>
    void change_to_ab_team_mode()
    {
        team_label.gameObject.SetActive( false );
        team_score.gameObject.SetActive( false );

        humans_label.gameObject.SetActive( true );
        humans_score.gameObject.SetActive( true );
        zombies_label.gameObject.SetActive( true );
        zombies_score.gameObject.SetActive( true );

        if ( FlexiGameMode.is_control_point_pvp_mode() )
        {
            humans_cp_count.gameObject.SetActive( true );
            zombies_cp_count.gameObject.SetActive( true );
        }
        else
        {
            humans_cp_count.gameObject.SetActive( false );
            zombies_cp_count.gameObject.SetActive( false );
        }
    }
}
