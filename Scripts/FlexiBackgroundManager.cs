/*
 * Sets the sky's time of day from the current stage level's hour, or 9 when there is no level. The
 * P key moves the time forward one hour at a time.
 */
using UnityEngine;
using System;

public class FlexiBackgroundManager : MonoBehaviour {
	
	public TOD_Sky sky;
	
	void Awake()
	{
		SP = this;
	}
	
	void Start()
	{
		if(FmStatSharp.current_game_stage.current_game_stage_level == null)
		{
			set_hour(9);
		} else
		{
			set_hour(FmStatSharp.current_game_stage.current_game_stage_level.bg_hour);
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.P))
		{
			add_hour();
		}
	}
	
	
	/// <summary>
	/// The sky hour is the shown hour plus six, wrapped at 24: 9 becomes 15 and 20 becomes 2.
	/// get_hour reverses this, and the fixed date does not matter.
	/// </summary>
	public void set_hour(int p_hour)
	{
		p_hour = (p_hour + 6)%24;
		sky.Cycle.DateTime = new DateTime(2001, 7, 11, p_hour, 1, 1);
	}
	
	public int get_hour()
	{
		int view_hour = sky.Cycle.DateTime.Hour + 24 - 6;
		view_hour %= 24;
		return view_hour;
	}
	
	
	private void add_hour()
	{
		sky.Cycle.DateTime = sky.Cycle.DateTime.AddHours(1.0);
		Debug.Log("current hour : "+ get_hour());
	}
	
	public static FlexiBackgroundManager SP;
}
