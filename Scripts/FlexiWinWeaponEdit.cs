/*
 * Shows the icon for a selected block. The edit button appears only for weapons whose shop item
 * allows customising, and it opens the scope editor. cancel_select clears the slot selection and
 * hides the cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiWinWeaponEdit : MonoBehaviour
{
	public Image image_icon;

	public GameObject button_edit;

	public GameObject button_cancel;

	private int current_block_id;

	public void set_info(int p_block_id) {
		current_block_id = p_block_id;
		// The icon index is the third element of the block's UV entry.
		image_icon.sprite = flexi_material_manager.icon_sprites[flexi_block_util.block_uvs[p_block_id][2]];
		if (flexi_block_util.is_weapon(p_block_id)) {
			ShopItem weaponFromIconId = ShopItem.GetWeaponFromIconId(p_block_id);
			if (weaponFromIconId != null && weaponFromIconId.can_customize == 1) {
				button_edit.SetActive(true);
			} else {
				button_edit.SetActive(false);
			}
		} else {
			button_edit.SetActive(false);
		}
	}

	public void open_edit_view() {
		FlexiWeaponEditUI.SP.open_win(current_block_id);
		button_cancel.SetActive(false);
	}

	public void show_cancel_button() {
		button_cancel.SetActive(true);
	}

	public void hide_cancel_button() {
		button_cancel.SetActive(false);
	}

	public void cancel_select() {
		hide_cancel_button();
		UserPlayer.current_selected_slot = -1;
		ugui_ingame_menu.SP.hide_select_cursor();
	}
}
