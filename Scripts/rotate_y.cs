/*
 * Spins the object about its local Z axis at 130 degrees per second, scaled by deltaTime so the
 * speed does not depend on frame rate.
 */
using UnityEngine;

[System.Serializable]
public class rotate_y : MonoBehaviour
{
	public rotate_y()
	{
	}

	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		transform.rotation = transform.rotation * Quaternion.AngleAxis(130 * Time.deltaTime, new Vector3(0, 0, 1));
	}
	
	public virtual void  Main()
	{
	}
}
