/*
 * Spins the object about its local up axis at 130 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class FlexiRotateY : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
        this.transform.rotation = this.transform.rotation * Quaternion.AngleAxis(130 * Time.deltaTime, new Vector3(0, 1, 0));
	}
}
