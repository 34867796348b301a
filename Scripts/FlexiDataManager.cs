/*
 * Wraps ObscuredPrefs to read and write typed values, and builds per-platform file paths. Each
 * scalar road_ reader returns the stored value or the given default. When the read throws, it
 * writes the default back and sets is_store_last. Bools are stored as 1 or 0, and short arrays as
 * bytes through FlexiNbt. exec_save_data flushes pending writes with ObscuredPrefs.Save.
 */
using UnityEngine;
using System.IO;

using CodeStage.AntiCheat.ObscuredTypes;

public static class FlexiDataManager  {

    private static bool is_enc = false;

    public static ObscuredInt data_total_gems = 0;

    /// <summary>
    /// Set to true by the scalar readers whenever a read threw and its default was written back;
    /// nothing in this class resets it.
    /// </summary>
    public static bool is_store_last = false;

    // ********** **********

    // data func , write and flush data

    public static void exec_save_data(){

        // treat ObscuredSave ( write obscured data )
        ObscuredPrefs.Save();

    }

    public static bool road_bool(string key_str,bool p_def){

        try
        {
            // The default is turned into 1 or 0 so a missing key reads back correctly; any stored
            // int other than 1, such as 2, reads as false.
            return get_bool(ObscuredPrefs.GetInt(key_str, get_int(p_def)));
        }catch{

            // Replaces the unreadable entry with the default so the next read succeeds; it is
            // flushed only when exec_save_data runs.
            write_data(key_str,p_def);
            is_store_last = true;

            return p_def;

        }

    }

    public static int road_int(string key_str,int p_def){

        try
        {
            return ObscuredPrefs.GetInt(key_str,p_def);
        }catch{

            write_data(key_str,p_def);
            is_store_last = true;

            return p_def;

        }

    }

	public static string road_string(string key_str){

		return road_string(key_str,string.Empty);

	}

    public static string road_string(string key_str,string p_def){

        try
        {
            return ObscuredPrefs.GetString(key_str,p_def);
        }catch{

            write_data(key_str,p_def);
            is_store_last = true;

            return p_def;

        }

    }

    public static float road_float(string key_str,float p_def){

        try
        {
            return ObscuredPrefs.GetFloat(key_str,p_def);
        }catch{

            write_data(key_str,p_def);
            is_store_last = true;

            return p_def;

        }

    }

    /// <summary>
    /// Unlike the scalar readers, a failed byte-array read writes nothing back and returns null.
    /// </summary>
    public static byte[] road_byte_array(string key_str){

        try 
        {
            return ObscuredPrefs.GetByteArray(key_str);
        }catch{

            return null;
            
        }

    }

    /// <summary>
    /// Returns null when no bytes are stored or when the conversion throws.
    /// </summary>
    public static short[] road_short_array(string key_str){

        try 
        {
            byte[] t_byte = road_byte_array(key_str);
            if(t_byte != null){
                return FlexiNbt.byte_to_short_array(t_byte);
            }else{
                return null;
            }
        }catch{
            
            return null;
            
        }

    }

    public static void write_data(string key_str,bool p_data){

        ObscuredPrefs.SetInt(key_str,get_int(p_data));

    }


    public static void write_data(string key_str,int p_data){

        ObscuredPrefs.SetInt(key_str,p_data);

    }

    public static void write_data(string key_str,float p_data){

        ObscuredPrefs.SetFloat(key_str,p_data);

    }

    public static void write_data(string key_str,string p_data){

        ObscuredPrefs.SetString(key_str,p_data);

    }

    public static void write_data(string key_str,byte[] p_data){

        ObscuredPrefs.SetByteArray(key_str,p_data);

    }

    public static void write_data(string key_str,short[] p_data){

        // Stored as bytes, matching how road_short_array decodes them.
        ObscuredPrefs.SetByteArray(key_str,FlexiNbt.short_to_byte_array(p_data));

    }

    private static bool get_bool(int p_data){

        if(p_data == 1){

            return true;

        }else{

            return false;

        }

    }

    private static int get_int(bool p_data){

        if(p_data == true){

            return 1;

        }else{

            return 0;

        }

    }

    // ********** ********** **********
    // PLAYER RANK

    public static int get_player_rank(){

        return road_int("data_player_rank",1);

    }

    public static void store_player_rank(int p_rank){

        write_data("data_player_rank",p_rank);

    }

    /// <summary>
    /// Read, increment, write: with no stored rank the default 1 is read, so 2 is stored and
    /// returned.
    /// </summary>
    public static int increment_player_rank(){

        int t_rank = get_player_rank();
        t_rank += 1;
        store_player_rank(t_rank);

        return t_rank;

    }

    // ********** **********

    /// <summary>
    /// Creates the dir.
    /// </summary>
    /// <param name="p_dir_name">P_dir_name.</param>
    public static void create_dir(string p_dir_name){

        // Uses the "doc" mode, meaning the non-streaming folder.
        string t_dir = get_file_name(p_dir_name,"doc");

        if(!Directory.Exists(t_dir)){

            Directory.CreateDirectory(t_dir);

        }

    }

	public static string get_file_name(string fileName){

		return get_file_name(fileName,false);

	}

	/// <summary>
	/// Any mode other than "stream", including unknown ones, gives the non-streaming path.
	/// </summary>
	public static string get_file_name(string fileName,string p_mode){

        if(p_mode == "doc"){
            return get_file_name(fileName,false);
        }else if(p_mode == "stream"){
            return get_file_name(fileName,true);
        }else{
            return get_file_name(fileName,false);
        }

	}

    public static string get_file_name(string fileName,bool is_streaming_folder){

        string path = Application.dataPath;
        string divilier = "/";
        
        switch (Application.platform)
        {
        case RuntimePlatform.OSXEditor:

            // Removes the last segment of dataPath, so "/Proj/Assets" becomes "/Proj/Documents/".
            path = path.Substring (0, path.LastIndexOf (divilier)) + divilier + "Documents/";
            fileName = path + fileName;
            break;

        case RuntimePlatform.OSXPlayer:
            
            // The OSX and Linux players ignore is_streaming_folder and always use the streaming
            // assets path.
            path = Application.streamingAssetsPath + "/";
            fileName = path + fileName;
            break;

            //Windows Platform
        case RuntimePlatform.WindowsEditor:

            path = path.Substring (0, path.LastIndexOf (divilier)) + divilier + "Documents/";
            fileName = path + fileName;
            break;
            
        case RuntimePlatform.LinuxPlayer:
            
            path = Application.streamingAssetsPath + "/";
            fileName = path + fileName;
            break;
            
        case RuntimePlatform.WindowsPlayer:
            // The Windows player uses a Documents folder beside the data folder, or
            // StreamingAssets inside it.
            if(!is_streaming_folder){

                path = Application.dataPath + "/../Documents/";
                fileName = path + fileName;

            }else{

                path = Application.dataPath + "/StreamingAssets/";
                fileName = path + fileName;

            }
            break;
            
            //iPhone Platform
        case RuntimePlatform.IPhonePlayer:
            
            if(!is_streaming_folder){

                path = Application.persistentDataPath + "/";
                fileName = path + fileName;

            }else{

                // Streaming files on iPhone are read from the Raw folder under dataPath.
                path = path + "/Raw/";
                fileName = path + fileName;

            }
            break;
            
            //Android Platform
        case RuntimePlatform.Android:

            // create path
            string t_full_path = System.IO.Path.Combine(Application.persistentDataPath,fileName);
            // Android ignores is_streaming_folder and always uses persistentDataPath.
            fileName =  t_full_path;

            break;
            
        default:
            
            // On any other platform, an error is logged and Quit is requested, but fileName is
            // still returned unchanged.
            Debug.LogError ("You are not using a supported platform");
            Application.Quit ();
            break;
        }

        return fileName;

    }

}
