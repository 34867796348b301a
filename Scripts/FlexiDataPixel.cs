/*
 * Keeps a static table mapping map-texture pixel colors to road or building tiles (size, tile
 * file, object type, way count). Its helpers match colors, store building rotation in alpha, and
 * test or stamp square areas of a Texture2D. cash_pixel_data must run first, since pixel_defs is
 * null until then and every lookup scans it. Lookups walk the table in insertion order and return
 * the first match, so entries sharing a color differ only through get_data_by_color_and_way.
 * Channels are compared as 0–255 integers from cl_conv, and rotation uses alpha 252 to 255 on that
 * scale.
 */
using UnityEngine;
using System.Collections.Generic;

//=================================================
//
// データ上の色定義
//
//=================================================
public class FlexiDataPixel {//flexi class
    // 白
    public static Color PIXEL_SPACE = Color.white;
    // 芝
    public static Color PIXEL_ROAD = Color.grey;

    /// <summary>
    /// Built from 0–255 channel values so that cl_conv turns them back into exactly 250, 150 and
    /// 150 when pixels are matched.
    /// </summary>
    public static Color PIXEL_ROAD_2 = new Color ((float)250/255, (float)150/255, (float)150/255);

    /// <summary>
    /// Each channel is 10 below PIXEL_ROAD_2, enough to stay a separate integer after cl_conv
    /// rounding, so old and new road colors never match each other.
    /// </summary>
    public static Color PIXEL_ROAD_CITY = new Color ((float)240/255, (float)140/255, (float)140/255);
        
    /// <summary>
    /// Same value as the color of the 8×8 building entry in cash_pixel_data; PIXEL_HOUSE_2 and
    /// PIXEL_HOUSE_3 likewise equal the first 16×16 entry and the 32×32 entry.
    /// </summary>
    public static Color PIXEL_HOUSE_1 = Color.red;

    public static Color PIXEL_HOUSE_2 = Color.green;

    public static Color PIXEL_HOUSE_3 = Color.yellow;

    /// <summary>
    /// Stored in obj_type; road entries carry a way_num from 1 to 4, while OBJ_TYPE_BLDG entries
    /// carry 0.
    /// </summary>
    public static int OBJ_TYPE_ROAD = 1;

    public static int OBJ_TYPE_BLDG = 2;

    // 色定義のリスト(動的に生成可能)
    public static List<FlexiDataPixel> pixel_defs;

    // ピクセルの幅
    public int width;

    // ピクセルの高さ
    public int height;

    // 色
    public Color color;

    // ファイル名
    public string file_name;

    // タイプ
    public int obj_type;

    // ウェイ
    public int way_num;

    //---------------------------------------------
    //
    // コンストラクタ
    //
    //---------------------------------------------
    public FlexiDataPixel (int p_width, int p_height, Color p_color, string p_file_name, int p_obj_type, int p_way_num) {
        width = p_width;
        height = p_height;
        color = p_color;

        file_name = p_file_name;
        obj_type = p_obj_type;
        way_num = p_way_num;
    }
    
    //---------------------------------------------
    //
    // 便利関数
    //
    //---------------------------------------------
    
    // 道かどうか？
    public bool is_road () {
        // Compares obj_type only; way count and size play no part.
        if (obj_type == OBJ_TYPE_ROAD) {
            return true;
        }
        
        return false;
    }

    //---------------------------------------------
    //
    // 静的関数・色設定データ一覧を生成
    //
    //---------------------------------------------
    public static void cash_pixel_data () {

        // A new list replaces the old one, so calling this again rebuilds the table instead of
        // adding duplicates.
        pixel_defs = new List<FlexiDataPixel> ();

        // 昔の８×８道路・交差点
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD_2, "_road0.fpl", OBJ_TYPE_ROAD, 2));
        // Shares its color with the entries above and below, so get_data_by_color always returns
        // the way-2 entry for this color; the way-3 and way-4 entries are reached only through
        // get_data_by_color_and_way.
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD_2, "_road0.fpl", OBJ_TYPE_ROAD, 3));
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD_2, "_road0.fpl", OBJ_TYPE_ROAD, 4));
        // For PIXEL_ROAD, get_data_by_color returns this way-2 entry first, ahead of the way-1
        // entry further down.
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD, "_road2way.fpl", OBJ_TYPE_ROAD, 2));
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD, "_road3way.fpl", OBJ_TYPE_ROAD, 3));
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD, "_road4way.fpl", OBJ_TYPE_ROAD, 4));
        // どこにもライン描かれていない
        pixel_defs.Add(new FlexiDataPixel(8, 8, PIXEL_ROAD, "_road0.fpl", OBJ_TYPE_ROAD, 1));

        // 新型の１７×１７道路・交差点
        pixel_defs.Add(new FlexiDataPixel(17, 17, PIXEL_ROAD_CITY, "_road2_2wayA.fpl", OBJ_TYPE_ROAD, 2));
        pixel_defs.Add(new FlexiDataPixel(17, 17, PIXEL_ROAD_CITY, "_road2_3way.fpl", OBJ_TYPE_ROAD, 3));
        pixel_defs.Add(new FlexiDataPixel(17, 17, PIXEL_ROAD_CITY, "_road2_4way.fpl", OBJ_TYPE_ROAD, 4));
        pixel_defs.Add(new FlexiDataPixel(17, 17, PIXEL_ROAD_CITY, "_road2_1way.fpl", OBJ_TYPE_ROAD, 1));


        // 10m
        pixel_defs.Add(new FlexiDataPixel(8, 8, Color.red, "_size1_house4.fpl", OBJ_TYPE_BLDG, 0));

        // 20m
        pixel_defs.Add(new FlexiDataPixel(16, 16, Color.green, "_size2_house7.fpl", OBJ_TYPE_BLDG, 0));
        // Greens 220, 200 and 180 differ from pure green (255) and from one another after cl_conv,
        // so each 16×16 house file has its own color; get_data_by_type_and_size with size 16
        // returns all four.
        pixel_defs.Add(new FlexiDataPixel(16, 16, new Color((float)0     /255, (float)220/255, (float)0     /255), "_size2_house6.fpl", OBJ_TYPE_BLDG, 0));
        pixel_defs.Add(new FlexiDataPixel(16, 16, new Color((float)0     /255, (float)200/255, (float)0     /255), "_size2_house5.fpl", OBJ_TYPE_BLDG, 0));
        pixel_defs.Add(new FlexiDataPixel(16, 16, new Color((float)0     /255, (float)180/255, (float)0     /255), "_size2_house4.fpl", OBJ_TYPE_BLDG, 0));

        // 40m
        pixel_defs.Add(new FlexiDataPixel(32, 32, Color.yellow, "_size3_house.fpl", OBJ_TYPE_BLDG, 0));
    }

    //---------------------------------------------
    //
    // オブジェダータかどうか取得
    //
    //---------------------------------------------
    public static bool is_put_obj_pixel (Color p_color) {
        // Compared as a raw float: put_obj_simply writes 0.5 to every cell but the first, which
        // falls under 0.51, while the first cell keeps its own alpha (for example 254/255 for
        // rotation type 1) and counts as an object pixel.
        if (p_color.a >= 0.51f) {
            return true;
        }

        return false;
    }

    //---------------------------------------------
    //
    // 色からデータを取得
    //
    //---------------------------------------------
    public static FlexiDataPixel get_data_by_color (Color p_col) {
        // foreach over a null pixel_defs throws, so this needs cash_pixel_data to have run.
        foreach (FlexiDataPixel var_def in pixel_defs) {
            // The pixel goes first because rgb_equals_and_a_over tests only the first color's
            // alpha; a table entry's alpha plays no part.
            if (rgb_equals_and_a_over (p_col, var_def.color)) {
                return var_def;
            }
        }

        // Null means no entry shares the pixel's RGB, or the pixel's alpha is under 0.9.
        return null;
    }

    //---------------------------------------------
    //
    // 全体の回転角度も無視する、色の取得
    //
    //---------------------------------------------
    public static FlexiDataPixel get_data_by_color_ignore_a (Color p_col) {
        // Color is a struct, so this changes only the local copy; forcing alpha to 1 lets
        // 0.5-alpha cells pass the 0.9 alpha test too.
        p_col.a = 1.0f;
        return get_data_by_color (p_col);
    }

    //---------------------------------------------
    //
    // ウエイ付きーの色の取得
    //
    //---------------------------------------------
    public static FlexiDataPixel get_data_by_color_and_way (Color p_col, int p_way_num) {
        foreach (FlexiDataPixel var_def in  pixel_defs) {
            // Both RGB and way count must agree; for example PIXEL_ROAD_2 with way 3 returns the
            // second entry.
            if (rgb_equals_and_a_over (p_col, var_def.color) && var_def.way_num == p_way_num) {
                return var_def;
            }
        }
        return null;
    }

    //---------------------------------------------
    //
    // タイプからデータを取得
    //
    //---------------------------------------------
    public static List<FlexiDataPixel> get_data_by_type_and_size (int p_type, int p_size) {
        List<FlexiDataPixel> var_list = new List<FlexiDataPixel> ();
        foreach (FlexiDataPixel var_def in pixel_defs) {
            // 幅しか見てない
            if (var_def.obj_type == p_type && var_def.width == p_size) {
                var_list.Add (var_def);
            }
        }
        // An empty list, not null, comes back when nothing matches, for example road type with
        // size 16.
        return var_list;
    }

    //---------------------------------------------
    //
    // タイプからデータをランダムで取得
    //
    //---------------------------------------------
    public static FlexiDataPixel get_random_data_by_type_and_size (int p_type, int p_size) {
        List<FlexiDataPixel> var_list = FlexiDataPixel.get_data_by_type_and_size (p_type, p_size);
        
        if (var_list != null && var_list.Count > 0) {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to Count − 1; with the four 16-wide houses each has a one-in-four chance.
            int var_rand = Random.Range (0, var_list.Count);

            return var_list [var_rand];
        }
        
        // Null when the type and width match no entry.
        return null;
    }

    //---------------------------------------------
    //
    // タイプから色をランダムで取得
    //
    //---------------------------------------------
    public static Color get_random_color_by_type_and_size (int p_type, int p_size) {
        FlexiDataPixel var_def = FlexiDataPixel.get_random_data_by_type_and_size (p_type, p_size);

        if (var_def != null) {
            return var_def.color;
        }
        
        // Black stands for no matching entry; no entry in cash_pixel_data is black, so callers can
        // tell the two apart.
        return Color.black;
    }

    //---------------------------------------------
    //
    // 下地と同じピクセルか？
    //
    //---------------------------------------------
    public static bool is_space (Color p_color1) {
        // Alpha is ignored, so a white pixel counts as space whatever its alpha.
        if (rgb_equals (p_color1, PIXEL_SPACE)) {
            return true;
        }
        
        return false;
    }
    
    //---------------------------------------------
    //
    // 道路のピクセルか？
    //
    //---------------------------------------------
    public static bool is_road (Color p_color1) {
        // Goes through the alpha-forcing lookup, so road pixels stamped at 0.5 alpha are still
        // recognised.
        FlexiDataPixel var_def = get_data_by_color_ignore_a(p_color1);
        
        if (var_def != null && var_def.obj_type == OBJ_TYPE_ROAD) {
            return true;
        }
        
        return false;
    }

    //---------------------------------------------
    //
    // 色比較（アルファが一定以上）
    //
    //---------------------------------------------
    public static bool rgb_equals_and_a_over (Color p_color1, Color p_color2) {
        // Only p_color1's alpha is tested and it is not rounded: 0.9 or more passes, so rotation
        // alphas 252/255 to 255/255 (about 0.988 to 1) pass and 0.5 fails.
        if (cl_conv (p_color1.r) == cl_conv (p_color2.r) &&
            cl_conv (p_color1.g) == cl_conv (p_color2.g) &&
            cl_conv (p_color1.b) == cl_conv (p_color2.b) &&
            (p_color1.a >= 0.9f)) {

            return true;
        }
        
        return false;
    }
    
    //---------------------------------------------
    //
    // 色比較
    //
    //---------------------------------------------
    public static bool rgba_equals (Color p_color1, Color p_color2) {
        // All four channels must round to the same 0–255 integer, so, unlike
        // rgb_equals_and_a_over, rotations 0 and 1 of one color count as different here.
        if (cl_conv (p_color1.r) == cl_conv (p_color2.r) &&
            cl_conv (p_color1.g) == cl_conv (p_color2.g) &&
            cl_conv (p_color1.b) == cl_conv (p_color2.b) &&
            cl_conv (p_color1.a) == cl_conv (p_color2.a)) {
                return true;
            }
        
        return false;
    }
    
    //---------------------------------------------
    //
    // 色比較
    //
    //---------------------------------------------
    public static bool rgb_equals (Color p_color1, Color p_color2) {
        if (cl_conv (p_color1.r) == cl_conv (p_color2.r) &&
            cl_conv (p_color1.g) == cl_conv (p_color2.g) &&
            cl_conv (p_color1.b) == cl_conv (p_color2.b)) {
                return true;
            }
        
        return false;
    }

    //---------------------------------------------
    //
    // データ上の色から回転角タイプ取得
    //
    //---------------------------------------------
    public static int get_rotation_type_from_alpha (float p_a) {
        // Each test rounds first, so a float slightly off 254/255 after texture storage still
        // gives 254 and type 1.
        if (cl_conv (p_a) == OBJ_DEG_0_ALPHA) {
            return OBJ_DEG_0_TYPE;
        }
        if (cl_conv (p_a) == OBJ_DEG_1_ALPHA) {
            return OBJ_DEG_1_TYPE;
        }
        if (cl_conv (p_a) == OBJ_DEG_2_ALPHA) {
            return OBJ_DEG_2_TYPE;
        }
        if (cl_conv (p_a) == OBJ_DEG_3_ALPHA) {
            return OBJ_DEG_3_TYPE;
        }
        
        // Any other alpha, such as the 0.5 of a non-anchor cell, falls back to type 0.
        return (int)OBJ_DEG_0_TYPE;
    }

    //---------------------------------------------
    //
    // 回転角タイプからデータ上のアルファ取得
    //
    //---------------------------------------------
    public static float get_alpha_from_rotation_type (int p_type) {
        if (p_type == OBJ_DEG_0_TYPE) {
            return cl_rev_conv (OBJ_DEG_0_ALPHA);
        }
        if (p_type == OBJ_DEG_1_TYPE) {
            return cl_rev_conv (OBJ_DEG_1_ALPHA);
        }
        if (p_type == OBJ_DEG_2_TYPE) {
            return cl_rev_conv (OBJ_DEG_2_ALPHA);
        }
        if (p_type == OBJ_DEG_3_TYPE) {
            return cl_rev_conv (OBJ_DEG_3_ALPHA);
        }
        
        // Types outside 0–3 get 0.5, the same alpha put_obj_simply gives non-anchor cells.
        return 0.5f;
    }

    //---------------------------------------------
    //
    // 色の０～１を、データ上の色に変換
    //
    //---------------------------------------------
    public static int cl_conv (float p_val) {
        // Example: 240/255 × 255 rounds to 240; comparing these integers instead of raw floats
        // absorbs float error.
        return (Mathf.RoundToInt (p_val * 255));
    }

    //---------------------------------------------
    //
    // データ上の色を、 ０～１に変換
    //
    //---------------------------------------------
    public static float cl_rev_conv (int p_val) {
        // Inverse of cl_conv: 254 gives about 0.996, which cl_conv maps back to 254.
        return ((float)p_val / 255);
    }
        
    //---------------------------------------------
    //
    // マップ上に余白があるか？
    //
    //---------------------------------------------
    public static bool is_enough_space (Texture2D p_texture, int p_x, int p_y, int p_size) {
        // Scans a p_size × p_size square starting at (p_x, p_y) and growing toward +x and +y; any
        // non-space pixel, or any cell past the right or top edge, gives false, while p_size 0 or
        // less gives true.
        for (int ix=0; ix<p_size; ix++) {
            for (int iy=0; iy<p_size; iy++) {
                // 端っこ用
                if ((p_x+ix >= p_texture.width || p_y+iy >= p_texture.height)) {
                    return false;
                }
                if (! is_space(p_texture.GetPixel (p_x+ix, p_y+iy))) {
                    return false;
                }
            }
        }
        
        return true;
    }
    
    //---------------------------------------------
    //
    // マップ上に余白があるか？（はみ出し判定なし）
    //
    //---------------------------------------------
    public static bool is_enough_space_ignore_over (Texture2D p_texture, int p_x, int p_y, int p_size) {
        // Same scan without the edge test; coordinates past the edge go straight to GetPixel,
        // whose result then depends on the texture's wrap mode.
        for (int ix=0; ix<p_size; ix++) {
            for (int iy=0; iy<p_size; iy++) {
                if (! is_space(p_texture.GetPixel (p_x+ix, p_y+iy))) {
                    return false;
                }
            }
        }
        
        return true;
    }

    //---------------------------------------------
    //
    // オブジェを単純に配置
    //
    //---------------------------------------------
    public static void put_obj_simply (Texture2D p_texture, int p_x, int p_y, int p_size, Color p_col) {
        // Fills the p_size square with p_col; only the anchor cell (p_x, p_y) keeps p_col's alpha
        // and the rest get 0.5, so is_put_obj_pixel can find the anchor. Only SetPixel is called;
        // changes reach the GPU once Texture2D.Apply runs.
        for (int ix=0; ix<p_size; ix++) {
            for (int iy=0; iy<p_size; iy++) {
                Color var_col = p_col;

                if (ix != 0 || iy != 0) {
                    var_col.a = 0.5f;
                }

                p_texture.SetPixel (p_x+ix, p_y+iy, var_col);
            }
        }
    }

    // 建物の回転角度
    private const int OBJ_DEG_0_TYPE = 0;
    
    private const int OBJ_DEG_1_TYPE = 1;

    private const int OBJ_DEG_2_TYPE = 2;
    
    private const int OBJ_DEG_3_TYPE = 3;

    // 建物の回転角度
    private const int OBJ_DEG_0_ALPHA = 255;
    
    /// <summary>
    /// Each rotation step lowers alpha by one on the 0–255 scale, so all four stay above 0.9 and
    /// still match in rgb_equals_and_a_over.
    /// </summary>
    private const int OBJ_DEG_1_ALPHA = 254;

    private const int OBJ_DEG_2_ALPHA = 253;
    
    private const int OBJ_DEG_3_ALPHA = 252;
}
