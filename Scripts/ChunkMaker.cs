// The game's ChunkMaker: builds a chunk part's mesh from its blocks for the MeshFilter and MeshCollider.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the mesh of one chunk part from the chunk's block buffer and puts it on this object's
/// MeshFilter and MeshCollider. A chunk has up to three parts: objmode 0 draws the solid blocks,
/// 1 the object blocks (crossed quads) and 2 the water and see-through blocks. When the chunk has
/// no item or water part (single-field maps, plans), the block part draws those blocks too.
/// Block (x, y, z) of the buffer fills the cube from (x - 1, y - 1, z - 1) to (x, y, z) in this
/// object's space, less offset_pos.
/// </summary>
public class ChunkMaker : MonoBehaviour
{
	public Chunk chunk;
	public Vector3 offset_pos;
	public int objmode;

	/// <summary>
	/// Atlas tile of each face (-z, +z, -x, +x, top, bottom), filled by select_uv.
	/// </summary>
	public static int[] uv_textures = new int[6];
	/// <summary>
	/// Number of meshes built since the game scene started; it names each mesh.
	/// </summary>
	public static int pub_digit = 0;

	private const float UV_EPS = 0.001f;

	// Corners of each face, clockwise seen from outside, as slot numbers of flexi_block_util's
	// shape table (slot 0 (0,0,0), 1 (1,0,0), 2 (1,1,0), 3 (0,1,0), 4 to 7 the same at z = 1).
	private static readonly int[][] FACE_SLOTS = {
		new int[] { 0, 3, 2, 1 },
		new int[] { 4, 5, 6, 7 },
		new int[] { 0, 4, 7, 3 },
		new int[] { 1, 2, 6, 5 },
		new int[] { 3, 7, 6, 2 },
		new int[] { 0, 1, 5, 4 },
	};
	private static readonly int[,] FACE_DIR = { { 0, 0, -1 }, { 0, 0, 1 }, { -1, 0, 0 }, { 1, 0, 0 }, { 0, 1, 0 }, { 0, -1, 0 } };

	// Two diagonal planes for object blocks.
	private static readonly Vector3[] CROSS_VERTS = {
		new Vector3(0f, 0f, 0f), new Vector3(0f, 1f, 0f), new Vector3(1f, 1f, 1f), new Vector3(1f, 0f, 1f),
		new Vector3(1f, 0f, 0f), new Vector3(1f, 1f, 0f), new Vector3(0f, 1f, 1f), new Vector3(0f, 0f, 1f),
	};
	private static readonly Vector2[] CROSS_UV = { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };

	// Scratch lists shared by all makers (meshes are built on the main thread, one at a time).
	private static readonly List<Vector3> verts = new List<Vector3>();
	private static readonly List<Vector2> uvs = new List<Vector2>();
	private static readonly List<int> tris = new List<int>();
	private static readonly List<int> col_tris = new List<int>();
	private static readonly Vector3[] quad = new Vector3[4];
	private static readonly Vector2[] quad_uv = new Vector2[4];

	private short[] field;
	private int size;
	internal bool need_build = false;
	private Mesh block_mesh;
	private Mesh collider_mesh;
	private FlexiNetworkBlockObj net_block_comp;
	private FlexiBlockDropShip target_convex_comp;

	/// <summary>
	/// Sizes the shared buffer that MyWorld.getBothBox fills for a chunk of p_chunk_size blocks a
	/// side.
	/// </summary>
	public static void init_chunk_static_vals(int p_chunk_size)
	{
		MyWorld.work_blocks = new short[(p_chunk_size + 2) * (p_chunk_size + 2) * (p_chunk_size + 2)];
	}

	/// <summary>
	/// Puts the tile of each face of block value p_type (rotation * 10000 + type) into uv_textures:
	/// a turned block shows its own faces' tiles on the turned sides.
	/// </summary>
	public static void select_uv(short p_type)
	{
		if (!flexi_block_util.is_block_data_loaded) {
			flexi_block_util.load_block_data();
		}
		int type = p_type % 10000;
		int rot = p_type / 10000;
		for (int i = 0; i < 6; i++) {
			uv_textures[i] = flexi_block_util.block_uvs[type][flexi_block_util.get_rot_draw_index(i, rot)];
		}
	}

	/// <summary>
	/// Takes a copy of a chunk buffer of p_size blocks a side (the buffer is one cell wider on each
	/// side) and marks the mesh for building at the next UpdateBlock.
	/// </summary>
	public void SetField(short[] p_blocks, int p_size)
	{
		size = p_size;
		if (field == null || field.Length != p_blocks.Length) {
			field = new short[p_blocks.Length];
		}
		System.Array.Copy(p_blocks, field, p_blocks.Length);
		need_build = true;
	}

	/// <summary>
	/// Builds the mesh if the blocks were set since the last build. World chunks are driven by
	/// their field (MyField.call_update_chunk), block objects by FlexiNetworkBlockObj.
	/// </summary>
	public void UpdateBlock()
	{
		if (!need_build || field == null) {
			return;
		}
		need_build = false;
		build_mesh();
	}

	public void check_updated()
	{
		UpdateBlock();
	}

	/// <summary>
	/// A standalone chunk (a plan, a preview, a block vehicle) is in no field, so it builds itself.
	/// </summary>
	private void LateUpdate()
	{
		if (chunk != null && chunk.chx < 0) {
			UpdateBlock();
		}
	}

	/// <summary>
	/// Sets one block of the chunk (buffer coordinates) and rebuilds the mesh.
	/// </summary>
	public void rpc_block_change(Vector3 block_pos, int p_block)
	{
		chunk.set_chunk_block((int)block_pos.x, (int)block_pos.y, (int)block_pos.z, p_block);
		chunk.is_changed = true;
		SetField(chunk.blocks, chunk.size);
	}

	public void set_net_block_comp()
	{
		net_block_comp = GetComponent<FlexiNetworkBlockObj>();
	}

	/// <summary>
	/// The vehicle whose hull this block object shows (FlexiSyncTransform.set_convex_obj_to_chunk).
	/// </summary>
	public void set_target_convex_comp(FlexiBlockDropShip p_comp)
	{
		target_convex_comp = p_comp;
	}

	/// <summary>
	/// Damage to a block vehicle goes to the vehicle where it runs (host or local game); a client
	/// sends it to the host, which calls this again on its copy.
	/// </summary>
	public void block_vehicle_damage(BulletMes p_mes)
	{
		if (target_convex_comp != null) {
			target_convex_comp.vehicle_damage(p_mes);
		} else if (net_block_comp != null) {
			FlexiObjectSpawn.SP.send_block_vehicle_damage(net_block_comp.netId, p_mes);
		}
	}

	/// <summary>
	/// Explosions send "exp_damage" to block objects (FlexiExplosion.calc_exp_effect, layer 23).
	/// </summary>
	public void exp_damage(BulletMes p_mes)
	{
		block_vehicle_damage(p_mes);
	}

	private void build_mesh()
	{
		verts.Clear();
		uvs.Clear();
		tris.Clear();
		col_tris.Clear();

		// A world chunk draws its own cells and reads the border cells only as neighbours; a
		// standalone chunk's whole buffer is its own.
		int lo = 1;
		int hi = size;
		if (chunk == null || chunk.chx < 0) {
			lo = 0;
			hi = size + 1;
		}
		for (int y = lo; y <= hi; y++) {
			for (int z = lo; z <= hi; z++) {
				for (int x = lo; x <= hi; x++) {
					int block = get_block(x, y, z);
					if (block <= 0) {
						continue;
					}
					int type = block % 10000;
					if (!has_data(type) || flexi_block_util.is_real_obj2(type) || get_part(type) != objmode) {
						continue;
					}
					if (flexi_block_util.is_object2(type)) {
						add_cross(x, y, z, type);
					} else {
						add_block(x, y, z, block);
					}
				}
			}
		}

		if (block_mesh == null) {
			block_mesh = new Mesh();
			collider_mesh = new Mesh();
		}
		block_mesh.Clear();
		block_mesh.name = "chunk_mesh_" + pub_digit;
		pub_digit++;
		block_mesh.vertices = verts.ToArray();
		block_mesh.uv = uvs.ToArray();
		block_mesh.triangles = tris.ToArray();
		block_mesh.RecalculateNormals();

		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null) {
			filter.sharedMesh = block_mesh;
		}
		// Water and object blocks are drawn but not collided with.
		MeshCollider col = GetComponent<MeshCollider>();
		if (col != null) {
			if (col_tris.Count == tris.Count) {
				col.sharedMesh = block_mesh;
			} else {
				collider_mesh.Clear();
				collider_mesh.vertices = verts.ToArray();
				collider_mesh.triangles = col_tris.ToArray();
				col.sharedMesh = collider_mesh;
			}
		}
	}

	/// <summary>
	/// Cells outside the buffer read as NONE (nothing there).
	/// </summary>
	private int get_block(int x, int y, int z)
	{
		int w = size + 2;
		if (x < 0 || y < 0 || z < 0 || x >= w || y >= w || z >= w) {
			return flexi_block_util.NONE;
		}
		int index = x + z * w + y * w * w;
		if (index >= field.Length) {
			return flexi_block_util.NONE;
		}
		return field[index];
	}

	private static bool has_data(int p_type)
	{
		return p_type >= 0 && p_type < flexi_block_util.block_uvs.Length && flexi_block_util.block_uvs[p_type] != null;
	}

	/// <summary>
	/// Which part draws a block type: objects go to the item part and see-through blocks to the
	/// water part when the chunk has them, all else to the block part.
	/// </summary>
	private int get_part(int p_type)
	{
		if (flexi_block_util.is_object2(p_type)) {
			return (chunk != null && chunk.item_maker != null) ? 1 : 0;
		}
		if (flexi_block_util.is_translate2(p_type)) {
			return (chunk != null && chunk.water_maker != null) ? 2 : 0;
		}
		return 0;
	}

	private static bool is_liquid(int p_type)
	{
		return p_type >= flexi_block_util.WATER && p_type <= flexi_block_util.STATIONAL_LAVA;
	}

	/// <summary>
	/// flexi_block_util.is_draw_surface decides, against the neighbour as a solid mesh sees it:
	/// blocks it cannot hide behind (no data, objects, see-through blocks) count as air. Inside one
	/// body of water or glass no face shows.
	/// </summary>
	private static bool is_face_shown(int p_draw_index, int p_block, int p_next)
	{
		if (p_next > 0) {
			int type = p_block % 10000;
			int next_type = p_next % 10000;
			if (next_type == type && flexi_block_util.is_translate2(type)) {
				return false;
			}
			if (!has_data(next_type) || flexi_block_util.is_object2(next_type) || flexi_block_util.is_translate2(next_type)) {
				p_next = flexi_block_util.AIR;
			}
		}
		return flexi_block_util.is_draw_surface(p_draw_index, p_block, p_next);
	}

	private void add_block(int x, int y, int z, int p_block)
	{
		int type = p_block % 10000;
		int rot = (p_block / 10000) % 4;
		// Shape 0 is the plain cube, the corners of shape 7.
		int shape = flexi_block_util.block_shape[type];
		if (shape < 1 || shape > 7) {
			shape = 7;
		}
		bool solid = !is_liquid(type);
		for (int f = 0; f < 6; f++) {
			int next = get_block(x + FACE_DIR[f, 0], y + FACE_DIR[f, 1], z + FACE_DIR[f, 2]);
			if (!is_face_shown(f, p_block, next)) {
				continue;
			}
			for (int i = 0; i < 4; i++) {
				quad[i] = flexi_block_util.get_block_shape_vec(shape, rot, FACE_SLOTS[f][i]);
				quad_uv[i] = face_uv(f, quad[i]);
			}
			// A face squeezed to a line (the sides of a panel) has no area.
			if (Vector3.Cross(quad[2] - quad[0], quad[3] - quad[1]).sqrMagnitude < 0.0001f) {
				continue;
			}
			int tile = flexi_block_util.block_uvs[type][flexi_block_util.get_rot_draw_index(f, rot)];
			add_quad(x, y, z, tile, solid);
		}
	}

	/// <summary>
	/// Two crossed planes, each drawn from both sides.
	/// </summary>
	private void add_cross(int x, int y, int z, int p_type)
	{
		int tile = flexi_block_util.block_uvs[p_type][0];
		for (int p = 0; p < 2; p++) {
			for (int i = 0; i < 4; i++) {
				quad[i] = CROSS_VERTS[p * 4 + i];
				quad_uv[i] = CROSS_UV[i];
			}
			add_quad(x, y, z, tile, false);
			// The same corners in reverse order face the other way.
			for (int i = 0; i < 4; i++) {
				quad[i] = CROSS_VERTS[p * 4 + 3 - i];
				quad_uv[i] = CROSS_UV[3 - i];
			}
			add_quad(x, y, z, tile, false);
		}
	}

	/// <summary>
	/// The texture is laid on each face as seen from outside, upright on the sides.
	/// </summary>
	private static Vector2 face_uv(int p_draw_index, Vector3 p)
	{
		switch (p_draw_index) {
		case 0: return new Vector2(p.x, p.y);
		case 1: return new Vector2(1f - p.x, p.y);
		case 2: return new Vector2(1f - p.z, p.y);
		case 3: return new Vector2(p.z, p.y);
		case 4: return new Vector2(p.x, p.z);
		default: return new Vector2(p.x, 1f - p.z);
		}
	}

	/// <summary>
	/// Adds quad (corners in the cell, 0..1) at buffer cell (x, y, z) with quad_uv mapped into the
	/// atlas tile (column tile % 16, row tile / 16 from the top, as flexi_block_util numbers them).
	/// </summary>
	private void add_quad(int x, int y, int z, int p_tile, bool p_solid)
	{
		float unit = 1f / flexi_block_util.TEXTURE_WI;
		float u0 = (p_tile % flexi_block_util.TEXTURE_WI) * unit + UV_EPS;
		float v0 = 1f - (p_tile / flexi_block_util.TEXTURE_WI) * unit - unit + UV_EPS;
		float span = unit - UV_EPS - UV_EPS;
		Vector3 cell = new Vector3(x - 1, y - 1, z - 1) - offset_pos;
		int first = verts.Count;
		for (int i = 0; i < 4; i++) {
			verts.Add(cell + quad[i]);
			uvs.Add(new Vector2(u0 + quad_uv[i].x * span, v0 + quad_uv[i].y * span));
		}
		tris.Add(first);
		tris.Add(first + 1);
		tris.Add(first + 2);
		tris.Add(first);
		tris.Add(first + 2);
		tris.Add(first + 3);
		if (p_solid) {
			col_tris.Add(first);
			col_tris.Add(first + 1);
			col_tris.Add(first + 2);
			col_tris.Add(first);
			col_tris.Add(first + 2);
			col_tris.Add(first + 3);
		}
	}
}
