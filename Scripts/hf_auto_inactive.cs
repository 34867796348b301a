/*
 * Deactivates its object a set number of seconds after each enable, and restarts the countdown
 * from time whenever the object is enabled again.
 */
using UnityEngine;

[System.Serializable]
public class hf_auto_inactive : MonoBehaviour
{
   public float time;
   
   float current_time;
   
	public hf_auto_inactive()
	{
	   time = 3.0f;
	}

	public virtual void  Start()
	{
	}
	
	public virtual void  Update()
	{
		// With a time of zero or less this check never passes, so the object stays active.
		if(current_time > 0.0f) {
			current_time -= Time.deltaTime;
			if(current_time <= 0.0f) {
				gameObject.SetActive( false );
			}
		}
	}
	
	public virtual void  OnEnable()
	{
	   current_time = time;
	}
	
	public virtual void  Main()
	{
	}
}
