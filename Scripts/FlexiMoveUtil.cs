/*
 * Keeps a transform's x and z position inside a square area whose bounds live in static fields, so
 * SetMoveRange changes the limits for every later CheckMoveRange call.
 */
using UnityEngine;

public class FlexiMoveUtil {

    /// <summary>
    /// With the defaults, offset 0 and max_size 100, x and z are held between 0 and 99.
    /// </summary>
    public static float offset = 0;
    public static float max_size = 100;

    public FlexiMoveUtil() { }

    public static void SetMoveRange(float p_offset, float p_max_size) {

        FlexiMoveUtil.offset = p_offset;
        FlexiMoveUtil.max_size = p_max_size;
    }

    public static void CheckMoveRange(Transform p_transform) {

        if (p_transform.position.x < offset) {
            p_transform.position = new Vector3(offset, p_transform.position.y, p_transform.position.z);
        }

        if (p_transform.position.z < offset) {
            p_transform.position = new Vector3(p_transform.position.x, p_transform.position.y, offset);
        }

        // With max_size 100 and offset 5, the upper limit is 94; the y position is never clamped.
        if (p_transform.position.x > max_size - offset - 1) {
            p_transform.position = new Vector3(max_size - offset - 1, p_transform.position.y, p_transform.position.z);
        }

        if (p_transform.position.z > max_size - offset - 1) {
            p_transform.position = new Vector3(p_transform.position.x, p_transform.position.y, max_size - offset - 1);
        }
    }
}
