/*
 * Tracks one experience track, "pve" or "pvp". XP is loaded from saved data, the level is derived
 * from cumulative thresholds, and add_xp recalculates the level once a threshold is crossed. Each
 * level costs init_xp times inc_power_xp raised to (level − 2). An attached FlexiLevelUI is
 * refreshed on demand, and XP is written back only when it has changed.
 */
using UnityEngine;

public class FlexiLevel {

    public string type_cd;
    /// <summary>
    /// Settings stay at their defaults for any type other than pve or pvp.
    /// </summary>
    public int max_level;
    public int init_xp;
    private float inc_power_xp;

    /// <summary>
    /// Cached XP totals at the start of the current and next level; the progress methods use them.
    /// </summary>
    public int current_level;
    public int current_xp;
    public int next_level_xp;
    public int current_level_xp;
    public int added_xp;

    public FlexiLevelUI ui_comp;

    public Color color_level_number_text;
    public Color color_level_number_bg;
    public Color color_progress_bar;

    bool is_changed;

    public FlexiLevel( string p_type_cd ) {
        type_cd = p_type_cd;

        // Settings must load before the level calculation, which reads max_level, init_xp and
        // inc_power_xp.
        load_type_setting();

        current_xp = load_current_xp( p_type_cd );
        current_level = calc_level_from_xp( current_xp );
        next_level_xp = get_levelup_xp_sum( current_level + 1 );
        current_level_xp = get_levelup_xp_sum( current_level );
    }

    private void load_type_setting() {
        if ( type_cd == "pve" ) {
            max_level = 999;
            init_xp = 50;
            inc_power_xp = 1.2f;

            color_level_number_text = Color.white;
            color_level_number_bg = new Color( 1, 0.6f, 0.2f );
            color_progress_bar = new Color( 1, 0.6f, 0.2f );
        } else if ( type_cd == "pvp" ) {
            max_level = 999;
            init_xp = 50;
            inc_power_xp = 1.2f;

            color_level_number_text = Color.white;
            color_level_number_bg = new Color( 0.6f, 0.0f, 0.8f ); // purple
            color_progress_bar = new Color( 0.6f, 0.0f, 0.8f ); // purple
        }
    }

    public void set_colors() {
        if ( ui_comp != null ) {
            ui_comp.set_colors( this );
        }
    }

    private int load_current_xp( string p_type_cd ) {
        return ( FlexiDataManager.road_int( p_type_cd + "_xp", (int)0 ) );
    }

    public void store_current_xp() {
        if ( ! is_changed ) return;
        
        FlexiDataManager.write_data( type_cd + "_xp", current_xp );
        is_changed = false;
    }

    /// <summary>
    /// Returns the first level whose next threshold exceeds the XP, or max_level beyond all
    /// thresholds. With init_xp 50 and 1.2, levels 1..4 start at 0, 50, 110 and 182 XP, so 60 XP is
    /// level 2.
    /// </summary>
    private int calc_level_from_xp( int p_xp ) {
        for ( int n_l = 1; n_l < max_level + 1; n_l ++ ) {
            if ( current_xp < get_levelup_xp_sum( n_l + 1 ) ) {
                return ( n_l );
            }
        }

        return ( max_level );
    }

    private int get_levelup_xp( int p_level ) {
        if ( p_level <= 1 ) return ( 0 );

        // Level 2 costs 50, level 3 costs 60 and level 4 costs 72; the int cast truncates.
        return ( (int)( init_xp * Mathf.Pow( inc_power_xp, p_level - 2 )) ); 
    }

    /// <summary>
    /// The sum is rebuilt from level 1 on every call.
    /// </summary>
    private int get_levelup_xp_sum( int p_level ) {
        int l_xp_sum = 0;
        for ( int n_l = 1; n_l <= p_level; n_l ++ ) {
            l_xp_sum += get_levelup_xp( n_l );
        }

        return ( l_xp_sum );
    }

    /// <summary>
    /// Shows XP within the current level: at 60 XP (level 2) this gives 10/60.
    /// </summary>
    public string get_progress_str( bool show_added_xp = false ) {
        if ( show_added_xp ) {
            return string.Format( "{0}/{1} +{2}xp", ( current_xp - current_level_xp ), ( next_level_xp - current_level_xp ), added_xp );
        }
        return string.Format( "{0}/{1}", ( current_xp - current_level_xp ), ( next_level_xp - current_level_xp ) );
    }

    public float get_progress_rate() {
        return ( 1f * ( current_xp - current_level_xp ) / ( next_level_xp - current_level_xp ) );
    }

    public void refresh( bool show_added_xp = false ) {
        if ( ui_comp != null ) {
            ui_comp.set_info( this, show_added_xp );
        }
    }

    public void add_xp( int p_xp ) {
        added_xp = p_xp;
        current_xp = current_xp + p_xp;
        is_changed = true;

        // The level and thresholds recompute only once next_level_xp is reached; a large gain can
        // skip several levels.
        if ( current_xp >= next_level_xp ) {
            current_level = calc_level_from_xp( current_xp );
            next_level_xp = get_levelup_xp_sum( current_level + 1 );
            current_level_xp = get_levelup_xp_sum( current_level );

            FlexiLevelManager.SP.refresh_level_boost_rates();
            FlexiLevelManager.SP.show_level_up_message();        

            if ( FlexiSeManager.SP != null ) {
                // play level up se
                FlexiSeManager.SP.play_se( 10 );
            }

            // On level-up, XP is saved at once; otherwise it waits until store_current_xp is
            // called.
            store_current_xp();
            FlexiLevelManager.SP.set_level_info();

            // Outside local games, the change is sent through FlexiMineController when one exists.
            if ( ! FlexiNetworkManager.is_local_game() ) {
                if ( FlexiMineController.SP != null ) {
                    FlexiMineController.SP.send_player_info_changed();
                }
            }
        }

        // Always redraws with the +xp suffix.
        refresh( true );
    }
}
