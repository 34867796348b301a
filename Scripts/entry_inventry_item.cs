/*
 * Draws one slot with a mask sprite chosen from the block's shape, an icon taken from the block's
 * UV table, and a count. refresh reads the slot's block and count from a UserPlayer. A slot_id of
 * 100 or more reads a weapon slot, and lower ids read item slots on the current page.
 */
using UnityEngine;
using UnityEngine.UI;

public class entry_inventry_item : MonoBehaviour {
	public	int		slot_id;
	public	Image	image_item;
	public	Text	text_item_num;
	public	Image	image_mask;
	public	Sprite[]	sprites_mask;

	public void set_info(int p_id, int p_block_id, int p_num)
	{
		slot_id = p_id;
		set_info(p_block_id, p_num);
	}

	public void set_info(int p_block_id, int p_num)
	{
		// Shapes 1 and 3 to 6 map to mask sprites 1 to 5, and every other shape uses mask 0.
		if(flexi_block_util.block_shape[p_block_id] == 1)
		{
			image_mask.sprite = sprites_mask[1];
		}
		else if(flexi_block_util.block_shape[p_block_id] == 3)
		{
			image_mask.sprite = sprites_mask[2];
		}
		else if(flexi_block_util.block_shape[p_block_id] == 4)
		{
			image_mask.sprite = sprites_mask[3];
		}
		else if(flexi_block_util.block_shape[p_block_id] == 5)
		{
			image_mask.sprite = sprites_mask[4];
		}
		else if(flexi_block_util.block_shape[p_block_id] == 6)
		{
			image_mask.sprite = sprites_mask[5];
		}
		else
		{
			image_mask.sprite = sprites_mask[0];
		}

		image_item.sprite = flexi_material_manager.icon_sprites[flexi_block_util.block_uvs[p_block_id][2]];
		// Block 0 hides the count but leaves the icon's enabled state as it was.
		if(p_block_id == 0)
		{
			text_item_num.enabled = false;
		}
		else
		{
			image_item.enabled = true;
			if(is_disp_num(p_block_id))
			{
				text_item_num.enabled = true;
			}
			else
			{
				text_item_num.enabled = false;
			}
		}
		text_item_num.text = p_num.ToString();
	}

	public void refresh(UserPlayer up_comp)
	{
		if(slot_id >= 100)
		{
			set_info(up_comp.weapon_slots[slot_id-100] , up_comp.weapon_slots_num[slot_id-100]);
		}
		else
		{
			// Item slots are paged 32 per page, e.g. slot 5 on page 2 reads index 69.
			int block_data = slot_id + UserPlayer.local_player.item_slot_page_index * 32;

			set_info(up_comp.item_slots[block_data] , up_comp.item_slots_num[block_data]);
		}
	}

	public void selected()
	{
		flexi_game_ui_cs.SP.on_slot_button2(gameObject);
	}

	public void deselected()
	{
	}

	bool is_disp_num(int p_btype)
	{
		if(FmStatSharp.is_edit_mode == true) return false;
		if(flexi_block_util.is_weapon(p_btype)) return false;
		return true;
	}
}
