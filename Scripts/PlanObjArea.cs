/*
 * Stores a box area tagged with an integer type, built from two corners that are reordered per
 * axis into a minimum corner and a maximum corner.
 */
using UnityEngine;

public class PlanObjArea {
    public Vector3 start_pos;
    public Vector3 end_pos;
    public int plan_obj_type;

    public PlanObjArea(Vector3 p_start_pos, Vector3 p_end_pos, int p_plan_obj_type) {
		start_pos = p_start_pos;
		end_pos = p_end_pos;
		plan_obj_type = p_plan_obj_type;

        // Each axis is sorted on its own, so corners (3,0,1) and (1,2,5) give start (1,0,1) and
        // end (3,2,5).
        start_pos = new Vector3(
            Mathf.Min(p_start_pos.x, p_end_pos.x),
            Mathf.Min(p_start_pos.y, p_end_pos.y),
            Mathf.Min(p_start_pos.z, p_end_pos.z)
        );

        end_pos = new Vector3(
            Mathf.Max(p_start_pos.x, p_end_pos.x),
            Mathf.Max(p_start_pos.y, p_end_pos.y),
            Mathf.Max(p_start_pos.z, p_end_pos.z)
        );
    }
}
