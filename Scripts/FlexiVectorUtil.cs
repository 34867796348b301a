/*
 * Measures the distance between two points in the horizontal plane, ignoring their height.
 */
using UnityEngine;

public static class FlexiVectorUtil
{
	public static float xz_distance(Vector3 p1, Vector3 p2) {
		return Vector3.Distance(new Vector3(p1.x, 0f, p1.z), new Vector3(p2.x, 0f, p2.z));
	}
}
