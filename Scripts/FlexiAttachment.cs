/*
 * Describes weapon sight attachments built from a fixed table and decides whether a weapon owns
 * one. For admins, every unlock threshold is set to zero.
 */
using UnityEngine;

public class FlexiAttachment
{
	public int type;
	public int attachment_type;
	public string show_name;
	public int icon_index;
	public int zoom_dot_index;
	public int unlock_kills;
	
	public FlexiAttachment(int p_type, int p_attachment_type, string p_show_name, int p_icon_index, int p_zoom_dot_index, int p_unlock_kills)
	{
		type = p_type;
		attachment_type = p_attachment_type;
		show_name = p_show_name;
		icon_index = p_icon_index;
		zoom_dot_index = p_zoom_dot_index;
		if(FmStatSharp.is_admin) {
			unlock_kills = 0;
		} else {
			unlock_kills = p_unlock_kills;
		}
	}
	
	/// <summary>
	/// Types 0 to 2 use their type as the icon index and type+1 as the zoom dot index. -1 is the
	/// iron sight, with no icon and no threshold. Any other type returns null.
	/// </summary>
	public static FlexiAttachment get_data(int p_type) {
		if(p_type == 0) {
			return new FlexiAttachment(0, 1, "HOLO", p_type, p_type + 1, 200);
		}
		if(p_type == 1) {
			return new FlexiAttachment(1, 1, "RDS1", p_type, p_type + 1, 1000);
		}
		if(p_type == 2) {
			return new FlexiAttachment(2, 1, "RDS2", p_type, p_type + 1, 2000);
		}
		if(p_type == -1) {
			return new FlexiAttachment(-1, 1, "IRON", -1, -1, 0);
		}
		return null;
	}


	public bool is_own(ShopItem p_weapon_comp) {
		
		//前から所持してるやつ
		if(p_weapon_comp.get_default_scope() == type) {
			return true;
		}
		// Owned once the weapon's kill count reaches the threshold: 1000 kills unlocks type 1 but
		// not type 2.
		if(p_weapon_comp.load_this_weapon_kills() >= unlock_kills) {
			return true;
		}
		
		return false;
	}
}
