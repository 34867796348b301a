/*
 * Fills a UI message row of icon, main text and reason text for ammo, shop items, gems or
 * drop-rate boosts. Most setters set the sprite and main text through set_sprite_and_info, then
 * write the reason.
 */
using UnityEngine;
using UnityEngine.UI;

public class ammo_message_cs : MonoBehaviour {
	public Image icon_image;
	public Text message_text;
	public Text message_reason;
	
	/// <summary>
	/// Leaves message_reason as it was.
	/// </summary>
	public void set_info(int p_weapon_id, int p_ammo) {
		icon_image.sprite = flexi_block_util.get_block_sprite(p_weapon_id);

		message_text.text = "+" + p_ammo.ToString();
	}
	
	public void set_info(int p_weapon_id, string p_main_text, string p_reason_text) {
		icon_image.sprite = flexi_block_util.get_block_sprite(p_weapon_id);

		message_text.text = p_main_text;
		message_reason.text = p_reason_text;
	}
	
	/// <summary>
	/// An unknown item code leaves the icon and main text untouched but still writes the reason.
	/// The icon tint is set only here, for icon_id 2, and no other setter resets it.
	/// </summary>
	public void set_item_info(string p_item_cd, string p_reason) {
		ShopItem item = ShopItem.GetShopItem(p_item_cd);
		if (item != null) {			
			set_sprite_and_info(item.get_item_sprite(), item.show_name);
			
			if (item.icon_id == 2) {
				Material mtl = item.get_item_material();
				set_sprite_color(mtl.color);
			}				
		}
		
		message_reason.text = p_reason;
	}

	public void set_item_info(string p_item_cd, string p_main_text, string p_reason) {
		// Runs the item path first, so p_main_text then replaces the item's show_name.
		set_item_info(p_item_cd, p_reason);
		
		message_text.text = p_main_text;
	}	
	
	public void set_gems_info(int p_gems, string p_reason) {
		set_sprite_and_info(flexi_prefab_manager.SP.common_icons[6], "+" + p_gems.ToString());
		message_reason.text = p_reason;
	}

	public void set_ammo_drop_rate_info(int p_uprate, string p_reason) {
		set_sprite_and_info(flexi_block_util.get_block_sprite(198), string.Format("DROP RATE +{0}%", p_uprate), 0.7f);
		message_reason.text = p_reason;
	}	
	
	public void set_sprite_and_info(Sprite p_sprite, string p_text) {
		set_sprite_and_info(p_sprite, p_text, 1);
	}

	public void set_sprite_and_info(Sprite p_sprite, string p_text, float p_font_size_scale) {
		icon_image.sprite = p_sprite;
		message_text.text = p_text;
		// Scaling multiplies the current fontSize and truncates, so repeated calls on one object
		// compound: 30 at 0.7 becomes 21, then 14.
		if (p_font_size_scale != 1) {
			message_text.fontSize = (int) (message_text.fontSize * p_font_size_scale);
		}
	}
	
	private void set_sprite_color(Color p_color) {
		icon_image.color = p_color;
	}
	
}
