/*
 * Spins the object about the world up axis at 150 degrees per second, recording each frame's real
 * time in prevT.
 */
using UnityEngine;

[System.Serializable]
public class BlackStarScript : MonoBehaviour {
	public float prevT;
	
	// Update is called once per frame
	public virtual void Update () {
		float cur_time = Time.realtimeSinceStartup;
		float diffT = cur_time-prevT;
		
		transform.Rotate(Vector3.up * Time.deltaTime * 150, Space.World);
		prevT = cur_time;
	}
}
