/*
 * get_obj_center averages the world bounds centres of the object's own Renderer and its direct
 * children's Renderers; for example, centres (0,0,0) and (2,0,4) give (1,0,2). get_obj_bounds
 * starts a zero-size box at that point and grows it over the same Renderers. Grandchildren are
 * skipped, and with no Renderer the result sits at the origin.
 */
using UnityEngine;

public class FlexiGameObjUtil : MonoBehaviour {
	public static Vector3 get_obj_center(GameObject p_obj) {
		Vector3 result = Vector3.zero;
		int cnt = 0;

		if (p_obj.GetComponent<Renderer> () != null) {
			result += p_obj.GetComponent<Renderer>().bounds.center;
			cnt += 1;
		}
		
		foreach (Transform child in p_obj.transform) {
			if (child.gameObject.GetComponent<Renderer> () != null) {
				result += child.gameObject.GetComponent<Renderer>().bounds.center;
				cnt += 1;
			}
		}

		if (cnt > 0) {
			result /= (float)cnt;
		} else {
			result = Vector3.zero;
		}

		return result;
	}

	public static Bounds get_obj_bounds(GameObject p_obj) {
		Vector3 result_center = get_obj_center (p_obj);
		Bounds result = new Bounds (result_center, Vector3.zero);
		
		if (p_obj.GetComponent<Renderer> () != null) {
			result.Encapsulate(p_obj.GetComponent<Renderer>().bounds);
		}
		
		foreach (Transform child in p_obj.transform) {
			if (child.gameObject.GetComponent<Renderer> () != null) {
				result.Encapsulate(child.gameObject.GetComponent<Renderer>().bounds);
			}
		}

		return result;
	}
}
