/*
 * Parent of the map entries, whose unselect_all broadcasts button_unselect to itself and every
 * child, clearing each entry's highlight.
 */
using UnityEngine;

[System.Serializable]
public class contents_adv_map : MonoBehaviour
{
	public contents_adv_map()
	{
	}

	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  unselect_all()
	{
		gameObject.BroadcastMessage("button_unselect");
	}

	public virtual void  Main()
	{
	}
}
