/*
 * Plays background music through the CustomAudioSource on the same object, chosen by a trigger
 * name. Ready plays at start, Battle or Boss when start_ingame_bgm runs, and Result at the end.
 * exec_trigger just passes the name to StateMachineEvent, which fades the music out when sound is
 * off or the name is unknown.
 */
using UnityEngine;

public class FlexiBgmManager : MonoBehaviour {
	
	void Awake()
	{
		SP = this;
		
		audio_source_comp = GetComponent<AudioSource>();
		custom_audio_source_comp = GetComponent<CustomAudioSource>();
	}
	
	void Start () {
		exec_trigger("Ready");
	}

	public bool is_bgm()
	{
		// A data_sound of 0 means sound is off; any other value allows music.
		if(DataController.data_sound == 0) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Indexed 0 to 3 for Ready, Battle, Boss and Result, so every trigger needs all four clips.
	/// </summary>
	public AudioClip[] bgms;
	AudioSource audio_source_comp;
	CustomAudioSource custom_audio_source_comp;
	
	public void StateMachineEvent(string p_state_name) {
		if(!is_bgm()) {
			custom_audio_source_comp.Stop(CustomAudioSource.ExecuteType.Fade);
			return;
		}
		if(p_state_name == "Ready")
		{
			custom_audio_source_comp.Load(bgms[0], 1.0f, true, 0.5f, 0.1f);
			custom_audio_source_comp.Play(CustomAudioSource.ExecuteType.Nomal);
		} else
		if(p_state_name == "Battle")
		{
			custom_audio_source_comp.Load(bgms[1], 1.0f, true, 0.5f, 0.1f);
			custom_audio_source_comp.Play(CustomAudioSource.ExecuteType.Nomal);
		} else
		if(p_state_name == "Boss")
		{
			custom_audio_source_comp.Load(bgms[2], 1.0f, true, 0.5f, 0.1f);
			custom_audio_source_comp.Play(CustomAudioSource.ExecuteType.Nomal);
		} else
		if(p_state_name == "Result")
		{
			// Only the result track plays once instead of looping.
			custom_audio_source_comp.Load(bgms[3], 1.0f, false, 0.5f, 0.1f);
			custom_audio_source_comp.Play(CustomAudioSource.ExecuteType.Nomal);
		} else
		{
			custom_audio_source_comp.Stop(CustomAudioSource.ExecuteType.Fade);
		}
	}
	
	public static FlexiBgmManager SP;
	
	public void start_ingame_bgm()
	{
		// Mission type 3 selects boss music. A missing manager or mission falls back to Battle.
		if(FlexiMissionManager.SP != null && FlexiMissionManager.SP.current_ingame_mission != null && 
			FlexiMissionManager.SP.current_ingame_mission.type == 3) 
		{
			exec_trigger("Boss");
		} else {
			exec_trigger("Battle");
		}
	}
	
	public void exec_trigger(string p_trigger)
	{
		StateMachineEvent(p_trigger);
	}
}
