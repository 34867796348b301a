// The game's Chunk: one chunk of the block world (its block buffer, its mesh parts and their update flags).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One chunk of the block world, or a standalone chunk holding a plan (a preview, a block vehicle).
/// A world chunk's blocks stay in its field; MyWorld.getBothBox copies them, with a one-cell border,
/// into a buffer laid out like blocks, and the chunk's makers build meshes from that buffer.
/// Standalone chunks are made with chx, chy and chz -1 and keep their own blocks.
/// </summary>
public class Chunk
{
	/// <summary>
	/// How many blocks away from a changed block MyWorld.update_next_chunks looks for other chunks
	/// to rebuild. A chunk's mesh holds blocks chx * size + 1 to chx * size + size (block indices
	/// sit one above world positions), while MyWorld picks the changed chunk as index / size from a
	/// position that can be one past the block, so a reach of 3 is needed to catch the chunk of
	/// the neighbour below.
	/// </summary>
	public static int CHUNK_UPD_DIS = 3;

	public int size;
	// Chunk coordinates inside the field, and the field's index.
	public int chx;
	public int chy;
	public int chz;
	public int f_x;
	public int f_z;

	/// <summary>
	/// (size + 2) cubed cells, indexed by toBlockIndex.
	/// </summary>
	public short[] blocks;
	public byte[] damages;

	// The mesh builders of the solid blocks, the object blocks and the water and see-through blocks.
	public ChunkMaker block_maker;
	public ChunkMaker item_maker;
	public ChunkMaker water_maker;

	public bool needBlockUpdate;
	public bool needItemUpdate;
	public bool needWaterUpdate;
	public bool loaded;
	// Set once a block in the chunk changes; the host then sends the chunk's blocks to a joining
	// client instead of letting it read the default map.
	public bool is_changed;
	// On a client: the host's blocks for this chunk have been copied into the field.
	public bool fld_copied;

	/// <summary>
	/// MyField.findUpdatedChunk builds a chunk of priority 0 first, then the lowest nonzero one. A
	/// changed chunk gets 0, its neighbours 1, a built chunk 3, and a chunk never built starts at 2.
	/// </summary>
	public int update_priority = 2;

	/// <summary>
	/// On a client: 0 not requested, 1 requested from the host, 2 received (3 asks again).
	/// </summary>
	public int network_stats = 0;

	/// <summary>
	/// Game objects standing in this chunk (LordevanRealObj keeps itself listed here).
	/// </summary>
	private List<GameObject> real_objs = new List<GameObject>();

	private int scan_sum;
	private bool is_scanned = false;

	public Chunk(int p_size, int p_chx, int p_chy, int p_chz, int p_f_x, int p_f_z)
	{
		size = p_size;
		chx = p_chx;
		chy = p_chy;
		chz = p_chz;
		f_x = p_f_x;
		f_z = p_f_z;
		blocks = new short[(size + 2) * (size + 2) * (size + 2)];
	}

	/// <summary>
	/// Same layout as MyWorld.toIndex: x fastest, then z, then y, over a side of size + 2.
	/// </summary>
	public int toBlockIndex(int x, int y, int z)
	{
		return x + z * (size + 2) + y * (size + 2) * (size + 2);
	}

	/// <summary>
	/// Cells outside the buffer are ignored.
	/// </summary>
	public void set_chunk_block(int x, int y, int z, int block)
	{
		if (x < 0 || y < 0 || z < 0 || x > size + 1 || y > size + 1 || z > size + 1) {
			return;
		}
		blocks[toBlockIndex(x, y, z)] = (short)block;
	}

	public void allocate_damages()
	{
		damages = new byte[blocks.Length];
	}

	public bool need_update()
	{
		return needBlockUpdate || needItemUpdate || needWaterUpdate;
	}

	public void SetBlockObj(GameObject p_obj)
	{
		block_maker = p_obj.GetComponent<ChunkMaker>();
		block_maker.chunk = this;
		block_maker.objmode = 0;
	}

	/// <summary>
	/// Once the chunk has an item or water part, the block part stops drawing those blocks, so it
	/// is rebuilt.
	/// </summary>
	public void SetItemObj(GameObject p_obj)
	{
		item_maker = p_obj.GetComponent<ChunkMaker>();
		item_maker.chunk = this;
		item_maker.objmode = 1;
		if (block_maker != null) {
			block_maker.need_build = true;
		}
	}

	public void SetWaterObj(GameObject p_obj)
	{
		water_maker = p_obj.GetComponent<ChunkMaker>();
		water_maker.chunk = this;
		water_maker.objmode = 2;
		if (block_maker != null) {
			block_maker.need_build = true;
		}
	}

	/// <summary>
	/// Reads the chunk's cells from the world, border included, and raises the update flags when
	/// they differ from the last scan, so a mesh never stays behind its blocks. The first scan only
	/// records them.
	/// </summary>
	public void scan_chunk_blocks()
	{
		int x0 = chx * MyWorld.CHUNKSZ + f_x * MyWorld.CHUNKMAX * MyWorld.CHUNKSZ;
		int y0 = chy * MyWorld.CHUNKSZ;
		int z0 = chz * MyWorld.CHUNKSZ + f_z * MyWorld.CHUNKMAX * MyWorld.CHUNKSZ;
		int sum = 17;
		for (int y = 0; y < size + 2; y++) {
			for (int z = 0; z < size + 2; z++) {
				for (int x = 0; x < size + 2; x++) {
					sum = sum * 31 + MyWorld.getBlock(x0 + x, y0 + y, z0 + z);
				}
			}
		}
		if (is_scanned && sum != scan_sum) {
			needBlockUpdate = true;
			needItemUpdate = true;
			needWaterUpdate = true;
			MyWorld.flds[f_x, f_z].need_update = true;
		}
		scan_sum = sum;
		is_scanned = true;
	}

	public void add_real_obj(GameObject p_obj)
	{
		if (!real_objs.Contains(p_obj)) {
			real_objs.Add(p_obj);
		}
	}

	public void remove_real_obj(GameObject p_obj)
	{
		real_objs.Remove(p_obj);
	}
}
