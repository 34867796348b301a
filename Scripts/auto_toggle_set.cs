/*
 * Keeps this object's Toggle in the inspector-chosen ToggleGroup, assigning it in Awake and again
 * in any frame where the group is null.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class auto_toggle_set : MonoBehaviour
{
   public ToggleGroup toggle_group_obj;

   Toggle _comp;

	public auto_toggle_set()
	{
	}

	public virtual void Awake()
	{
	    _comp = (Toggle)gameObject.GetComponent(typeof(Toggle));
		_comp.group = toggle_group_obj;
	}
	
	public virtual void  Update()
	{
		if(_comp.group == null) {
		   _comp.group = toggle_group_obj; 
		}
	}
	

	public virtual void  Main()
	{
	}
}
