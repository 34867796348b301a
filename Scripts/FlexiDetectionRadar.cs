/*
 * Shows a directional hit signal on a radar HUD. Awake publishes the instance as SP, and the
 * static show_signal does nothing until then. exec_show_signal measures the XZ distance from
 * vp_FPSPlayer.SP to the detected point. It picks the center signal within 5 units, one of
 * mid_signals within 35, and one of outside_signals beyond. Both arrays are indexed by one of
 * eight 45° sectors from get_signal_index_by_deg, so each needs at least eight entries.
 */
using UnityEngine;

public class FlexiDetectionRadar : MonoBehaviour {
    public static FlexiDetectionRadar SP;

    // 遠くのシグナルオブジェ配列
    public LordevanRadarSignal[] outside_signals;

    // 中距離のシグナルオブジェ配列
    public LordevanRadarSignal[] mid_signals;

    // センターのシグナルオブジェ
    public LordevanRadarSignal center_signal;

    //-----------------------------------
    //
    // Awake
    //
    //-----------------------------------
    private void Awake () {
        SP = this;
    }
    
    //-----------------------------------
    //
    // Start
    //
    //-----------------------------------
    private void Start () {
    }

    //-----------------------------------
    //
    // シグナルを表示
    //
    //-----------------------------------
    public static void show_signal (Vector3 p_detect_pos) {
        if (SP == null) {
            return;
        }
        
        SP.exec_show_signal (p_detect_pos);
    }
    
    //-----------------------------------
    //
    // シグナルを表示
    //
    //-----------------------------------
    public void exec_show_signal (Vector3 p_detect_pos) {
        // 自分の位置から、距離を計算
        float var_distance = calc_xz_distance (vp_FPSPlayer.SP.transform.position, p_detect_pos);

        // 近すき
        if (var_distance <= 5) {
            // Close enough that no direction is shown.
            center_signal.show_signal ();
            return;
        }
        
        // ちょっと遠くのやつはニュアンス
        if (var_distance <= 35) {
            // Distance over 5 and up to 35.
            mid_signals[get_signal_index_by_deg (calc_deg (p_detect_pos))].show_signal ();
            return;
        }

        outside_signals[get_signal_index_by_deg (calc_deg (p_detect_pos))].show_signal ();
    }
    
    //-----------------------------------
    //
    // XZ平面上の距離を計算
    //
    //-----------------------------------
    private static float calc_xz_distance (Vector3 pos_a, Vector3 pos_b) {
        // Height difference is ignored, so a point straight above or below the player counts as
        // distance 0.
        return (Mathf.Sqrt ((pos_a.x - pos_b.x) * (pos_a.x - pos_b.x) + (pos_a.z - pos_b.z) * (pos_a.z - pos_b.z)));
    }

    //-----------------------------------
    //
    // 角度を計算
    //
    //-----------------------------------
    private static float calc_deg (Vector3 pos) {
        Vector3 hoge = pos - vp_FPSPlayer.SP.transform.position;

        // Atan2(x, z) gives 0 along +Z, increasing clockwise toward +X; the player's yaw is taken
        // off, so 0 is where he faces. For example, a target 90° to his right gives index 2.
        float rad = Mathf.Atan2 (hoge.x, hoge.z);
        float deg = rad * Mathf.Rad2Deg - vp_FPSPlayer.SP.transform.eulerAngles.y;

        return deg;
    }

    //-----------------------------------
    //
    // 角度からシグナルのインデックスを取得
    //
    //-----------------------------------
    private static int get_signal_index_by_deg (float p_deg) {
        // C# % keeps the sign: -450 gives -90, which the next step lifts to 270, sector 6.
        p_deg = p_deg % 360;

        if (p_deg < 0) {
            p_deg += 360;
        } else if (p_deg > 360) {
            p_deg -= 360;
        }

        // Sectors are 45° wide with inclusive upper bounds; sector 0 wraps through 0°, so 22.5
        // maps to 0 and 67.5 to 1.
        if (p_deg >= 337.5f || p_deg <= 22.5f) {
            return 0;
        }
        if (p_deg <= 67.5f) {
            return 1;
        }
        if (p_deg <= 112.5f) {
            return 2;
        }
        if (p_deg <= 157.5f) {
            return 3;
        }
        if (p_deg <= 202.5f) {
            return 4;
        }
        if (p_deg <= 247.5f) {
            return 5;
        }
        if (p_deg <= 292.5f) {
            return 6;
        }
        if (p_deg <= 337.5f) {
            return 7;
        }

        return 0;
    }
}
