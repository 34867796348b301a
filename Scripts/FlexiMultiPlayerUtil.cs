/*
 * Holds static multiplayer connection settings and builds a server description string of
 * '#'-separated fields ending in '@'.
 */
using UnityEngine;

public class FlexiMultiPlayerUtil
{
	public static string joinIP = string.Empty;

    public static int selected_map_index = 0;
    public static bool is_from_browser = false;

    public static string hostTitle;
    public static int hostPort = 0;
    public static int joinPort = 0;

    /// <summary>
    /// Field order: 1 or 0 for dedicated, the map index or -1 for custom multi, the rule game mode,
    /// then a literal 1; e.g. dedicated on map 2 gives "1#2#" + mode + "#1@".
    /// </summary>
    public static string get_server_comment()
    {
        string s = string.Empty;

        if (FmStatSharp.is_dedicated)
        {
            s += "1";
        }
        else
        {
            s += "0";
        }

        // is_custom_multi
        if (!FmStatSharp.is_custom_multi)
        {
            s += "#" + selected_map_index.ToString();
        }
        else
        {
            s += "#-1";
        }


        s += "#" + FlexiGameMode.current_rule_game_mode;


        // has_password
        s += "#" + (1).ToString();


        s += "@";

        return s;
    }
}
