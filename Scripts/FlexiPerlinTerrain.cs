/*
 * Generates procedural terrain data from a bank of nine Perlin noise generators and keeps the
 * latest map in the shared static texture. generate_tex paints either an area-type colour map or a
 * heightmap into that texture and saves it as PNG. The area, height, surface and probability
 * functions take coordinates and parameters directly. Every query reads perlins, so init_perlins
 * must run first, and each execute method reseeds the bank with 10. Several functions read
 * GenerateTerrainParams.current_params; get_area_type tolerates it being null, but the rock and
 * civil probabilities do not.
 */
using UnityEngine;

public static class FlexiPerlinTerrain {

    /// <summary>
    /// Set by generate_tex and read by paint_dot and the two-argument get_area_type_by_tex, so
    /// those must run after generate_tex.
    /// </summary>
    public static Texture2D texture;

    /// <summary>
    /// Only the first four come from noise in get_area_type; ORANGE_STONE appears only through a
    /// fixed area type.
    /// </summary>
    public const int AREA_TYPE_SOGEN = 1;
    public const int AREA_TYPE_SNOW = 2;
    public const int AREA_TYPE_SAND = 3;
    public const int AREA_TYPE_CITY = 4;
    public const int AREA_TYPE_ORANGE_STONE = 5;

    /// <summary>
    /// Generator indices used below: 0 for height, 1 for area type, 2 for sand height, 4 for orange
    /// stone height, 5 for rock, 6 for civil, 7 for streams, and 8 for grass surface.
    /// </summary>
    private const int perlin_cnt = 9;
    public static PerlinNoise[] perlins;

    public static Texture2D generate_tex (int p_size, string p_mode) {
        texture = new Texture2D (p_size, p_size, TextureFormat.ARGB32, false, false);
        texture.filterMode = FilterMode.Point;
        FlexiPainter.fill (texture, Color.black);

        if (p_mode == "terrain") {
            FlexiPerlinTerrain.execute_terrain ();
        }
        else if (p_mode == "heightmap") {
            FlexiPerlinTerrain.execute_heightmap ();
        }
        else {
            FlexiPerlinTerrain.execute_terrain (); 
        }

        // Saved as "_" plus the mode, e.g. "_terrain.png"; an unrecognised mode is painted as
        // terrain but still saved under its own name.
        FlexiPainter.store (texture, "_" + p_mode);
        return texture;
    }

    public static void execute_terrain () {

        // Seed 10 gives the nine generators seeds 10 through 18.
        FlexiPerlinTerrain.init_perlins (10);

        int area_type; 
        for (int x = 0; x < texture.width; x++) {
            for (int z = 0; z < texture.height; z++) {
                area_type = FlexiPerlinTerrain.get_area_type (x, z);
                FlexiPerlinTerrain.paint_dot (x, z, FlexiPerlinTerrain.get_color_by_area_type (area_type));
            }
        }
        texture.Apply ();
    }

    public static void execute_heightmap () {
        FlexiPerlinTerrain.init_perlins (10);

        int area_type; 
        float height1 = 35.0f;
        Color color = Color.white;
        for (int x = 0; x < texture.width; x++) {
            for (int z = 0; z < texture.height; z++) {
                area_type = FlexiPerlinTerrain.get_area_type (x, z);
                // Heights are divided by the same 35 passed as p_height1, with octave 10 and no
                // streams, so a height of 14 gives alpha 0.4.
                color.a = (float) FlexiPerlinTerrain.get_perlin_t2 (area_type, x, z, 10, height1, false) / height1;
                FlexiPerlinTerrain.paint_dot (x, z, color);
            }
        }
        texture.Apply ();
    }

    public static void paint_dot (int p_x, int p_y, Color p_color) {
        texture.SetPixel (p_x, p_y, p_color);
    }

    /// <summary>
    /// Each colour reads back through get_area_type_by_tex as its own type, except the cyan
    /// fallback, which reads back as SOGEN.
    /// </summary>
    public static Color get_color_by_area_type (int p_type) {
        if (p_type == FlexiPerlinTerrain.AREA_TYPE_SOGEN) {
            return Color.green;
        }
        else if (p_type == FlexiPerlinTerrain.AREA_TYPE_SNOW) {
            return Color.white;
        }
        else if (p_type == FlexiPerlinTerrain.AREA_TYPE_SAND) {
            return Color.yellow;
        }
        else if (p_type == FlexiPerlinTerrain.AREA_TYPE_CITY) {
            return Color.gray;
        }
        else if (p_type == FlexiPerlinTerrain.AREA_TYPE_ORANGE_STONE) {
            return Color.blue;
        }
        else {
            return Color.cyan;
        }
    }

    public static int get_area_type_by_tex (int p_x, int p_z) {
        return FlexiPerlinTerrain.get_area_type_by_tex (texture, p_x, p_z);
    }

    /// <summary>
    /// Colour matching to within one 8-bit step; anything else, including black, counts as grass plain.
    /// </summary>
    public static int get_area_type_by_tex (Texture2D p_texture, int p_x, int p_z) {
        Color color = p_texture.GetPixel (p_x, p_z);
        // Green, white and blue have only 0 and 1 components, which an 8-bit channel stores
        // exactly, so == matches them. Gray's 0.5 lands on 127/255 or 128/255, half a step off, so
        // gray and yellow go through the tolerance check.
        if (color == Color.green) {
            return FlexiPerlinTerrain.AREA_TYPE_SOGEN;
        }
        else if (color == Color.white) {
            return FlexiPerlinTerrain.AREA_TYPE_SNOW;
        }
        else if (FlexiPerlinTerrain.is_same_color_8bit (color, Color.yellow)) {
            return FlexiPerlinTerrain.AREA_TYPE_SAND;
        }
        else if (FlexiPerlinTerrain.is_same_color_8bit (color, Color.gray)) {
            return FlexiPerlinTerrain.AREA_TYPE_CITY;
        }
        else if (color == Color.blue) {
            return FlexiPerlinTerrain.AREA_TYPE_ORANGE_STONE;
        }
        return FlexiPerlinTerrain.AREA_TYPE_SOGEN;
    }

    private static bool is_same_color_8bit (Color p_a, Color p_b) {
        // Each component, alpha included, must differ by less than one 8-bit step, 1/255 ≈ 0.0039.
        const float step = 1.0f / 255.0f;
        return Mathf.Abs (p_a.r - p_b.r) < step && Mathf.Abs (p_a.g - p_b.g) < step
            && Mathf.Abs (p_a.b - p_b.b) < step && Mathf.Abs (p_a.a - p_b.a) < step;
    }

    public static int get_area_surface (TerrainParams p_params, int p_area_type, int p_height, int p_x, int p_z) {
        // The ground level and the layer below it get 12 in every area type, before any area
        // check.
        if (p_height == p_params.ground_level || p_height == p_params.ground_level - 1) {
            return 12;
        }
        if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_SOGEN) {
            // Generator 8 splits grass into 3 where the noise is at least 0.4 away from zero and 2
            // elsewhere, e.g. -0.45 gives 3 and 0.39 gives 2.
            float high_noise = FlexiPerlinTerrain.perlins[8].FractalNoise2D (p_x, p_z, p_params.p_octave1, 70.0f, 1.0f);
            if (high_noise >= 0.4f || high_noise <= -0.4f) {
                return 3;
            }
            else {
                return 2;
            }
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_SNOW) {
            return 78;
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_CITY) {
            return 29;
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_ORANGE_STONE) {
            return 93;
        }
        else {
            // SAND and any unlisted type share 12 with the ground-level case.
            return 12;
        }
    }

    /// <summary>
    /// Grass and snow both give 3; other types get the get_area_surface value, including its
    /// ground-level rule.
    /// </summary>
    public static int get_area_surface_2nd (TerrainParams p_params, int p_area_type, int p_height, int p_x, int p_z) {
        if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_SOGEN || p_area_type == FlexiPerlinTerrain.AREA_TYPE_SNOW) {
            return 3;
        }
        else {
            return FlexiPerlinTerrain.get_area_surface (p_params, p_area_type, p_height, p_x, p_z);
        }
    }

    /// <summary>
    /// Replaces the whole bank, so generators seeded earlier are dropped.
    /// </summary>
    public static void init_perlins (int p_seed) {
        FlexiPerlinTerrain.perlins = new PerlinNoise [perlin_cnt];
        for (int i = 0; i < perlin_cnt; i++) {
            FlexiPerlinTerrain.perlins[i] = new PerlinNoise (p_seed + i);
        }
    }

    public static int get_area_type (int p_x, int p_z) {
        // A fixed area type in the current params overrides the noise for every coordinate.
        if (GenerateTerrainParams.current_params != null && GenerateTerrainParams.current_params.is_fixed_area_type) {
            return GenerateTerrainParams.current_params.fixed_area_type;
        }

        float noise = 0.0f;
        if (GenerateTerrainParams.current_params != null) {
            noise = FlexiPerlinTerrain.perlins[1].FractalNoise2D (p_x, p_z, GenerateTerrainParams.current_params.p_octave1, 300.0f, 1.0f);
        }
        else {
            // Without params, the octave count defaults to 15.
            noise = FlexiPerlinTerrain.perlins[1].FractalNoise2D (p_x, p_z, 15, 300.0f, 1.0f);
        }

        // Thresholds are strict: 0.35 gives SNOW, exactly 0.3 gives SOGEN, 0.0 gives SAND, and
        // -0.4 or lower gives CITY.
        if (noise > 0.3f) {
            return FlexiPerlinTerrain.AREA_TYPE_SNOW;
        }
        else if (noise > 0.1f) {
            return FlexiPerlinTerrain.AREA_TYPE_SOGEN;
        }
        else if (noise > -0.4f) {
            return FlexiPerlinTerrain.AREA_TYPE_SAND;
        }
        else {
            return FlexiPerlinTerrain.AREA_TYPE_CITY;
        }
    }
    
    public static int get_perlin_t (TerrainParams p_params, int p_area_type, int p_x, int p_z) {
        return FlexiPerlinTerrain.get_perlin_t2 (p_area_type, p_x, p_z, p_params.p_octave1, p_params.p_height1, p_params.is_generate_stream);
    }

    public static int get_perlin_t2 (int p_area_type, int p_x, int p_z, int p_octave1, float p_height1, bool p_is_generate_stream) {
        // 川の生成
        if (p_is_generate_stream) {
            // Where the stream noise lies within ±0.06 of zero, the height is 3 for every area
            // type and the area-specific heights are skipped.
            float stream_noise = FlexiPerlinTerrain.perlins[7].FractalNoise2D (p_x, p_z, p_octave1, 250.0f, 1.0f);
            if (Mathf.Abs (stream_noise) <= 0.06f) {
                return 3; // 高さ
            }             
        }

        // ここは計算コストが大きい。上限までブロックを置いたときに8秒ほどかかる
        float noise1  = FlexiPerlinTerrain.perlins[0].FractalNoise2D (p_x, p_z, p_octave1, 100.0f, p_height1); // ブロック数はパフォーマンスに対してリニアに増加する計算コストがかかるので、現在の 500 x 500 くらいを上限とみるべき。ブロック数が二乗すると20秒に
        float noise3  = FlexiPerlinTerrain.perlins[2].FractalNoise2D (p_x, p_z, p_octave1, 300.0f, 5.0f);
        float noise5  = FlexiPerlinTerrain.perlins[4].FractalNoise2D (p_x, p_z, p_octave1, 70.0f,  p_height1);

        // SOGEN and SNOW share one formula: with p_height1 at 35 and noise1 at 5, (5 + 35) / 2 =
        // 20.
        if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_SOGEN) {
            return Mathf.FloorToInt((noise1 + p_height1) / 2.0f);
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_SNOW) {
            return Mathf.FloorToInt((noise1 + p_height1) / 2.0f);
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_SAND) {
            // Sand centres on 10 using generator 2: noise3 of 2.7 gives 12, and -1.2 gives 8,
            // because FloorToInt rounds down.
            return Mathf.FloorToInt(noise3 + 10.0f);
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_CITY) {
            // City ground is flat at 11, as is any unlisted type below.
            return Mathf.FloorToInt(11);
        }
        else if (p_area_type == FlexiPerlinTerrain.AREA_TYPE_ORANGE_STONE) {
            // Orange stone also centres on 10, using generator 4 with p_height1.
            return Mathf.FloorToInt(noise5 + 10.0f);
        }
        return Mathf.FloorToInt(11);
    }

    public static float get_rock_possibility (int p_area_type, int p_x, int p_z) {

        // Reads current_params without a null check, so the params must be set before this is
        // called.
        float rock_noise = FlexiPerlinTerrain.perlins[5].FractalNoise2D (p_x, p_z, GenerateTerrainParams.current_params.p_octave1, 70.0f, 1.0f);
        rock_noise = 1.0f - 0.085f * rock_noise; // 3x3 ブロックの領域内に岩ブロックが配置される確率? を数パーセントにするために調整

        // Noise 0 gives 1.0, and each 0.1 of noise moves the result by 0.0085, e.g. 0.5 gives
        // 0.9575.
        return rock_noise;
    }

    public static float get_civil_possibility (int p_area_type, int p_x, int p_z) {
        // Returns generator 6's noise unchanged; like the rock probability, it needs
        // current_params set.
        float noise = FlexiPerlinTerrain.perlins[6].FractalNoise2D (p_x, p_z, GenerateTerrainParams.current_params.p_octave1, 150.0f, 1.0f);
        return noise;
    }
}
