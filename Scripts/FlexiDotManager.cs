/*
 * Shows at most one GameObject from dot_objs at a time, choosing between a normal index and a zoom
 * index that callers set beforehand. Every show call goes through set_dot, which first deactivates
 * all dots, so switching never leaves two active; -1 leaves all hidden. The zoom index can also
 * come from FlexiAttachment data for a scope type, and stays unchanged when no data is found.
 */
using UnityEngine;

public class FlexiDotManager : MonoBehaviour {
    public static FlexiDotManager SP;

    // ドットのオブジェ
    public GameObject[] dot_objs;

    // ズーム中でなく、かつ、原則的なドット
    private int current_normal_dot_index = 0;
    
    // ズーム中の目玉ドット
    private int current_zoom_dot_index = 1;

    //----------------------------
    //
    // Awake
    //
    //----------------------------
    private void Awake () {
        SP = this;
	}
	
    //----------------------------
    //
    // set_zoom_dot_index
    //
    //----------------------------
    public void set_zoom_dot_index (int p_index) {
        // Not bounds-checked; the value must be -1 or a valid dot_objs index by the time
        // show_zoom_dot runs.
        current_zoom_dot_index = p_index;
    }

    //----------------------------
    //
    // set_normal_dot_index
    //
    //----------------------------
    public void set_normal_dot_index (int p_index) {
        current_normal_dot_index = p_index;
    }

    //----------------------------
    //
    // show_zoom_dot
    //
    //----------------------------
    public void show_zoom_dot () {
        set_dot (current_zoom_dot_index);
    }
    
    //----------------------------
    //
    // show_normal_dot
    //
    //----------------------------
    public void show_normal_dot () {
        // 観戦モード
        if (FlexiGameMode.current_rule_game_mode == 4) {
            // -1 hides every dot instead of showing one.
            set_dot (-1);
        } else {
            set_dot (current_normal_dot_index);
        }
    }

    //----------------------------
    //
    // hide_dot
    //
    //----------------------------
    public void hide_dot () {
        clear_all_dots ();
    }

    //----------------------------
    //
    // set_dot
    //
    //----------------------------
    private void set_dot (int p_dot_index) {
        clear_all_dots ();
        if (p_dot_index == -1) {
            return;
        }
        // Any index other than -1 must lie within dot_objs, or this throws
        // IndexOutOfRangeException.
        dot_objs [p_dot_index].SetActive (true);
    }

    //----------------------------
    //
    // clear_all_dots
    //
    //----------------------------
    private void clear_all_dots () {
        for (var ix=0; ix<dot_objs.Length; ix++) {
            dot_objs[ix].SetActive(false);
        }
    }
    
    //----------------------------
    //
    // set_zoom_dot_index_from_scope_type
    //
    //----------------------------
    public void set_zoom_dot_index_from_scope_type (int p_type) {
        FlexiAttachment var_attach = FlexiAttachment.get_data (p_type);
        if (var_attach != null) {
            // Takes effect only at the next show_zoom_dot; the dot now on screen is not changed.
            current_zoom_dot_index = var_attach.zoom_dot_index;
        }
    }
}
