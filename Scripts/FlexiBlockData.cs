// The game's FlexiBlockData: the block table flexi_block_util loads.
/// <summary>
/// The block table: one FlexiBlock per block id that flexi_block_util names, null for any other
/// id. Art is not part of the table's callers, so every block shows one atlas tile on all faces,
/// the tile whose number is its id (column id % 16, row id / 16), and every hp is the default
/// (-1, stored as 15). Flags and shapes follow the names and the game's use of the ids.
/// </summary>
public static class FlexiBlockData
{
	public static FlexiBlock GetFlexiBlock(int p_id)
	{
		switch (p_id) {
		// Liquids and see-through blocks; they are drawn on a chunk's water part.
		case flexi_block_util.WATER:
		case flexi_block_util.STATIONAL_WATER:
		case flexi_block_util.LAVA:
		case flexi_block_util.STATIONAL_LAVA:
		case flexi_block_util.LEAVES:
		case flexi_block_util.GLASS:
		case flexi_block_util.ICE:
		case flexi_block_util.PORTAL:
		case flexi_block_util.INVISIBLE_WALL:
		case flexi_block_util.DARK_GLASS:
			return row(p_id, 0, 1, 0, 0, 0, 0);

		// Small things that are not solid and that a placed block replaces (MyWorld.chunk_damage);
		// they are drawn as two crossed quads on a chunk's item part.
		case flexi_block_util.SAPLING:
		case flexi_block_util.YELLOW_FLOWER:
		case flexi_block_util.RED_ROSE:
		case flexi_block_util.BROWN_MUSHROOM:
		case flexi_block_util.RED_MUSHROOM:
		case flexi_block_util.TORCH:
		case flexi_block_util.FIRE:
		case flexi_block_util.REDSTONE_WIRE:
		case flexi_block_util.CROPS:
		case flexi_block_util.SIGN_POST:
		case flexi_block_util.MINECART_TRACKS:
		case flexi_block_util.WALL_SIGN:
		case flexi_block_util.LEVER:
		case flexi_block_util.STONE_PRESSURE_PLATE:
		case flexi_block_util.WOODEN_PRESSURE_PLATE:
		case flexi_block_util.REDSTONE_TORCH_OFF:
		case flexi_block_util.RED_STONE_TORCH_ON:
		case flexi_block_util.STONE_BUTTON:
		case flexi_block_util.SUGAR_CANE:
			return row(p_id, 0, 0, 0, 1, 0, 0);

		// The weapons of ShopItemData (its icon ids). The sentry gun (110) is left out: it is
		// placed like a block, and MyWorld.chunk_damage places only non-weapons.
		case flexi_block_util.DEAGLE:
		case flexi_block_util.SHOTGUN:
		case flexi_block_util.MP5:
		case flexi_block_util.KNIFE:
		case flexi_block_util.RPG:
		case flexi_block_util.GRENADE:
		case flexi_block_util.M16:
		case flexi_block_util.AK47:
		case flexi_block_util.GRENADE_LAUNCHER:
		case flexi_block_util.SNIPER:
		case flexi_block_util.TITAN_MSG:
		case flexi_block_util.TITAN_GL:
		case flexi_block_util.TITAN_FIRE:
		case flexi_block_util.FIRE_GUN:
		case flexi_block_util.AXE:
		case flexi_block_util.FAMAS:
		case flexi_block_util.P90:
		case flexi_block_util.MINIGUN:
		case flexi_block_util.SMAW:
		case flexi_block_util.M99SNIPER:
		case flexi_block_util.AR_WILL:
		case flexi_block_util.AR_AA12:
		case flexi_block_util.VCL_MG:
		case flexi_block_util.VCL_ROCKET:
		case flexi_block_util.HANDGUN:
		case flexi_block_util.G17:
		case flexi_block_util.UZI:
		case flexi_block_util.G36:
		case flexi_block_util.AWP:
			return row(p_id, 1, 0, 0, 0, 0, 0);

		// Real objects: ids that become game objects in play (spawn points, control points,
		// sentries, satellites, titans, the NPC). Outside edit mode they are not drawn.
		case flexi_block_util.SENTRY_GUN:
		case flexi_block_util.SATELLITE:
		case flexi_block_util.ENEMY_SPAWN:
		case flexi_block_util.TNT_GENE:
		case flexi_block_util.PLAYER_SPAWN:
		case flexi_block_util.TITAN_CALL:
		case flexi_block_util.HELI_CALL:
		case flexi_block_util.CAR_CALL:
		case flexi_block_util.COMMON_SPAWN:
		case flexi_block_util.CONTROL_POINT:
			return row(p_id, 0, 0, 0, 0, 1, 0);
		// put_real_objs turns the NPC by the block's rotation.
		case flexi_block_util.NPC_1:
			return row(p_id, 0, 0, 1, 0, 1, 0);

		// Shaped blocks, turned to face the player when placed.
		case flexi_block_util.WOODEN_STAIRS:
		case flexi_block_util.COBBLESTONE_STAIRS:
		case flexi_block_util.STONE_STAIRS:
		case flexi_block_util.DIRT_STAIRS:
		case flexi_block_util.WHITE_STAIRS:
		case flexi_block_util.SAND_STAIRS:
			return row(p_id, 0, 0, 1, 0, 0, 1);
		case flexi_block_util.WHITE_HF_TRI:
		case flexi_block_util.STONE_HF_TRI:
		case flexi_block_util.COBBLE_HF_TRI:
			return row(p_id, 0, 0, 1, 0, 0, 3);
		case flexi_block_util.WHITE_UP_HF_TRI:
		case flexi_block_util.STONE_UP_HF_TRI:
		case flexi_block_util.COBBLE_UP_HF_TRI:
			return row(p_id, 0, 0, 1, 0, 0, 4);
		case flexi_block_util.LADDER:
		case flexi_block_util.IRON_FENCE:
			return row(p_id, 0, 1, 1, 0, 0, 2);
		case flexi_block_util.SF_PANEL:
			return row(p_id, 0, 0, 1, 0, 0, 2);
		case flexi_block_util.STONE_POLE:
		case flexi_block_util.WOODEN_PLANK_POLE:
			return row(p_id, 0, 0, 0, 0, 0, 5);
		case flexi_block_util.STONE_SLAB:
		case flexi_block_util.COBBLE_HF:
			return row(p_id, 0, 0, 0, 0, 0, 6);
		}

		// The other named ids are plain cubes: 0 to 118, 120 to 128, 130 to 168, 197 to 213 and
		// POISON. Ids 119, 129, 169 to 196, 214 to 254 other than 220, 221 and 230, and 256 and
		// above have no name.
		if ((p_id >= flexi_block_util.AIR && p_id <= flexi_block_util.AXE)
			|| (p_id >= flexi_block_util.IRON_FENCE && p_id <= flexi_block_util.SAND_STAIRS)
			|| (p_id >= flexi_block_util.HAND_B && p_id <= flexi_block_util.COBBLE_HF)
			|| (p_id >= flexi_block_util.HEALTH_PACK && p_id <= flexi_block_util.CONTROL_POINT)
			|| p_id == flexi_block_util.POISON) {
			return row(p_id, 0, 0, 0, 0, 0, 0);
		}
		return null;
	}

	/// <summary>
	/// The bottom bedrock layer and the invisible wall cannot be broken outside edit mode.
	/// </summary>
	private static FlexiBlock row(int p_id, int p_is_weapon, int p_is_translate, int p_is_rotatable, int p_is_object, int p_is_real_obj, int p_shape)
	{
		int unbreakable = (p_id == flexi_block_util.BEDROCK || p_id == flexi_block_util.INVISIBLE_WALL) ? 1 : 0;
		return new FlexiBlock(p_id, -1, unbreakable,
			p_id % flexi_block_util.TEXTURE_WI, p_id / flexi_block_util.TEXTURE_WI,
			-1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
			-1, -1,
			p_is_weapon, p_is_translate, p_is_rotatable, p_is_object, p_is_real_obj, p_shape);
	}
}
