/*
 * Fills one list row for a weapon attachment: its name, its icon, and its kill-based unlock
 * progress for a given weapon, plus an equip label. set_info must run before set_equip, because
 * set_equip reads attachment_comp and the is_own flag that set_stat fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class entry_attachment : MonoBehaviour {

	public Text					title_obj;
	public Text					equip_obj;
	public GameObject			highlight_obj;
	public Image				image_icon;
	public Image				image_bar_prog;
	public Text					text_prog;
	public FlexiAttachment		attachment_comp;

	private	bool				is_own;

	void Start () {
	
	}
	
	public void set_info(int p_type, ShopItem p_weapon_comp)
	{
		attachment_comp = FlexiAttachment.get_data(p_type);
		title_obj.text = attachment_comp.show_name;
		equip_obj.text = "";
		// An icon index of -1 keeps whatever sprite the row already had.
		if(attachment_comp.icon_index != -1)
		{
			image_icon.sprite = flexi_prefab_manager.SP.attachment_icons[attachment_comp.icon_index];
		}
		set_stat(p_weapon_comp);
	}

	void button_select()
	{
		// Clears the highlight on every sibling row through the parent before highlighting this
		// one.
		transform.parent.gameObject.SendMessage("unselect_all");
		highlight_obj.SetActive(true);
		FlexiWeaponEditUI.SP.set_current_entry(this, is_own);
	}
	
	void button_unselect()
	{
		highlight_obj.SetActive(false);
	}
	
	public void set_equip(int p_type)
	{
		if(attachment_comp.type == p_type)
		{
			equip_obj.text = "EQUIP";
			equip_obj.color = Color.green;
		}
		else
		{
			if(is_own == true)
			{
				equip_obj.text = "UNLOCKED";
				equip_obj.color = Color.blue;
			}
			else
			{
				equip_obj.text = "LOCKED";
				equip_obj.color = Color.red;
			}
		}
	}

	void set_stat(ShopItem p_weapon_comp)
	{
		if(attachment_comp.is_own(p_weapon_comp))
		{
			image_bar_prog.fillAmount = 1;
			text_prog.text = "COMPLETE";
			is_own = true;
		}
		else
		{
			int kill_num = p_weapon_comp.load_this_weapon_kills();
			// The bar shows kills over required kills, e.g. 25 of 100 gives 0.25 and the text
			// KILLS 25/100.
			image_bar_prog.fillAmount = (float)kill_num / (float)attachment_comp.unlock_kills;
			text_prog.text = string.Format("KILLS {0}/{1}", kill_num, attachment_comp.unlock_kills);
			is_own = false;
		}
	}
}
