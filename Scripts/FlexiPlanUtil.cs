/*
 * Copies a box of world blocks into a binary plan file, and stamps plan files back into the world
 * in one of four rotations. Loading checks placement first: blocked corners, allowed area types,
 * overlap with areas already recorded in plan_area_objs, and world edges. Only after those pass
 * does it save the covered region as _undo.fpl, optionally clear the box to air, and write the
 * blocks. It then appends the new footprint to plan_area_objs when that list exists. execute_undo
 * replays the snapshot at undo_pos with rotation 2 and then drops the undo flag, so it works once
 * per load.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

/// <summary>
/// 설계도 유틸.
/// </summary>
public class FlexiPlanUtil
{
    /// <summary>
    /// Footprints of placed plans as PlanObjArea items; when null, nothing is recorded and the
    /// overlap test in is_put_enable_area is skipped.
    /// </summary>
    public static ArrayList plan_area_objs;
    /// <summary>
    /// Lowest corner of the last undo snapshot, used as the origin when execute_undo replays it at
    /// rotation 2, which adds offsets without mirroring.
    /// </summary>
    private static Vector3 undo_pos;
    /// <summary>
    /// Set when a non-terrain load has written _undo.fpl; execute_undo does nothing while it is
    /// false.
    /// </summary>
    public static bool undo_exists;
	/// <summary>
	/// A CIVIL plan conflicts with every recorded area, and every plan conflicts with a recorded
	/// CIVIL area, so two non-CIVIL plans may overlap; CIVIL and GROUND_ENVI plans are also refused
	/// where a footprint corner holds block id 8.
	/// </summary>
	public const int PLAN_OBJ_TYPE_ENVI = 0; //자연계 
	public const int PLAN_OBJ_TYPE_CIVIL = 1; //인공계
	public const int PLAN_OBJ_TYPE_GROUND_ENVI = 2; //자연계, 지상설치물
	
    public static void exec_scan_area(Vector3 p_start_pos, Vector3 p_end_pos)
    {
        // The name uses the sortable date-time pattern with colons removed, so each scan gets its
        // own file under _fpl.
        DateTime _time = DateTime.Now;

        // The int casts truncate toward zero, so a corner at -0.5 becomes 0, not -1.
        scan_area_bin((int)p_start_pos.x, (int)p_start_pos.y, (int)p_start_pos.z
            , (int)p_end_pos.x, (int)p_end_pos.y, (int)p_end_pos.z
            , FlexiDataManager.get_file_name("_fpl/" + _time.ToString("s").Replace(":", string.Empty) + ".fpl"));

        // Once the file is written, the controller's selection start and scale are reset to zero.
        FlexiGameController.SP.edit_start_block_pos = Vector3.zero;
        FlexiGameController.SP.scan_area_scale = Vector3.zero;
    }

    /// <summary>
    /// scan_area_bin 정보를 플레이 폴더에 저장.(nbt파일)
    /// </summary>
    public static void scan_area_bin(int x0, int y0, int z0, int x1, int y1, int z1, string f_name)
    {
        // Ensures the _fpl folder exists before FlexiNbt writes into it.
        FlexiDataManager.create_dir("_fpl");

        // Corners may come in either order; min/max sorts them and the +1 turns each max into an
        // exclusive bound, so x0=5, x1=3 gives min 3, max 6 and covers x=3,4,5.
        int p_min_x = Mathf.Min(x0, x1);
        int p_max_x = Mathf.Max(x0, x1) + 1;
        int p_min_y = Mathf.Min(y0, y1);
        int p_max_y = Mathf.Max(y0, y1) + 1;
        int p_min_z = Mathf.Min(z0, z1);
        int p_max_z = Mathf.Max(z0, z1) + 1;

        // Every axis is at least one cell long, so a single-point scan still yields one block.
        short[] blocks = new short[(p_max_x - p_min_x) * (p_max_y - p_min_y) * (p_max_z - p_min_z)];

        // x is the outer loop, then y, with z innermost, so the block at offset (dx,dy,dz) sits at
        // (dx*ySize+dy)*zSize+dz; LoadPlanFileBin reads with the same formula.
        int i = 0;
        for (int x = p_min_x; x < p_max_x; x++)
        {
            for (int y = p_min_y; y < p_max_y; y++)
            {
                for (int z = p_min_z; z < p_max_z; z++)
                {
                    blocks[i] = (short)MyWorld.getBlock(x, y, z);
                    i++;
                }
            }
        }

        // Stores the cell counts per axis alongside the flat array, which the binary loader needs
        // to rebuild the index.
        FlexiNbt.save_plan(f_name, new FlexiPlan(blocks, p_max_x - p_min_x, p_max_y - p_min_y, p_max_z - p_min_z));

    }

    /// <summary>
    /// 설계도 파일을 읽어서 블록 생성 처리.
    /// </summary>
    public static void LoadPlanFile(string fileName, Vector3 set_pos, bool is_air_fill, bool is_update, int rot_num)
    {
        // Defaults: no ground snapping, overlap checking on, no terrain shift, no extra headroom,
        // no area restriction, natural-object type.
        LoadPlanFile(fileName, set_pos, is_air_fill, is_update, rot_num, false, true, false, 0, null);
    }

    /// <summary>
    /// Files ending in .fpl go to the binary loader; any other file is read as text twice, first to
    /// find the bounding box and then to place each block, with the placement checks and the undo
    /// snapshot falling between the two passes.
    /// </summary>
    public static void LoadPlanFile(string fileName, Vector3 set_pos, bool is_air_fill, bool is_update, int rot_num
        , bool is_ground, bool is_check_area, bool is_gene_terrain = false, int up_space = 0, int[] put_area = null, int plan_obj_type = PLAN_OBJ_TYPE_ENVI)
    {
        // GetExtension includes the dot and the comparison is exact, so ".FPL" takes the text
        // path.
        if (Path.GetExtension(fileName) == ".fpl")
        {
            LoadPlanFileBin(fileName, set_pos, is_air_fill, is_update, rot_num, is_ground, is_check_area, is_gene_terrain, up_space, put_area, plan_obj_type);
            return;
        }

        // Text plans are also looked up inside the _fpl folder.
        fileName = FlexiDataManager.get_file_name("_fpl/" + fileName, true);

        string input;
        string[] rxxx;
        string[] block_data;
        string[] block_v_data;

        // -99999 marks an axis bound as not yet set, so the first data line fills all six values.
        int min_x = -99999;
        int max_x = -99999;
        int min_y = -99999;
        int max_y = -99999;
        int min_z = -99999;
        int max_z = -99999;

        //============================================================      
        //우선 최소, 최대 xyz 좌표를가져와서 추출한 블럭정보들의 기준점을 만들어준다.   
        //============================================================
        StreamReader r = new StreamReader(fileName);
        // The first line is read and dropped before the loop, so it never counts toward the
        // bounds.
        input = r.ReadLine();
        while (input != null)
        {
            input = r.ReadLine();
            if (input != null)
            {
                // Strips '<', '>', '"', '=' and lowercase letters, then splits on spaces: field 0
                // is the block type, field 1 is x,y,z; a stripped line "5 1,2,3 0,0,0" gives type
                // 5 at (1,2,3).
                rxxx = System.Text.RegularExpressions.Regex.Replace(input, "[<>\"=a-z]", "").Split(' ');

                block_data = rxxx[1].Split(',');
                block_v_data = rxxx[2].Split(',');

                // Bounds are inclusive coordinates taken straight from the file, so they need not
                // start at zero.
                if (min_x == -99999 || min_x > int.Parse(block_data[0]))
                {
                    min_x = int.Parse(block_data[0]);
                }
                if (max_x == -99999 || max_x < int.Parse(block_data[0]))
                {
                    max_x = int.Parse(block_data[0]);
                }
                if (min_y == -99999 || min_y > int.Parse(block_data[1]))
                {
                    min_y = int.Parse(block_data[1]);
                }
                if (max_y == -99999 || max_y < int.Parse(block_data[1]))
                {
                    max_y = int.Parse(block_data[1]);
                }
                if (min_z == -99999 || min_z > int.Parse(block_data[2]))
                {
                    min_z = int.Parse(block_data[2]);
                }
                if (max_z == -99999 || max_z < int.Parse(block_data[2]))
                {
                    max_z = int.Parse(block_data[2]);
                }
            }
        }
        r.Close();

        // For terrain generation, rotations that send a plan axis toward negative world
        // coordinates shift set_pos by that axis's maximum; rotation 2 is not shifted.
        if (is_gene_terrain)
        {
            if (rot_num == 0)
            {
                set_pos.x = set_pos.x + max_x;
                set_pos.z = set_pos.z + max_z;
            }
            if (rot_num == 1)
            {
                set_pos.x = set_pos.x + max_z;
            }
            if (rot_num == 3)
            {
                set_pos.z = set_pos.z + max_x;
            }
        }

        // With ground snapping, get_gb_offset counts empty or id-8 layers below the footprint
        // corners, and the plan's vertical range drops by that many layers.
        int gb_offset = 0;
        if (is_ground)
        {
            gb_offset = get_gb_offset(rot_num, set_pos
                , min_x, min_y, min_z, max_x, max_y, max_z);
            max_y -= gb_offset;
            min_y -= gb_offset;

        }

        // A refused placement returns before the snapshot, the air fill or any block write, so the
        // world is unchanged.
        if (!is_put_enable_area(put_area, set_pos
            , min_x, min_y, min_z, max_x, max_y, max_z, rot_num, is_check_area, is_ground, plan_obj_type))
        {
            return;
        }

        // Here sizes are max minus min of inclusive coordinates, one less than the cell count; the
        // binary loader uses cell counts instead.
        int x_size = max_x - min_x;
        int y_size = max_y - min_y;
        int z_size = max_z - min_z;

        // Terrain generation never touches the undo state; otherwise the area under the plan is
        // saved to _undo.fpl, replacing any earlier snapshot.
        if (!is_gene_terrain)
        {
            Vector3 _p0 = get_plan_block_pos(min_x, min_y + gb_offset, min_z, set_pos, min_x, min_y, min_z, rot_num);
            Vector3 _p1 = get_plan_block_pos(max_x, max_y + gb_offset, max_z, set_pos, min_x, min_y, min_z, rot_num);
            // Rotations 0, 1 and 3 mirror axes, so the mapped min corner is not always the lower
            // one; Vector3.Min takes the lowest value per component, and the snapshot is widened
            // by one cell on the low x and z sides.
            undo_pos = Vector3.Min(_p0, _p1) - new Vector3(1, 0, 1);
            undo_exists = true;
            scan_area_bin((int)undo_pos.x, (int)undo_pos.y, (int)undo_pos.z
            , (int)Mathf.Max(_p0.x, _p1.x) + 1, (int)Mathf.Max(_p0.y, _p1.y), (int)Mathf.Max(_p0.z, _p1.z) + 1, FlexiDataManager.get_file_name("_fpl/_undo.fpl"));
        }

        // Clears a box to block 0 before placing, so the plan's empty cells replace what stood
        // there; up_space raises the box's top above the plan.
        if (is_air_fill)
        {
            if (rot_num == 0)
            {
                MyWorld.fill2(
                    set_pos.x + min_x - x_size,
                    set_pos.y + min_y,
                    set_pos.z + min_z - z_size,

                    set_pos.x + min_x - 1,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z - 1,
                    0
                );
            }
            else
            if (rot_num == 1)
            {
                MyWorld.fill2(
                    set_pos.x + min_x - x_size,
                    set_pos.y + min_y,
                    set_pos.z + min_z + 1,

                    set_pos.x + min_x - 1,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z + z_size,
                    0
                );
            }
            else
            if (rot_num == 2)
            {
                MyWorld.fill2(
                    set_pos.x + min_x + 1,
                    set_pos.y + min_y,
                    set_pos.z + min_z + 1,

                    set_pos.x + min_x + x_size,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z + z_size,
                    0
                );
            }
            else
            if (rot_num == 3)
            {
                // A flat plan (y_size 0) under rotation 3 uses a box moved one cell further along
                // x at its far end and one cell inward at its low z end.
                if (y_size == 0)
                {
                    MyWorld.fill2(
                    set_pos.x + min_x + 1,
                    set_pos.y + min_y,
                    set_pos.z + min_z - z_size + 1,

                    set_pos.x + min_x + x_size + 1,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z - 1,
                    0
                );
                }
                else
                {
                    MyWorld.fill2(
                    set_pos.x + min_x + 1,
                    set_pos.y + min_y,
                    set_pos.z + min_z - z_size,

                    set_pos.x + min_x + x_size,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z - 1,
                    0
                );
                }
            }
        }

        //가져온 블럭정보들을 토대로 맵에 블럭생성한다.
        r = new StreamReader(fileName);
        // Two reads skip the header line and load the first data line.
        input = r.ReadLine();
        input = r.ReadLine();
        // Running count of placed blocks, passed on so that only some placements trigger chunk
        // refreshes.
        int _i = 0;
        while (input != null)
        {
            if (input != null)
            {
                // The same stripping as in the first pass; the second comma field is split but not
                // used for placement.
                rxxx = System.Text.RegularExpressions.Regex.Replace(input, "[<>\"=a-z]", "").Split(' ');

                // put_plan_blocks adds both set_pos and the min bounds to the raw coordinates: at
                // rotation 2 with set_pos (10,20,30), min (1,0,1) and a block at (1,0,1), the
                // block lands at (12,20,32).
                block_data = rxxx[1].Split(',');
                block_v_data = rxxx[2].Split(',');

                //=========================
                //블럭 생성 위치계산
                //=========================
                put_plan_blocks(int.Parse(block_data[0])//_x_value
                    , int.Parse(block_data[1])//_y_value
                    , int.Parse(block_data[2])//_z_value
                    , int.Parse(rxxx[0])
                    , set_pos, min_x, min_y, min_z
                    , x_size, y_size, z_size, rot_num, is_update, _i);

                _i++;
            }
            // As in the first pass, the first line was dropped; each line is parsed here before the next one is read.
            input = r.ReadLine();
        }
        r.Close();

        // The plan's footprint is recorded only after every block has been written.
        if (plan_area_objs != null)
        {
            add_plan_area(set_pos, rot_num, min_x, max_x, min_y, max_y, min_z, max_z, plan_obj_type);
        }
    }

    /// <summary>
    /// NBT 파일, 블럭 로드하여 월드맵에 블럭 생성 처리.
    /// </summary>
    public static void LoadPlanFileBin(string fileName, Vector3 set_pos, bool is_air_fill, bool is_update, int rot_num, bool is_ground, bool is_check_area, bool is_gene_terrain, int up_space, int[] put_area, int plan_obj_type = PLAN_OBJ_TYPE_ENVI)
    {
        // Looks the name up inside the _fpl folder, so "_undo.fpl" refers to the snapshot written
        // by scan_area_bin.
        fileName = FlexiDataManager.get_file_name("_fpl/" + fileName, true);

        // The plan holds the per-axis cell counts and the flat block array in scan_area_bin's x,
        // y, z order.
        FlexiPlan _fpl = FlexiNbt.load_plan(fileName);

        // Binary plans always start at zero, so each extent is the range 0 to cell count and the
        // min_ terms below are zero unless ground snapping lowers min_y.
        int min_x = 0;
        int max_x;
        int min_y = 0;
        int max_y;
        int min_z = 0;
        int max_z;

        //============================================================
        //우선 최소, 최대 xyz 좌표를가져와서 추출한 블럭정보들의 기준점을 만들어준다.  
        //============================================================
        max_x = _fpl.x_size;
        max_y = _fpl.y_size;
        max_z = _fpl.z_size;
        // The terrain shift uses count minus one, the last cell index, because max here is a cell
        // count.
        if (is_gene_terrain)
        {
            if (rot_num == 0)
            {
                set_pos.x = set_pos.x + (max_x - 1);
                set_pos.z = set_pos.z + (max_z - 1);
            }
            if (rot_num == 1)
            {
                set_pos.x = set_pos.x + (max_z - 1);
            }
            if (rot_num == 3)
            {
                set_pos.z = set_pos.z + (max_x - 1);
            }
            // For terrain generation the air fill's top is lowered by two layers.
            up_space -= 2;
        }


        // Snapping lowers min_y and max_y together, so y_size stays the plan's height.
        int gb_offset = 0;
        if (is_ground)
        {
            gb_offset = get_gb_offset(rot_num, set_pos
                , min_x, min_y, min_z, max_x, max_y, max_z);
            max_y -= gb_offset;
            min_y -= gb_offset;

        }

        // A refused placement returns before the snapshot, the air fill or any block write.
        if (!is_put_enable_area(put_area, set_pos
            , min_x, min_y, min_z, max_x, max_y, max_z, rot_num, is_check_area, is_ground, plan_obj_type))
        {
            return;
        }

        // Sizes equal the plan's cell counts, since the min values here start at zero.
        int x_size = max_x - min_x;
        int y_size = max_y - min_y;
        int z_size = max_z - min_z;

        // Each rotation saves a box spanning size plus one cells per axis, because scan_area_bin
        // adds one to the far corner; undo_pos is that box's lowest corner.
        if (!is_gene_terrain)
        {
            undo_exists = true;
            // Rotation 2 extends in +x and +z from set_pos; rotations 0 and 1 extend toward
            // negative x, and rotations 0 and 3 toward negative z.
            if (rot_num == 2)
            {
                undo_pos = set_pos + new Vector3(0, min_y, 0);
                scan_area_bin((int)set_pos.x, (int)set_pos.y + min_y, (int)set_pos.z
                , (int)set_pos.x + x_size, (int)set_pos.y + min_y + y_size, (int)set_pos.z + z_size, FlexiDataManager.get_file_name("_fpl/_undo.fpl"));
            }
            else
            if (rot_num == 0)
            {
                undo_pos = set_pos + new Vector3(-x_size, min_y, -z_size);
                scan_area_bin((int)set_pos.x - x_size, (int)set_pos.y + min_y, (int)set_pos.z - z_size
                , (int)set_pos.x, (int)set_pos.y + min_y + y_size, (int)set_pos.z, FlexiDataManager.get_file_name("_fpl/_undo.fpl"));
            }
            else if (rot_num == 3)
            {
                // Rotations 1 and 3 swap axes, so the snapshot spans z_size along world x and
                // x_size along world z.
                undo_pos = set_pos + new Vector3(0, min_y, -x_size);
                scan_area_bin((int)set_pos.x, (int)set_pos.y + min_y, (int)set_pos.z - x_size
                    , (int)set_pos.x + z_size, (int)set_pos.y + min_y + y_size, (int)set_pos.z, FlexiDataManager.get_file_name("_fpl/_undo.fpl"));
            }
            else if (rot_num == 1)
            {
                undo_pos = set_pos + new Vector3(-z_size, min_y, 0);
                scan_area_bin((int)set_pos.x - z_size, (int)set_pos.y + min_y, (int)set_pos.z
                , (int)set_pos.x, (int)set_pos.y + min_y + y_size, (int)set_pos.z + x_size, FlexiDataManager.get_file_name("_fpl/_undo.fpl"));
            }
        }


        // The fill insets x and z by the same border the placement loop skips, so the outermost
        // plan layers in x and z stay as they were.
        if (is_air_fill)
        {
            if (rot_num == 0)
            {
                MyWorld.fill2(
                    set_pos.x + min_x - x_size + 2,
                    set_pos.y + min_y,
                    set_pos.z + min_z - z_size + 2,

                    set_pos.x + min_x - 1,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z - 1,
                    0
                );
            }
            else
            if (rot_num == 1)
            {
                // Because min_x and min_z are zero here, the terms that mix min_x and min_z add
                // nothing, and only the size terms set the box.
                MyWorld.fill2(
                    set_pos.x + min_x - z_size + 2,
                    set_pos.y + min_y,
                    set_pos.z + min_x + 1,

                    set_pos.x + min_z - 1,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_x + x_size - 2,
                    0
                );
            }
            else
            if (rot_num == 2)
            {
                MyWorld.fill2(
                    set_pos.x + min_x + 1,
                    set_pos.y + min_y,
                    set_pos.z + min_z + 1,

                    set_pos.x + min_x + x_size - 2,
                    set_pos.y + min_y + y_size + up_space,
                    set_pos.z + min_z + z_size - 2,
                    0
                );
            }
            else
            if (rot_num == 3)
            {
                // With a flat plan, rotation 3 shifts the fill box one cell further along x and z.
                if (y_size == 0)
                {
                    MyWorld.fill2(
                        set_pos.x + min_z + 1,
                        set_pos.y + min_y,
                        set_pos.z + min_x - x_size + 1 + 2,

                        set_pos.x + min_z + z_size + 1 - 2,
                        set_pos.y + min_y + y_size + up_space,
                        set_pos.z + min_x - 1,
                        0
                    );
                }
                else
                {
                    MyWorld.fill2(
                        set_pos.x + min_z + 1,
                        set_pos.y + min_y,
                        set_pos.z + min_x - x_size + 2,

                        set_pos.x + min_z + z_size - 2,
                        set_pos.y + min_y + y_size + up_space,
                        set_pos.z + min_x - 1,
                        0
                    );
                }
            }
        }

        //가져온 블럭정보들을 토대로 맵에 블럭생성한다.
        int bt;
        // Counts placed blocks and feeds the chunk-refresh throttle in put_plan_blocks.
        int bk_cnt = 0;
        // x and z skip their first and last layer while y covers every layer; for x_size 5, only
        // x=1, 2 and 3 are placed.
        for (int x = 1; x < x_size - 1; x++)
        {
            for (int y = 0; y < y_size; y++)
            {
                for (int z = 1; z < z_size - 1; z++)
                {
                    // The same flat index that scan_area_bin wrote: with y_size 4 and z_size 5,
                    // cell (2,1,3) is element 2*20+1*5+3 = 48.
                    bt = _fpl.blocks[x * y_size * z_size + (y) * z_size + z];

                    // Unless air fill is on, empty cells are skipped, so existing blocks under the
                    // plan's empty cells survive.
                    if (bt == 0 && !is_air_fill)
                    {
                        continue;
                    }

                    //=========================
                    //블럭 생성 위치계산
                    //=========================
                    put_plan_blocks(
                              x//_x_value
                            , y//_y_value
                            , z//_z_value
                            , bt
                            , set_pos
                            , min_x, min_y, min_z
                            , x_size, y_size, z_size, rot_num, is_update, bk_cnt);

                    bk_cnt++;
                }
            }
        }

        // The recorded area spans the full 0..count extents, including the border layers the loop
        // skipped.
        if (plan_area_objs != null)
        {
            add_plan_area(set_pos, rot_num, min_x, max_x, min_y, max_y, min_z, max_z, plan_obj_type);
        }
    }

    /// <summary>
    /// Runs four tests in order, each on the footprint rotated to match add_plan_area: id-8 corner
    /// blocks for CIVIL and GROUND_ENVI, allowed area types at the corners, overlap with recorded
    /// areas, and world edges when ground snapping is on.
    /// </summary>
    private static bool is_put_enable_area(int[] put_area, Vector3 set_pos
        , int min_x, int min_y, int min_z, int max_x, int max_y, int max_z, int rot_num, bool is_check_area, bool is_ground, int p_plan_obj_type)
    {
        //기존블럭존재검사.
        if (p_plan_obj_type == PLAN_OBJ_TYPE_CIVIL || p_plan_obj_type == PLAN_OBJ_TYPE_GROUND_ENVI)
        {

            //블럭 생성 위치계산
            int bt;
            // Reads the four footprint corners at the plan's bottom height; a single id-8 block
            // refuses the plan.
            if (rot_num == 0)
            {
                bt = MyWorld.getBlock(set_pos.x - min_x, set_pos.y + min_y, set_pos.z - min_z);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x - max_x, set_pos.y + min_y, set_pos.z - max_z);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x - min_x, set_pos.y + min_y, set_pos.z - max_z);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x - max_x, set_pos.y + min_y, set_pos.z - min_z);
                if (bt == 8) { return false; }
            }
            if (rot_num == 1)
            {
                bt = MyWorld.getBlock(set_pos.x - min_z, set_pos.y + min_y, set_pos.z + min_x);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x - max_z, set_pos.y + min_y, set_pos.z + max_x);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x - min_z, set_pos.y + min_y, set_pos.z + max_x);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x - max_z, set_pos.y + min_y, set_pos.z + min_x);
                if (bt == 8) { return false; }
            }
            if (rot_num == 2)
            {
                bt = MyWorld.getBlock(set_pos.x + min_x, set_pos.y + min_y, set_pos.z + min_z);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x + max_x, set_pos.y + min_y, set_pos.z + max_z);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x + min_x, set_pos.y + min_y, set_pos.z + max_z);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x + max_x, set_pos.y + min_y, set_pos.z + min_z);
                if (bt == 8) { return false; }
            }
            if (rot_num == 3)
            {
                bt = MyWorld.getBlock(set_pos.x + min_z, set_pos.y + min_y, set_pos.z - min_x);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x + max_z, set_pos.y + min_y, set_pos.z - max_x);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x + min_z, set_pos.y + min_y, set_pos.z - max_x);
                if (bt == 8) { return false; }
                bt = MyWorld.getBlock(set_pos.x + max_z, set_pos.y + min_y, set_pos.z - min_x);
                if (bt == 8) { return false; }
            }
        }

        // Each rotation passes the footprint as low-to-high x and z ranges; at rotation 0 the x
        // range runs from set_pos.x minus max_x to set_pos.x minus min_x.
        if (rot_num == 0 && !is_include_in_area(put_area, set_pos.x - max_x, set_pos.x - min_x, set_pos.z - max_z, set_pos.z - min_z)) { return false; ; }
        if (rot_num == 1 && !is_include_in_area(put_area, set_pos.x - max_z, set_pos.x - min_z, set_pos.z + min_x, set_pos.z + max_x)) { return false; ; }
        if (rot_num == 2 && !is_include_in_area(put_area, set_pos.x + min_x, set_pos.x + max_x, set_pos.z + min_z, set_pos.z + max_z)) { return false; ; }
        if (rot_num == 3 && !is_include_in_area(put_area, set_pos.x + min_z, set_pos.x + max_z, set_pos.z - max_x, set_pos.z - min_x)) { return false; ; }

        // Only x and z are compared, so plans stacked at different heights still clash; the strict
        // comparisons make edges that merely touch count as overlap.
        if (is_check_area && plan_area_objs != null)
        {
            //다른설치물과의 범위중복검사.
            PlanObjArea _plan_obj;
            foreach (object o in plan_area_objs)
            {
                _plan_obj = (PlanObjArea)o;
                // This branch applies only when the new plan or the recorded one is CIVIL.
                if (p_plan_obj_type == PLAN_OBJ_TYPE_CIVIL || _plan_obj.plan_obj_type == PLAN_OBJ_TYPE_CIVIL)
                {
                    if (rot_num == 0
                        && !(set_pos.x - max_x > _plan_obj.end_pos.x)
                        && !(set_pos.x - min_x < _plan_obj.start_pos.x)
                        && !(set_pos.z - max_z > _plan_obj.end_pos.z)
                        && !(set_pos.z - min_z < _plan_obj.start_pos.z))
                    {
                        return false;
                    }

                    if (rot_num == 1
                        && !(set_pos.x - max_z > _plan_obj.end_pos.x)
                        && !(set_pos.x - min_z < _plan_obj.start_pos.x)
                        && !(set_pos.z + max_x < _plan_obj.start_pos.z)
                        && !(set_pos.z + min_x > _plan_obj.end_pos.z)
                        )
                    {
                        return false;
                    }

                    if (rot_num == 2
                        && !(set_pos.x + max_x < _plan_obj.start_pos.x)
                        && !(set_pos.x + min_x > _plan_obj.end_pos.x)
                        && !(set_pos.z + max_z < _plan_obj.start_pos.z)
                        && !(set_pos.z + min_z > _plan_obj.end_pos.z)
                        )
                    {
                        return false;
                    }

                    if (rot_num == 3
                        && !(set_pos.x + max_z < _plan_obj.start_pos.x)
                        && !(set_pos.x + min_z > _plan_obj.end_pos.x)
                        && !(set_pos.z - max_x > _plan_obj.end_pos.z)
                        && !(set_pos.z - min_x < _plan_obj.start_pos.z)
                        )
                    {
                        return false;
                    }
                }
            }
        }

        // Snapped plans must stay within one cell of the low world edge and within the world limit
        // of CHUNKMAX*CHUNKSZ*FLDMAX-1 cells; only the sides toward which the rotated plan extends
        // are checked.
        if (is_ground)
        {
            if (rot_num == 0)
            {
                if (set_pos.x - max_x < 1) { return false; }
                if (set_pos.z - max_z < 1) { return false; }
            }
            if (rot_num == 1)
            {
                if (set_pos.x - max_z < 1) { return false; }
                if (set_pos.z + max_x > ((MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX) - 1) { return false; }
            }
            if (rot_num == 2)
            {
                if (set_pos.x + max_x > ((MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX) - 1) { return false; }
                if (set_pos.z + max_z > ((MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX) - 1) { return false; }
            }
            if (rot_num == 3)
            {
                if (set_pos.x + max_z > ((MyWorld.CHUNKMAX * MyWorld.CHUNKSZ) * MyWorld.FLDMAX) - 1) { return false; }
                if (set_pos.z - max_x < 1) { return false; }
            }
        }

        return true;
    }

    /// <summary>
    /// Probes the layer just below the plan's bottom at the four footprint corners and steps one
    /// layer down whenever any corner is block 0 or 8; two such layers above solid ground give 2.
    /// </summary>
    private static int get_gb_offset(int rot_num, Vector3 set_pos
        , int min_x, int min_y, int min_z, int max_x, int max_y, int max_z)
    {
        // Any rot_num outside 0 to 3 matches no branch, so the loop breaks at once and the result
        // is 0.
        int _gb_offset = 0;
        int bt = 0;
        //지상블럭높이 검사
        while (true)
        {
            //블럭 생성 위치계산
            if (rot_num == 0)
            {
                bt = MyWorld.getBlock(set_pos.x - min_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z - min_z);
                // After each step, continue re-probes all four corners at the new depth, so the
                // result is reached only when every corner rests on another block.
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x - max_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z - max_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x - min_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z - max_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x - max_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z - min_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
            }
            if (rot_num == 1)
            {
                bt = MyWorld.getBlock(set_pos.x - min_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z + min_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x - max_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z + max_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x - min_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z + max_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x - max_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z + min_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
            }
            if (rot_num == 2)
            {
                bt = MyWorld.getBlock(set_pos.x + min_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z + min_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x + max_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z + max_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x + min_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z + max_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x + max_x, set_pos.y + min_y - _gb_offset - 1, set_pos.z + min_z);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
            }
            if (rot_num == 3)
            {
                bt = MyWorld.getBlock(set_pos.x + min_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z - min_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x + max_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z - max_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x + min_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z - max_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
                bt = MyWorld.getBlock(set_pos.x + max_z, set_pos.y + min_y - _gb_offset - 1, set_pos.z - min_x);
                if (bt == 0 || bt == 8) { _gb_offset++; continue; }
            }
            break;
        }

        return _gb_offset;
    }

    /// <summary>
    /// Writes a single plan cell into the world at the rotated position, adjusts its stored
    /// orientation, and may flag its chunk for refresh.
    /// </summary>
    private static void put_plan_blocks(int x, int y, int z, int b_type
        , Vector3 set_pos
        , int min_x, int min_y, int min_z
        , int x_size, int y_size, int z_size, int rot_num, bool is_update, int index)
    {
        //================
        // 방향 검사
        //================
        int rot = convert_bk_id(b_type) / 10000;
        // The block value keeps its orientation in the ten-thousands digit and its id below that;
        // each rotation adds to the orientation mod 4 (rotation 0 adds 2, rotation 1 adds 3,
        // rotation 3 adds 1), so 10005 placed at rotation 0 is written as 30005 if rotatable.
        if (rot_num == 0)
        {
            if (rot == 0) { rot = 2; }
            else if (rot == 1) { rot = 3; }
            else if (rot == 2) { rot = 0; }
            else if (rot == 3) { rot = 1; }

            // The rotatable test gets the full value, including the orientation digit; blocks that
            // fail it are written with orientation 0.
            if (!flexi_block_util.is_rotatable(convert_bk_id(b_type)))
            {
                rot = 0;
            }

            // Rotation 0 mirrors both x and z around set_pos plus the min bounds.
            MyWorld.setBlock(
                        -x + set_pos.x + min_x,
                        y + set_pos.y + min_y,
                        -z + set_pos.z + min_z,
                        convert_bk_id(b_type % 10000) + rot * 10000);
        }
        else
        if (rot_num == 1)
        {
            if (rot == 0) { rot = 3; }
            else if (rot == 1) { rot = 0; }
            else if (rot == 2) { rot = 1; }
            else if (rot == 3) { rot = 2; }

            if (!flexi_block_util.is_rotatable(convert_bk_id(b_type)))
            {
                rot = 0;
            }
            // Rotation 1 sends plan x to world +z and plan z to world -x.
            MyWorld.setBlock(
                        -z + set_pos.x + min_x,
                        y + set_pos.y + min_y,
                        x + set_pos.z + min_z,
                        convert_bk_id(b_type % 10000) + rot * 10000);
        }
        else
        if (rot_num == 2)
        {
            // Rotation 2 keeps the stored orientation and maps the axes unchanged.
            if (!flexi_block_util.is_rotatable(convert_bk_id(b_type)))
            {
                rot = 0;
            }

            MyWorld.setBlock(
                        x + set_pos.x + min_x,
                        y + set_pos.y + min_y,
                        z + set_pos.z + min_z,
                        convert_bk_id(b_type % 10000) + rot * 10000);
        }
        else
        if (rot_num == 3)
        {
            if (rot == 0) { rot = 1; }
            else if (rot == 1) { rot = 2; }
            else if (rot == 2) { rot = 3; }
            else if (rot == 3) { rot = 0; }

            if (!flexi_block_util.is_rotatable(convert_bk_id(b_type)))
            {
                rot = 0;
            }

            // Rotation 3 sends plan z to world +x and plan x to world -z.
            MyWorld.setBlock(
                        z + set_pos.x + min_x,
                        y + set_pos.y + min_y,
                        -x + set_pos.z + min_z,
                        convert_bk_id(b_type % 10000) + rot * 10000);
        }

        // Sizes of zero are raised to one so the modulo tests below never divide by zero.
        if (x_size == 0)
        {
            x_size = x_size + 1;
        }
        if (y_size == 0)
        {
            y_size = y_size + 1;
        }
        if (z_size == 0)
        {
            z_size = z_size + 1;
        }

        if (is_update)
        {
            // Only some placements flag their chunk: indices divisible by 6 or by any of the three
            // sizes, which always includes index 0.
            if (index % 6 == 0 || index % x_size == 0 || index % y_size == 0 || index % z_size == 0)
            {
                Vector3 block_pos = get_plan_block_pos(x, y, z, set_pos, min_x, min_y, min_z, rot_num);
                Vector3 chunk_pos = MyWorld.get_chunk_pos(block_pos);
                Chunk target_chunk = MyWorld.getChunk(chunk_pos.x, chunk_pos.y, chunk_pos.z);

                // The block is already written; a missing chunk only skips the refresh flags.
                if (target_chunk == null)
                {
                    return;
                }

                target_chunk.needItemUpdate = true;
                target_chunk.needBlockUpdate = true;
                target_chunk.needWaterUpdate = true;
                target_chunk.is_changed = true;

                // Flags the chunk's items, blocks and water for update and marks it changed before
                // passing it on to MyWorld.update_next_chunks.
                MyWorld.update_next_chunks(chunk_pos, 0, block_pos, true, false, 8);
            }
        }
    }

    /// <summary>
    /// Records the plan's footprint as start and end corners built from the min and max bounds,
    /// using the same rotation mapping as the placement checks.
    /// </summary>
    private static void add_plan_area(Vector3 set_pos, int rot_num
        , int min_x, int max_x, int min_y, int max_y, int min_z, int max_z, int p_plan_obj_type)
    {
        if (rot_num == 0)
        {
            // At rotation 0 the start corner has the larger x and z, because the plan extends
            // toward negative world coordinates.
            plan_area_objs.Add(new PlanObjArea(new Vector3(set_pos.x - min_x, set_pos.y + min_y, set_pos.z - min_z), new Vector3(set_pos.x - max_x, set_pos.y + max_y, set_pos.z - max_z), p_plan_obj_type));
        }
        if (rot_num == 1)
        {
            plan_area_objs.Add(new PlanObjArea(new Vector3(set_pos.x - min_z, set_pos.y + min_y, set_pos.z + min_x), new Vector3(set_pos.x - max_z, set_pos.y + max_y, set_pos.z + max_x), p_plan_obj_type));
        }
        if (rot_num == 2)
        {
            plan_area_objs.Add(new PlanObjArea(new Vector3(set_pos.x + min_x, set_pos.y + min_y, set_pos.z + min_z), new Vector3(set_pos.x + max_x, set_pos.y + max_y, set_pos.z + max_z), p_plan_obj_type));
        }
        if (rot_num == 3)
        {
            plan_area_objs.Add(new PlanObjArea(new Vector3(set_pos.x + min_z, set_pos.y + min_y, set_pos.z - min_x), new Vector3(set_pos.x + max_z, set_pos.y + max_y, set_pos.z - max_x), p_plan_obj_type));
        }
    }

    /// <summary>
    /// Truncates float bounds to int before testing.
    /// </summary>
    public static bool is_include_in_area(int[] put_area, float p_min_x, float p_max_x, float p_min_z, float p_max_z)
    {
        return is_include_in_area(put_area, (int)p_min_x, (int)p_max_x, (int)p_min_z, (int)p_max_z);
    }

    /// <summary>
    /// Passes only if the area type at every one of the four footprint corners appears in put_area;
    /// points inside the footprint are not checked.
    /// </summary>
    public static bool is_include_in_area(int[] put_area, int p_min_x, int p_max_x, int p_min_z, int p_max_z)
    {
        // A null list or -1 as its first entry means no area restriction, and execute_undo relies
        // on this.
        if (put_area == null) return true;
        if (put_area[0] == -1) return true;

        if (check_area(put_area, FlexiPerlinTerrain.get_area_type(p_min_x, p_min_z))
            && check_area(put_area, FlexiPerlinTerrain.get_area_type(p_max_x, p_min_z))
            && check_area(put_area, FlexiPerlinTerrain.get_area_type(p_min_x, p_max_z))
            && check_area(put_area, FlexiPerlinTerrain.get_area_type(p_max_x, p_max_z))
            )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Linear search of put_area; an empty array never matches.
    /// </summary>
    public static bool check_area(int[] put_area, int p_area)
    {
        for (int i = 0; i < put_area.Length; i++)
        {
            if (put_area[i] == p_area)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Maps plan coordinates to world positions in the same way as put_plan_blocks; rotation 2 and
    /// any other value fall through to the unmirrored mapping.
    /// </summary>
    private static Vector3 get_plan_block_pos(int x, int y, int z, Vector3 set_pos, int min_x, int min_y, int min_z, int rot_num)
    {
        if (rot_num == 0) { return new Vector3(-x + set_pos.x + min_x, y + set_pos.y + min_y, -z + set_pos.z + min_z); }
        if (rot_num == 1) { return new Vector3(-z + set_pos.x + min_x, y + set_pos.y + min_y, x + set_pos.z + min_z); }
        if (rot_num == 3) { return new Vector3(z + set_pos.x + min_x, y + set_pos.y + min_y, -x + set_pos.z + min_z); }
        return new Vector3(x + set_pos.x + min_x, y + set_pos.y + min_y, z + set_pos.z + min_z);
    }

    /// <summary>
    /// Returns its input unchanged, so ids pass through as stored.
    /// </summary>
    public static int convert_bk_id(int id)
    {
        return id;
    }

    /// <summary>
    /// Replays the snapshot at rotation 2 with air fill on, so empty cells are restored too, and
    /// up_space -1 keeps the fill's top at the box's highest layer.
    /// </summary>
    public static void execute_undo()
    {
        if (undo_exists)
        {
            // The replay is itself a non-terrain load, so it writes a new _undo.fpl, sets
            // undo_exists, and adds an area to plan_area_objs when that list exists.
            LoadPlanFileBin("_undo.fpl", undo_pos, true, true, 2, false, false, false, -1, new int[] { -1 });
            // Runs after the replay so the flag that the replay set is cleared, making a second
            // undo a no-op.
            clear_undo();
        }
    }

    /// <summary>
    /// Drops only the flag; _undo.fpl stays on disk until the next snapshot overwrites it.
    /// </summary>
    public static void clear_undo()
    {
        undo_exists = false;
    }
}
