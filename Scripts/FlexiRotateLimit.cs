/*
 * Keeps this object 50 units above target_transform, looking straight down with the yaw of
 * whichever rotation source goto_primary or goto_secondary last selected.
 */
using UnityEngine;

public class FlexiRotateLimit : MonoBehaviour {

    public Transform target_transform;
    public Transform target_rotation;

    public Transform primary_target_rotation;
    public Transform secondary_target_rotation;


	void Awake () {
        goto_primary();
	}

	void Update () {

        this.transform.position = target_transform.position + new Vector3(0, 50, 0);

        this.transform.rotation = Quaternion.Euler (90, target_rotation.eulerAngles.y, 0);
	}

    public void goto_primary(){
        target_rotation = primary_target_rotation;
    }

    public void goto_secondary(){
        target_rotation = secondary_target_rotation;
    }
}
