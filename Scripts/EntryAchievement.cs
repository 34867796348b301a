/*
 * Fills one achievement row from a flexi_achievement: name, description, gem reward, progress text
 * and progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntryAchievement : MonoBehaviour {

	public Image bg_obj;
    public Color achieve_color;

    public Text title_obj;
    public Text description_obj;
    public Text reward_obj;
    public Text proggress_obj;
    public Image proggress_bar;

    public void set_info(flexi_achievement p_achieve)
    {
        // set bg color
        if (p_achieve.check_achieved())
        {
            // Only achieved entries are recolored; the others keep whatever background color they
            // already have.
            bg_obj.color = achieve_color;
        }

        title_obj.text = p_achieve.show_name;
        description_obj.text = p_achieve.description;
        reward_obj.text = p_achieve.reward_gem.ToString();

        proggress_obj.text = p_achieve.get_progress_text();
        // fillAmount works on a 0 to 1 scale.
        proggress_bar.fillAmount = p_achieve.get_progress_rate();
    }
}
