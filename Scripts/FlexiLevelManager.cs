/*
 * Owns the pve and pvp FlexiLevel objects and binds each to the right FlexiLevelUI for the loaded
 * scene. In "flexitest", the in-game UI shows the current mode's track; "menu_map" shows the menu
 * panels; other scenes hide all three. It also keeps static weapon and armor multipliers derived
 * from the pve level, fixed at 1 in pvp mode. On each scene load, XP is stored before the UI is
 * rebound.
 */
using UnityEngine;

public class FlexiLevelManager : MonoBehaviour {

    public static FlexiLevelManager SP;

    public FlexiLevelUI pve_level_ui;
    public FlexiLevelUI pvp_level_ui;
    public FlexiLevelUI ingame_level_ui;

    public static float level_boost_weapon = 1;     // THIS NEED TO BE REFRESHED
    public static float level_boost_armor = 1;      // THIS NEED TO BE REFRESHED

    /// <summary>
    /// Created in Awake, so add_xp and the level getters work before Start runs.
    /// </summary>
    private FlexiLevel pve_level;
    private FlexiLevel pvp_level;

    public GameObject message_level_up;

    void Awake() {
        SP = this;

        // Each constructor reads its saved XP through FlexiDataManager.
        pve_level = new FlexiLevel( "pve" );
        pvp_level = new FlexiLevel( "pvp" );
    }

    void Start() {
        refresh_depend_on_scene();
    }

    public int get_pve_current_level() {
        return ( pve_level.current_level );
    }

    public int get_pvp_current_level() {
        return ( pvp_level.current_level );
    }

    public void add_pve_xp( int p_xp ) {
        pve_level.add_xp( p_xp );
    }

    public void add_pvp_xp( int p_xp ) {
        // In pvp mode, XP is dropped until the countdown has started; other modes always accept
        // it.
        if ( FlexiGameMode.is_pvp_mode() && ! FlexiGameController.SP.is_pvp_countdown_started ) {
            return ;
        }

        pvp_level.add_xp( p_xp );
    }

    public void store_xps() {
        pve_level.store_current_xp();
        pvp_level.store_current_xp();
    }

    public void set_level_info() {
        // Publishes both current levels for the default owner through FPSPlayerNodeFm.
        FPSPlayerNodeFm.set_level_info( FlexiNetworkManager.get_default_owner(), get_pve_current_level(), get_pvp_current_level() );
    }

    /// <summary>
    /// Unity scene-load message: pending XP is stored first, then the UI is rebound for the new
    /// scene.
    /// </summary>
    public void OnLevelWasLoaded() {
        store_xps();
        refresh_depend_on_scene();
    }

    public void show_ingame_level() {
        if ( FlexiGameMode.is_pvp_mode() ) {
            pvp_level.refresh();
        } else {
            pve_level.refresh();
        }
    }

    public void hide_ingame_level() {
        if ( FlexiGameMode.is_pvp_mode() ) {
            pvp_level_ui.hide_ui();
        } else {
            pve_level_ui.hide_ui();
        }
    }

    public void show_level_panel() {
        // In game this does nothing; the in-game level is shown through show_ingame_level instead.
        if ( Application.loadedLevelName == "flexitest" ) { // ingame
        } else if ( Application.loadedLevelName == "menu_map" ) {
            // Builds flagged as no-multiplayer never show the pvp panel.
            if ( ! FmStatSharp.is_no_multiplayer_release ) {
                pvp_level_ui.show_ui();
            }

            pve_level_ui.show_ui();
        }
    }

    public void hide_level_panel() {
        if ( Application.loadedLevelName == "flexitest" ) { // ingame
            hide_ingame_level();
        } else if ( Application.loadedLevelName == "menu_map" ) {
            pvp_level_ui.hide_ui();            
            pve_level_ui.hide_ui();
        }
    }

    private void refresh_depend_on_scene() {
        if ( Application.loadedLevelName == "flexitest" ) { // ingame
            // Boosts are recomputed on entering a game from the current pve level; add_xp also
            // recomputes them on level-up.
            refresh_level_boost_rates();

            if ( FlexiGameMode.is_pvp_mode() ) {
                // Only one track is bound to the shared in-game UI, chosen by mode.
                pvp_level.ui_comp = ingame_level_ui;
                pvp_level.set_colors();
                pvp_level.refresh();
            } else {
                pve_level.ui_comp = ingame_level_ui;
                pve_level.set_colors();
                pve_level.refresh();
            }

            pve_level_ui.hide_ui();
            pvp_level_ui.hide_ui();

            set_level_info();

        } else if ( Application.loadedLevelName == "menu_map" ) {
            ingame_level_ui.hide_ui();
            
            pve_level.ui_comp = pve_level_ui;
            pve_level.set_colors();
            pve_level.refresh();
            pve_level_ui.show_ui();

            if ( ! FmStatSharp.is_no_multiplayer_release ) {
                pvp_level.ui_comp = pvp_level_ui;
                pvp_level.set_colors();
                pvp_level.refresh();
                pvp_level_ui.show_ui();
            } else {
                pvp_level_ui.hide_ui();
            }
        } else {
            pve_level_ui.hide_ui();
            pvp_level_ui.hide_ui();
            ingame_level_ui.hide_ui();
        }
    }

    public void show_level_up_message() {
        message_level_up.SetActive( true );
    }

    public void refresh_level_boost_rates() {
        if ( FlexiGameMode.is_pvp_mode() ) {
            level_boost_weapon = 1;
            level_boost_armor = 1;
        } else {
            level_boost_weapon = GetLevelBoostRateWeapon( get_pve_current_level() );
            level_boost_armor = GetLevelBoostRateArmor( get_pve_current_level() );
        }
    }

    /// <summary>
    /// Level 10 gives 1.5 for weapons; the armor rate below gives 1 + 0.03 × 10 = 1.3.
    /// </summary>
    public static float GetLevelBoostRateWeapon( int p_level ) {
        return ( 1 + 0.05f * p_level );
    }

    public static float GetLevelBoostRateArmor( int p_level ) {
        return ( 1 + 0.03f * p_level );
    }
}
