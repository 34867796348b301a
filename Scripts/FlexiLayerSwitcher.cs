/*
 * Sets the layer of each object in change_objs, either at once or after a delay counted in Update
 * calls.
 */
using UnityEngine;

public class FlexiLayerSwitcher : MonoBehaviour {
    public GameObject[] change_objs;

    int next_layer;

    int exec_next_cnt;

    void Update() {
        if ( exec_next_cnt > 0 ) {
            exec_next_cnt --;
            if ( exec_next_cnt <= 0 ) {
                changer_layers( next_layer );
            }
        }
    }

    public void changer_layers( int p_layer ) {
        for ( int n_p = 0; n_p < change_objs.Length; n_p ++ ) {
            change_objs[ n_p ].layer = p_layer;
        }
    }

    /// <summary>
    /// Update decrements the counter, so the change happens on the second Update after this call;
    /// calling again restarts the delay with the newer layer.
    /// </summary>
    public void changer_layers_next_frame( int p_layer ) {
        next_layer = p_layer;
        exec_next_cnt = 2;
    }
}
