/*
 * One stage-level row: set_info shows "LEVEL n" with the level's title, background and stat icon
 * colors, and button_select clears sibling highlights, highlights this row and makes it the
 * current entry of FlexiMapDescriptionUI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class EntryStageLevel : MonoBehaviour
{
    public Text title_obj;
    public Text equip_obj;
    public GameObject highlight_obj;

    public Image image_bg;
    public Image image_icon;

    public GameStageLevel stage_comp;

    void Start()
    {

    }

    public void set_info(GameStageLevel p_stage)
    {
        stage_comp = p_stage;

        title_obj.text = "LEVEL " + stage_comp.level;
        title_obj.color = stage_comp.GetTitleTextColor();

        image_bg.color = stage_comp.GetBgColor();
        
        // The equipment label is always blanked.
        equip_obj.text = string.Empty;
        image_icon.sprite = stage_comp.GetStatIcon();
        image_icon.color = stage_comp.GetStatColor();

    }

    void button_select()
    {
        transform.parent.gameObject.SendMessage("unselect_all");
        highlight_obj.SetActive(true);
        FlexiMapDescriptionUI.SP.set_current_entry(this);
    }

    void button_unselect()
    {
        highlight_obj.SetActive(false);
    }
}
