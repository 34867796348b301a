/*
 * Integer helpers on UnityEngine.Random: an inclusive random integer and a random array element.
 */
using UnityEngine;

public class FlexiMathUtil {

	// return Random(p_min ~ p_max)
	public static int get_random(int p_min, int p_max) {
		// For get_random(1, 3), the float drawn from 1 to 3.99 floors to 1, 2 or 3.
		int val = (int)Mathf.Floor (Random.Range (p_min, p_max + 0.99f));
		return val;
    }

    public static int get_sample(int[] p_array) {
        return p_array [FlexiMathUtil.get_random (0, p_array.Length - 1)];
    }
}
