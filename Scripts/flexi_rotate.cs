using UnityEngine;

// attach this to rotate the target object
[System.Serializable]
public class flexi_rotate : MonoBehaviour {
	public float rot_x;
	public float rot_y;
	public float rot_z;
	public float rot_speed;

	/// <summary>
	/// 130 degrees per second by default.
	/// </summary>
	public flexi_rotate(){
		rot_speed = 130;
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Unscaled time keeps it turning while the game is paused; a zero axis vector gives no
		// rotation.
		transform.rotation = transform.rotation * Quaternion.AngleAxis(rot_speed * Time.unscaledDeltaTime, new Vector3(rot_x, rot_y, rot_z));
	}
}
