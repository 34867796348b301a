/*
 * One row in the map list: set_info fills the name, update time and thumbnail, and button_select
 * marks this row as chosen and hands it to the object named "MenuController".
 */
using UnityEngine;
using System.IO;                    // system io
using UnityEngine.UI;

public class EntryMapEdit : MonoBehaviour {

    public GameObject controller_obj;       // will be message
    public Text title_obj;
    public GameObject highlight_obj;
    public RawImage screen_image;

    public string header_file_name;         // main map file
    public string dir_name;                 // directory of below files => thumbnail, ..

    public Text created_time_text;          // dummy
    public Text updated_time_text;          // date

    void Start()
    {
        // Looked up by name at start; set_cur_map_data goes to whichever object has that name.
        controller_obj = GameObject.Find("MenuController");
    }

    public void set_info(string p_title, string p_header_file, string p_dir_name, string p_creation_time, string p_update_time)
    {
        // Every ".fm" in the title is removed; for example, "castle.fm" shows as "castle".
        title_obj.text = p_title.Replace(".fm", string.Empty);
        header_file_name = p_header_file;
        dir_name = p_dir_name;

        created_time_text.text = string.Empty;  // it will be empty temporarily
        updated_time_text.text = "UPDATED : " + p_update_time;

        // to fit edge..  now..
        Texture2D tmp_tex = new Texture2D(0, 0);
        
        // not check it
        if (false == File.Exists(FlexiDataManager.get_file_name(p_dir_name + "/" + "screenshot.png")))
            return;
        
        // use generic function
        tmp_tex.LoadImage(flexi_file_util.LoadBytes(FlexiDataManager.get_file_name(p_dir_name + "/" + "screenshot.png")));

        // Reached only when screenshot.png exists in the map's directory; otherwise set_info has
        // already returned and the image is left unchanged. LoadImage resizes the 0 by 0 texture
        // to the picture's size.
        screen_image.texture = tmp_tex;
    }

    public void button_select()
    {
        // Every sibling row is told to clear its highlight first, so only this row stays
        // highlighted.
        transform.parent.gameObject.SendMessage("unselect_all");
        highlight_obj.SetActive(true);
        controller_obj.SendMessage("set_cur_map_data", this);
    }
    public void button_unselect()
    {
        highlight_obj.SetActive(false);
    }
}
