/*
 * Networked object whose shape is a block chunk built by its ChunkMaker. SyncVars carry the plan
 * file name, offset, a changed flag and the name and level text shown on its Target marker. On a
 * pure client, Start attaches the marker and a FlexiSyncTransform, then builds the chunk from a
 * local plan when the blocks are unchanged and the plan exists, otherwise asks FlexiObjectSpawn
 * for the blocks by netId. Edits go through sync_block_change, which sets the changed flag.
 */
using UnityEngine;
using UnityEngine.Networking;

using System.IO;

using CodeStage.AntiCheat.ObscuredTypes;

public class FlexiNetworkBlockObj : NetworkBehaviour
{
    public ChunkMaker maker;

    [SyncVar]
    public string plan_file_name = string.Empty;

    [SyncVar]
    public Vector3 offset_pos;

    /// <summary>
    /// Once true, clients that start afterwards skip the local plan and fetch the edited blocks
    /// from the server.
    /// </summary>
    [SyncVar]
    private bool is_block_changed = false;
    private bool default_file_exists = false;

    [SyncVar(hook = "ChangeName")]
    public string show_name;

    [SyncVar(hook = "ChangeLevelText")]
    public string level_text;


    private Target target_comp;

    void Awake()
    {
        maker = GetComponent<ChunkMaker>();
        maker.set_net_block_comp();
    }

    void Start()
    {
        if (FlexiNetworkManager.is_client())
        {
            exec_init_client();
        }
    }
	
    void LateUpdate()
    {
        maker.check_updated();
    }

    public override void OnStartClient()
    {
        base.OnStartClient();
    }


    void exec_init_client()
    {
        // Returns on a server, so the setup runs only where is_server is false.
        if (FlexiNetworkManager.is_server()) return;


        attach_target_comp(show_name, level_text);

        gameObject.AddComponent<FlexiSyncTransform>();



        // 변경 유무에 따라 ...   
        if (!is_block_changed)
        {
            default_file_exists = plan_file_exists(plan_file_name);

            if (default_file_exists)
            {
                string file_name = FlexiDataManager.get_file_name("_fpl/" + plan_file_name, "stream");

                FlexiPlan plan = FlexiNbt.load_plan(file_name);

                // The chunk size is the largest plan dimension plus one, e.g. a 10 x 4 x 7 plan
                // gives 11.
                int plan_max = Mathf.Max(plan.x_size, plan.y_size, plan.z_size) + 1;
                Chunk chunk = new Chunk(plan_max, -1, -1, -1, 0, 0);
                chunk.block_maker = maker;
                chunk.allocate_damages();
                chunk.blocks = plan.blocks;
                maker.chunk = chunk;

                maker.offset_pos = offset_pos;
                maker.SetField(chunk.blocks, plan_max);
            }
            else
            {
                // Without a usable local plan the blocks are requested from the server by this
                // object's netId.
                FlexiObjectSpawn.SP.send_request_block_obj(base.GetComponent<NetworkIdentity>().netId);
            }
        }
        else
        {
            FlexiObjectSpawn.SP.send_request_block_obj(base.GetComponent<NetworkIdentity>().netId);
        }
    }


    /// <summary>
    /// Finds or adds the Target once and caches it, then rewrites name, level text and display
    /// flags on every call, so the hooks can call it repeatedly.
    /// </summary>
    public void attach_target_comp(string p_name, string p_level_text)
    {
        if (target_comp == null)
        {
            target_comp = gameObject.GetComponent<Target>();
            if (target_comp == null)
            {
                target_comp = gameObject.AddComponent<Target>();
            }
        }


        target_comp.TargetName = p_name;
        target_comp.level_text = p_level_text;

        target_comp.show_health = true;
        target_comp.show_level = true;
        target_comp.Code = TargetCode.Hostile;
        target_comp.set_focus();
        target_comp.Redraw();
    }

    [ClientRpc]
    public void RpcSyncHealth(float p_health)
    {
        if (HandOff(nameof(RpcSyncHealth), p_health)) return;
        if (FlexiNetworkManager.is_server())
        {
            return;
        }

        // target_comp is set by exec_init_client or a hook, so one of them must have run.
        target_comp.set_target_health(p_health);
    }

    /// <summary>
    /// Sets the changed flag before applying the edit through the maker and telling
    /// FlexiObjectSpawn.
    /// </summary>
    public void sync_block_change(Vector3 block_pos, int p_block)
    {
        is_block_changed = true;

        maker.rpc_block_change(block_pos, p_block);

        FlexiObjectSpawn.SP.send_change_block_obj(netId, block_pos, p_block);
    }


    /// <summary>
    /// Null or empty names give false; a plan is a directory, hence Directory.Exists. On Android it
    /// also checks streamingAssetsPath combined with FmStatManager.current_fm_file_path, a path
    /// that does not include p_file_name.
    /// </summary>
    public static bool plan_file_exists(string p_file_name)
    {
        if (p_file_name == null || p_file_name == string.Empty)
        {
            return false;
        }

        string file_name = FlexiDataManager.get_file_name("_fpl/" + p_file_name, "stream");

        if (System.IO.Directory.Exists(file_name))
        {
            return true;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            string file_path = System.IO.Path.Combine(Application.streamingAssetsPath, FmStatManager.current_fm_file_path);

            if (System.IO.Directory.Exists(file_path))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// UNET SyncVar hooks receive the new value without setting the field, so each hook assigns it
    /// before rebuilding the marker.
    /// </summary>
    void ChangeName(string p_name)
    {
        show_name = p_name;

        attach_target_comp(show_name, level_text);
    }

    void ChangeLevelText(string p_level_text)
    {
        level_text = p_level_text;

        attach_target_comp(show_name, level_text);
    }

}
