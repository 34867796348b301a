/*
 * Lists the .plan and .fpl files in a data folder as entries on a selection panel, lets the player
 * preview, rename or delete one, and on confirmation stores its name as the current plan file. An
 * entry reports its choice through set_cur_adv_map_data, which fills current_file_name and builds
 * the preview; rename, delete and select all read that field. After rename and delete, the panel
 * is closed and reopened so the list is rebuilt from disk. The Open/Save/Folder callbacks only
 * build a message string whose alpha is faded by a coroutine. The static SP is set in Awake so
 * other objects can reach this instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Linq;

public class FlexiPlanManager : MonoBehaviour
{
    /// <summary>
    /// Holds the last instance to run Awake.
    /// </summary>
    public static FlexiPlanManager SP;

    string message = string.Empty;
    float alpha = 1.0f;
    /// <summary>
    /// Separator used to cut file names out of full paths; chosen in Start by platform.
    /// </summary>
    char pathChar = '/';

    // entry
    public GameObject rename_panel_obj;

    public GameObject select_panel_obj;

    public GameObject contents_map;
    public GameObject entry_map_prefab;
    public GameObject entry_no_map_prefab;
    /// <summary>
    /// Name of the entry picked last, without a folder; empty until an entry is chosen and cleared
    /// each time the panel opens.
    /// </summary>
    string current_file_name = string.Empty;
    public GameObject preview_block_obj_prefab;

    public Transform preview_parent;

    // Use this for initialization
    void Awake()
    {
        SP = this;
    }

    void Start()
    {

        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {

            pathChar = '\\';
        }
        else
        {

            pathChar = '/';
        }
    }

    public void disp_file_menu()
    {

        open_plan_file_panel();
    }

    public void OpenFile(string pathToFile)
    {

        Debug.Log("plan file path set");
        // Keeps only the text after the last separator, so "C:\plans\a.fpl" gives "a.fpl". With no
        // separator, LastIndexOf gives -1 and the whole string is kept.
        FmStatManager.current_plan_file_path = pathToFile.Substring(pathToFile.LastIndexOf(pathChar) + 1);

        vp_FPSPlayer.SP.refresh_weapon_skin();
    }

    public void OpenFiles(string[] pathsToFiles)
    {
        message = "You selected these files:\n";
        for (int i = 0; i < pathsToFiles.Length; i++)
        {
            message += pathsToFiles[i].Substring(pathsToFiles[i].LastIndexOf(pathChar) + 1) + '\n';
        }
        Fade();
    }

    public void SaveFile(string pathToFile)
    {
        message = "You're saving file: " + pathToFile.Substring(pathToFile.LastIndexOf(pathChar) + 1);
        Fade();
    }

    public void OpenFolder(string pathToFolder)
    {
        message = "You selected folder: " + pathToFolder;
        Fade();
    }

    public void Fade()
    {

        StopCoroutine("FadeAlpha");
        // The coroutine is started by name so that StopCoroutine by the same name can stop an
        // earlier fade and restart the timer.
        StartCoroutine("FadeAlpha");
    }

    public IEnumerator FadeAlpha()
    {

        alpha = 1.0f;

        // The message stays at full alpha for 5 seconds. It then drops by deltaTime/4 per frame,
        // which takes about 4 more seconds to reach zero.
        yield return new WaitForSeconds(5.0f);

        alpha = 1.0f;
        while (alpha > 0.0f)
        {
            yield return 0;
            alpha -= Time.deltaTime / 4.0f;
        }
        message = string.Empty;
    }

    public void open_rename_panel()
    {
        if (current_file_name == string.Empty)
        {
            return;
        }

        // Only .fpl entries can be renamed, so .plan entries in the list leave the panel closed.
        if (!current_file_name.EndsWith(".fpl"))
        {
            return;
        }

        // Blocks player movement while typing; close_rename_panel clears it.
        FmStatSharp.is_player_no_move = true;

        UiPlanFileRename comp = rename_panel_obj.GetComponent<UiPlanFileRename>();
        comp.set_info(current_file_name);
        rename_panel_obj.SetActive(true);
    }

    public void close_rename_panel()
    {

        FmStatSharp.is_player_no_move = false;

        rename_panel_obj.SetActive(false);
    }

    public void rename_plan_file()
    {

        if (!current_file_name.EndsWith(".fpl"))
        {
            return;
        }

        UiPlanFileRename comp = rename_panel_obj.GetComponent<UiPlanFileRename>();

        if (!is_valid_file_name(comp.input_file_name.text))
        {

            Debug.Log("invalid file name");
            return;
        }

        // The new name is given the .fpl extension, and the same folder prefix is kept.
        File.Move(FlexiDataManager.get_file_name("_fpl/" + current_file_name, true), FlexiDataManager.get_file_name("_fpl/" + comp.input_file_name.text + ".fpl"));

        close_plan_file_panel();

        open_plan_file_panel();
    }

    public void push_delete_button()
    {

        // The dialog is given this object and the method name as a string, so renaming
        // delete_plan_file needs this string changed too.
        FlexiDialogManager.SP.yes_no_dialog.set_info_and_show("Are you sure you want to delete this file?", "DELETE", "CANCEL", gameObject, "delete_plan_file", string.Empty);
    }

    public void delete_plan_file()
    {

        if (current_file_name == string.Empty)
        {
            return;
        }

        // Unlike rename, there is no extension check here, so a listed .plan file can be deleted
        // too.
        File.Delete(FlexiDataManager.get_file_name("_fpl/" + current_file_name, true));

        close_plan_file_panel();

        open_plan_file_panel();
    }

    public bool is_valid_file_name(string p_str)
    {

        if (p_str == null || p_str == string.Empty)
        {
            return false;
        }

        // Only letters, digits and underscores pass: "my_plan2" is accepted and "my plan" is
        // rejected.
        Match match = Regex.Match(p_str, @"^[a-zA-Z0-9_]+$");
        if (!match.Success)
        {

            return false;
        }

        // Rejects a name whose .fpl file already exists, so a rename cannot land on an existing
        // plan.
        if (File.Exists(FlexiDataManager.get_file_name("_fpl/" + p_str + ".fpl")))
        {

            return false;
        }

        return true;
    }

    public void open_plan_file_panel()
    {
        current_file_name = string.Empty;

        select_panel_obj.SetActive(true);

        // Needs an object named "flexi_preview_obj(Clone)" with a child "preview_point" in the
        // scene. Otherwise Find returns null and reading .transform throws.
        preview_parent = GameObject.Find("flexi_preview_obj(Clone)/preview_point").transform;

        get_file_info(FlexiDataManager.get_file_name("_fpl"));
    }

    public void close_plan_file_panel()
    {

        select_panel_obj.SetActive(false);
        // Also clears the player no-move flag set by the rename panel.
        close_rename_panel();

        if (FlexiItemShopUI.SP.current_preview_obj)
        {

            Destroy(FlexiItemShopUI.SP.current_preview_obj);
        }

        // Destroy takes effect at the end of the frame, so after a close and reopen the old
        // entries are removed after the new ones are added.
        clear_all_entries();
    }

    public void exec_plan_file_select()
    {

        FmStatManager.current_plan_file_path = current_file_name;
        vp_FPSPlayer.SP.refresh_weapon_skin();
        FlexiGameController.refresh_preview_obj();
        close_plan_file_panel();
    }

    // マップ情報をパネルにセット
    public void set_adv_map_entry(string p_title, string p_file_name, string p_dir_name, string p_creation_time, string p_update_time)
    {

        // 新規生成
        GameObject entry_obj = set_entry(contents_map, entry_map_prefab);

        // エントリーの設定
        EntryPlanFile comp = entry_obj.GetComponent<EntryPlanFile>();
        comp.set_info(p_title, p_file_name, p_dir_name, p_creation_time, p_update_time);
    }

    private GameObject set_entry(GameObject p_contents, GameObject p_entry_prefab)
    {

        // 新規生成
        GameObject entry_obj = (GameObject)Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity);
        // worldPositionStays is false, so the entry takes its placement from the list container
        // instead of keeping its spawn position.
        entry_obj.transform.SetParent(p_contents.transform, false);

        return entry_obj;
    }

    public void get_file_info(string p_path)
    {
        DirectoryInfo di = new DirectoryInfo(p_path);
        FileInfo[] infos = di.GetFiles();
        int number_of_files = 0;
        foreach (FileInfo f in infos)
        {

            if (f.Name.EndsWith(".plan") || f.Name.EndsWith(".fpl"))
            {

                // The bare file name fills the title, file name and folder fields. The dates are
                // formatted as year/month/day.
                set_adv_map_entry(f.Name, f.Name, f.Name, f.CreationTime.ToString("yyyy/MM/dd"), f.LastWriteTime.ToString("yyyy/MM/dd"));
                number_of_files++;
            }
        }

        if (number_of_files == 0)
        {

            // マップが見つからなかった時
            no_map_mode();
        }
    }

    public void no_map_mode()
    {

        // 新規生成
        set_entry(contents_map, entry_no_map_prefab);
    }

    public void set_cur_adv_map_data(EntryPlanFile p_comp)
    {

        // カレントを保存
        current_file_name = p_comp.header_file_name;

        // Each selection rebuilds the preview, and the previous preview object is destroyed first.
        create_preview_block_obj();
    }

    public void create_preview_block_obj()
    {

        if (FlexiItemShopUI.SP.current_preview_obj)
        {
            Destroy(FlexiItemShopUI.SP.current_preview_obj);
        }

        // The plan is spawned below and beside the shop preview point, then reparented to
        // preview_parent and placed locally.
        FlexiItemShopUI.SP.current_preview_obj = FlexiObjectSpawn.load_plan_to_chunk(preview_block_obj_prefab, current_file_name, FlexiItemShopUI.SP.preview_parent.transform.position + new Vector3(10, -100, 10), false, false);
        FlexiItemShopUI.SP.preview_parent.transform.rotation = Quaternion.Euler(Vector3.zero);

        FlexiItemShopUI.SP.current_preview_obj.transform.parent = preview_parent;

        // 最大乗数
        float max_offset = Mathf.Max(Mathf.Abs(FmStatSharp.plan_preview_offset.x), Mathf.Abs(FmStatSharp.plan_preview_offset.y), Mathf.Abs(FmStatSharp.plan_preview_offset.z));

        //プレビューオブジェクトをセット
        FlexiItemShopUI.SP.current_preview_obj.transform.localPosition = new Vector3(
            0 * FmStatSharp.plan_preview_offset.x,
            FmStatSharp.plan_preview_offset.y,
            0 * FmStatSharp.plan_preview_offset.z);

        // Pushes the preview point along z in proportion to the plan size: a max_offset of 5 gives
        // 5 × 1.732 × 10 / 5.75 ≈ 15.06.
        preview_parent.localPosition = new Vector3(0f, 0f, max_offset * Mathf.Sqrt(3) * 10 / 5.75f);
    }

    public void clear_all_entries()
    {
        foreach (Transform child in contents_map.transform)
        {
            Destroy(child.gameObject);
        }
    }

}
