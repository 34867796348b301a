/*
 * Lays out the on-screen touch buttons from settings held in MobileMove. Start caches each
 * button's initial localPosition, then calls refresh_buttons. That method scales the gun, jump and
 * zoom buttons and offsets the gun and jump buttons from the cached home positions. Offsets are
 * added to the cache, not the current position, so refresh_buttons can run again after settings
 * change without drift, but only once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiDpadManager : MonoBehaviour {
    public static FlexiDpadManager SP;
    
    // 銃ボタン
    public RectTransform button_gun;
    
    // ジャンプボタン
    public RectTransform button_jump;

    // 乗車ボタン
    public RectTransform button_ride;
    
    // 照準器
    public RectTransform button_zoom;
    
    // 銃ボタン
    private Vector3 button_gun_home_pos;

    // ジャンプボタン
    private Vector3 button_jump_home_pos;

    // 乗車ボタン
    private Vector3 button_ride_home_pos;
    
    // 照準器
    private Vector3 button_zoom_home_pos;
    
    private void Awake () {
        SP = this;
    }

    //---------------------------------
    //
    //---------------------------------
    void Start() {
        cache_home_pos ();
        refresh_buttons ();
    }

    //---------------------------------
    //
    //---------------------------------
    private void cache_home_pos () {
        button_gun_home_pos = button_gun.localPosition;
        button_jump_home_pos = button_jump.localPosition;
        button_ride_home_pos = button_ride.localPosition;
        button_zoom_home_pos = button_zoom.localPosition;
    }
    
    //---------------------------------
    //
    //---------------------------------
    public void refresh_buttons () {
        // The ride button is neither scaled nor moved, and the zoom button is scaled but not
        // moved.
        float var_scale = MobileMove.gun_button_scale;
        button_gun.localScale = new Vector3 (var_scale, var_scale, var_scale);
        
        var_scale = MobileMove.jump_button_scale;
        button_jump.localScale = new Vector3 (var_scale, var_scale, var_scale);
       
        var_scale = MobileMove.aim_button_scale;
        button_zoom.localScale = new Vector3 (var_scale, var_scale, var_scale);

        Debug.Log ("vertical pos : " + MobileMove.gun_button_v + " horizontal pos : " + MobileMove.gun_button_h);
        
        // Offset is -192 × (setting − 1) per axis: 1 leaves the button at home, 1.5 moves it 96
        // units left or down, 0.5 moves it 96 right or up.
        button_gun.localPosition = button_gun_home_pos + new Vector3 (-64*3*(MobileMove.gun_button_h - 1f), -64*3*(MobileMove.gun_button_v - 1f), 0);
        button_jump.localPosition = button_jump_home_pos + new Vector3 (-64*3*(MobileMove.jump_button_h - 1f), -64*3*(MobileMove.jump_button_v - 1f), 0);
    }

    //---------------------------------
    //
    //---------------------------------
    public void show_buttons () {
        // The ride button is not activated here, while hide_buttons hides it along with the rest.
        button_gun.gameObject.SetActive (true);
        button_jump.gameObject.SetActive (true);
        button_zoom.gameObject.SetActive (true);
    }
    
    //---------------------------------
    //
    //---------------------------------
    public void hide_buttons () {
        button_gun.gameObject.SetActive (false);
        button_jump.gameObject.SetActive (false);
        button_ride.gameObject.SetActive (false);
        button_zoom.gameObject.SetActive (false);
    }
}
