/*
 * Shows a mission banner. set_info activates it, fills in the type and description, and plays the
 * text_mes_effect animation. refresh_progress rewrites only the title and ignores null, while
 * clear_info blanks both texts and hides the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiInGameMissionMes : MonoBehaviour {
	public Animation anim_comp;
	public Image image_icon;
	public Text text_mission_type;
	public Text text_title;

	public void clear_info()
	{
		set_text(text_mission_type, string.Empty);
		set_text(text_title, string.Empty);

		gameObject.SetActive(false);
	}

	public void set_info(FlexiInGameMission p_mission)
	{
		gameObject.SetActive(true);

		set_text(text_mission_type, FlexiInGameMission.get_mission_type_text(p_mission.type));
		set_text(text_title, p_mission.build_description_text());

		anim_comp.Play("text_mes_effect");
	}

	private void set_text(Text p_text_comp, string p_str)
	{
		p_text_comp.text = p_str;
	}

	public void refresh_progress(FlexiInGameMission p_mission)
	{
		if(p_mission == null)
			return;

		text_title.text = p_mission.build_description_text();
	}
}
