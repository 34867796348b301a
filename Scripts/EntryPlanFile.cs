/*
 * One row in the list of plan files: set_info fills the title, update time and thumbnail from the
 * plan's directory, and button_select marks this row and sends it to the object named
 * "GameController" as set_cur_adv_map_data.
 */
using UnityEngine;
using System.IO;                    // system io
using UnityEngine.UI;

public class EntryPlanFile : MonoBehaviour {

    private GameObject controller_obj;       // will be message
    public Text title_obj;
    public GameObject highlight_obj;
    public RawImage screen_image;

    public string header_file_name;         // main plan file (.plan)
    public string dir_name;                 // directory of below files => thumbnail, ..

    public Text created_time_text;          // dummy
    public Text updated_time_text;          // date

    void Start()
    {
        // Private and found by name at start, so unlike the map row it is not set in the
        // inspector.
        controller_obj = GameObject.Find("GameController");
    }

    public void set_info(string p_title, string p_header_file, string p_dir_name, string p_creation_time, string p_update_time)
    {
        // Every ".plan" in the title is removed; for example, "base.plan" shows as "base".
        title_obj.text = p_title.Replace(".plan", string.Empty);
        header_file_name = p_header_file;
        dir_name = p_dir_name;
        
        created_time_text.text = string.Empty;                  // it will be empty temporarily
        updated_time_text.text = "UPDATED : " + p_update_time;

        // Check Thumnail and  to fit edge.
        Texture2D tmp_tex = new Texture2D(0, 0);

        // not check it
        if (false == File.Exists(FlexiDataManager.get_file_name(p_dir_name + "/" + "screenshot.png")))
            return;


        // use generic function
        tmp_tex.LoadImage(flexi_file_util.LoadBytes(FlexiDataManager.get_file_name(p_dir_name + "/" + "screenshot.png")));

        // Reached only when screenshot.png exists in the plan's directory; LoadImage resizes the 0
        // by 0 texture to the picture's size.
        screen_image.texture = tmp_tex;
    }

    public void button_select()
    {
        // Other rows drop their highlight first, leaving this one as the only selection.
        transform.parent.gameObject.SendMessage("unselect_all");
        highlight_obj.SetActive(true);

        controller_obj.SendMessage("set_cur_adv_map_data", this);
    }
    public void button_unselect()
    {
        highlight_obj.SetActive(false);
    }
}
