/*
 * A trigger volume that sends OnCureZone to the object of each collider staying inside it; objects
 * without a receiver are skipped without an error.
 */
using UnityEngine;

[System.Serializable]
public class hf_cure_zone : MonoBehaviour
{
	public hf_cure_zone()
	{
	}

	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
	}

	public virtual void  OnTriggerStay(Collider other)
	{
		other.gameObject.SendMessage("OnCureZone", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void  Main()
	{
	}
}
