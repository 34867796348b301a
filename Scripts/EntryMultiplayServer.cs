/*
 * One row in the server browser. set_info takes a MyHostData, keeps its MatchInfoSnapshot for
 * player counts, and builds the map, mode and version label. button_select highlights the row and
 * passes it to the object named "MenuController".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking.Match;

public class EntryMultiplayServer : MonoBehaviour {

    public GameObject controller_obj;       // will be message
    public Text title_obj;
    public GameObject highlight_obj;

    public Text map_text;
    public Text players_text;
    public Text dedicated_text;
    public Text ping_text;
    public Image bg_image;

    public MatchInfoSnapshot host_data;
    public MyHostData my_host_data;

    void Start()
    {
        controller_obj = GameObject.Find("MenuController");
    }

    void Update()
    {
        if (ping_text && ping_text.text == "--ms")
        {
        }
    }

    // sample host ... to confirm format
    public void set_info(MyHostData p_host)
    {
        my_host_data = p_host;
        host_data = my_host_data.realHostData;

        title_obj.text = p_host.title;

        // map description
        if (my_host_data.map_index == -1 || my_host_data.map_index >= GameStage.CLLASIC_STAGES.Length)
        {
            // A map_index of -1, or any index at or past the classic stage list's length, shows
            // CUSTOM; other indices name a classic stage.
            map_text.text = "CUSTOM";
        }
        else
        {
            GameStage tmp_stage = GameStage.GetGameStage(GameStage.CLLASIC_STAGES[my_host_data.map_index]);
            map_text.text = tmp_stage.show_name;
        }
        // For example, a version-0 server gets the mode text plus a yellow "(Older version
        // server)" note, drawn in color by the rich-text tags.
        map_text.text += " / " + FlexiGameMode.get_multi_gmode_text(my_host_data.game_mode) + get_ver_text(my_host_data.multi_version);
        
        // Current over maximum players, for example "3/8".
        players_text.text = host_data.currentSize.ToString() + "/" + host_data.maxSize.ToString();
        if (my_host_data.isDedicated)
        {
            dedicated_text.text = "D";
        }
        else
        {
            dedicated_text.text = string.Empty;
        }
        ping_text.text = "--ms";

        // check current version...
        if(my_host_data.multi_version != 1)
        {
            // Any version other than 1 turns the row red; this method never sets the background
            // back.
            bg_image.color = Color.red;
        }
    }

    /// <summary>
    /// Returns an empty string for version 1, an older-server note below 1 and an update note above
    /// 1, so the final return is never reached.
    /// </summary>
    private static string get_ver_text(int p_ver)
    {
        if(p_ver == 1)
        {
            return string.Empty;
        }
        else if(p_ver < 1)
        {
            return "  <color=yellow>(Older version server)</color>";
        }
        else if(p_ver > 1)
        {
            return "  <color=yellow>(Newer version server, you'll need to update.)</color>";
        }
        return string.Empty;
    }

    public void button_select()
    {
        // Sibling highlights are cleared first so only this row stays selected.
        transform.parent.gameObject.SendMessage("unselect_all");
        highlight_obj.SetActive(true);
        controller_obj.SendMessage("set_cur_server_data", this);
    }
    public void button_unselect()
    {
        highlight_obj.SetActive(false);
    }
}
