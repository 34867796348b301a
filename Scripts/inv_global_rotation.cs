/*
 * Writes the object's world rotation from three Euler angles every frame, overriding any other
 * rotation change.
 */
using UnityEngine;

[System.Serializable()]
public class inv_global_rotation : MonoBehaviour {
	public float rot_x;
	public float rot_y;
	public float rot_z;
	public inv_global_rotation() {}
	public virtual void Start() {}
	public virtual void Update() {
		transform.rotation = Quaternion.Euler(rot_x, rot_y, rot_z);
	}
	public virtual void Main() {}
}
