// The game's BlockSurfaceData: the face-culling tables of flexi_block_util.
/// <summary>
/// The face-culling tables of flexi_block_util. Each face of each shape (unrotated) has a pattern
/// saying how much of the cell's side it covers, and block_draw says, for a pair of touching faces,
/// whether the first one still shows. Faces are 0 -z, 1 +z, 2 -x, 3 +x, 4 top, 5 bottom, as
/// ChunkMaker draws them.
/// </summary>
public static class BlockSurfaceData
{
	/// <summary>
	/// FULL covers the whole side. HALF covers its lower half. TRI, HALF_TRI and TRAP are the
	/// sides of the slopes (shapes 1, 3 and 4). CENTER is the small square of a post's end. INNER
	/// is a face that does not lie on the side (a slope, a slab's top, a panel), so it always
	/// shows and hides nothing.
	/// </summary>
	private const int PTN_FULL = 0, PTN_HALF = 1, PTN_TRI = 2, PTN_HALF_TRI = 3, PTN_TRAP = 4, PTN_CENTER = 5, PTN_INNER = 6;

	/// <summary>
	/// block_draw[a * 11 + b] is true when a face of pattern a shows against a face of pattern b.
	/// Slope sides can face either way after rotation, so a slope side hides another only where
	/// that holds for both ways.
	/// </summary>
	public static void cash_block_draw_info()
	{
		flexi_block_util.block_draw = new bool[flexi_block_util.STATIONAL_LAVA * flexi_block_util.STATIONAL_LAVA];
		for (int a = 0; a < flexi_block_util.STATIONAL_LAVA; a++) {
			for (int b = 0; b < flexi_block_util.STATIONAL_LAVA; b++) {
				flexi_block_util.block_draw[flexi_block_util.to_block_draw_index(a, b)] = !is_covered(a, b);
			}
		}
	}

	private static bool is_covered(int p_ptn_a, int p_ptn_b)
	{
		if (p_ptn_b == PTN_FULL) {
			return p_ptn_a >= PTN_FULL && p_ptn_a <= PTN_CENTER;
		}
		// The lower half lies inside a half side, and inside the taller slope side of shape 4.
		if (p_ptn_b == PTN_HALF || p_ptn_b == PTN_TRAP) {
			return p_ptn_a == PTN_HALF || p_ptn_a == PTN_HALF_TRI;
		}
		if (p_ptn_b == PTN_CENTER) {
			return p_ptn_a == PTN_CENTER;
		}
		return false;
	}

	/// <summary>
	/// Patterns per shape, in face order -z, +z, -x, +x, top, bottom. Shape 0 is the plain cube.
	/// </summary>
	public static void cash_surface_ptn_info()
	{
		flexi_block_util.block_shape_ptn = new int[8 * 6];
		set_ptn(0, PTN_FULL, PTN_FULL, PTN_FULL, PTN_FULL, PTN_FULL, PTN_FULL);
		// Slope from full height at -z down to the floor at +z.
		set_ptn(1, PTN_FULL, PTN_INNER, PTN_TRI, PTN_TRI, PTN_INNER, PTN_FULL);
		// Thin panel near the -z side; both of its faces always show.
		set_ptn(2, PTN_INNER, PTN_INNER, PTN_INNER, PTN_INNER, PTN_INNER, PTN_INNER);
		// Slope from half height at -z down to the floor at +z.
		set_ptn(3, PTN_HALF, PTN_INNER, PTN_HALF_TRI, PTN_HALF_TRI, PTN_INNER, PTN_FULL);
		// Slope from full height at -z down to half height at +z.
		set_ptn(4, PTN_FULL, PTN_HALF, PTN_TRAP, PTN_TRAP, PTN_INNER, PTN_FULL);
		// Post in the middle of the cell.
		set_ptn(5, PTN_INNER, PTN_INNER, PTN_INNER, PTN_INNER, PTN_CENTER, PTN_CENTER);
		// Half-height slab.
		set_ptn(6, PTN_HALF, PTN_HALF, PTN_HALF, PTN_HALF, PTN_INNER, PTN_FULL);
		set_ptn(7, PTN_FULL, PTN_FULL, PTN_FULL, PTN_FULL, PTN_FULL, PTN_FULL);
	}

	private static void set_ptn(int p_shape, int p0, int p1, int p2, int p3, int p4, int p5)
	{
		int[] ptns = { p0, p1, p2, p3, p4, p5 };
		for (int i = 0; i < 6; i++) {
			flexi_block_util.block_shape_ptn[flexi_block_util.to_block_shape_ptn_index(p_shape, i)] = ptns[i];
		}
	}
}
