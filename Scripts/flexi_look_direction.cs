/*
 * Sets the object's world rotation to the inspector angles every frame, overriding any rotation
 * inherited from a parent or from animation.
 */
using UnityEngine;

[System.Serializable]
public class flexi_look_direction : MonoBehaviour
{
	public float x_rot;
	public float y_rot;
	public float z_rot;

	public flexi_look_direction()
	{
	}

	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		transform.eulerAngles = new Vector3( x_rot, y_rot, z_rot );
	}
	
	public virtual void  Main()
	{
	}
}
