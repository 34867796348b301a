/*
 * Draws an Open button at screen position (100, 50) that calls Scan on the AstarPath component
 * this object found at Start.
 */
using UnityEngine;

[System.Serializable]
public class test_button : MonoBehaviour
{
	public AstarPath comp;

	public test_button()
	{
	}

	public virtual void  Start()
	{
		comp = (AstarPath)gameObject.GetComponent(typeof(AstarPath));
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  OnGUI()
	{
		if(GUI.Button(new Rect(100, 50, 95, 35), "Open")) {
			comp.Scan();			
		}
	}
	
	public virtual void  Main()
	{
	}
}
