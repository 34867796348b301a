/*
 * Shows one shop item row with its name, price, icon and an ownership or equip label, looked up by
 * item name. Head and cloak items show EQUIP only when they match the stored equipment choice, and
 * in that case they also select themselves. When they are owned but not chosen they show INVENTRY.
 * Other items show EQUIP whenever they are owned. button_select clears the highlights on sibling
 * rows through the parent and reports this row to FlexiItemShopUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class entry_shop_item : MonoBehaviour {
	
	public Text					title_obj;
	public Text					price_obj;
	public Text					equip_obj;
	public GameObject			highlight_obj;
	public Image				image_icon;
	public Image				image_bg;
	public ShopItem				item_comp;
	public bool					is_equiped;

	public void set_info(string p_name)
	{
		item_comp = ShopItem.GetShopItem(p_name);
		refresh();
	}
	
	void button_select()
	{
		transform.parent.gameObject.SendMessage("unselect_all");
		highlight_obj.SetActive(true);
		FlexiItemShopUI.SP.set_current_entry(this);
	}

	void button_unselect()
	{
		highlight_obj.SetActive(false);
	}

	void set_equip()
	{
		is_equiped = true;
		equip_obj.text = "EQUIP";
		image_bg.color = Color.yellow;
	}

	void remove_equip(string p_disp_text)
	{
		is_equiped = false;
		equip_obj.text = p_disp_text;
		image_bg.color = new Color(0.8f , 0.8f , 0.8f);
	}

	public void refresh()
	{
		title_obj.text = item_comp.show_name;
		price_obj.text = item_comp.get_price_text();
		equip_obj.text = "";
		if(item_comp.icon_id == FlexiImpactPrefabManager.STORE_TYPE_CLOACK)
		{
			// cloakの場合はmaterialの色をicon colorに反映させる.
			Material item_mat = item_comp.get_item_material();
			if(item_mat)
			{
				image_icon.color = item_mat.color;
			}
		}

		image_icon.sprite = item_comp.get_item_sprite();

		// item slotか否か
		if(item_comp.icon_id == FlexiImpactPrefabManager.STORE_TYPE_HEAD || item_comp.icon_id == FlexiImpactPrefabManager.STORE_TYPE_CLOACK)
		{
			if(item_comp.is_own_this())
			{
				if(item_comp.icon_id == FlexiImpactPrefabManager.STORE_TYPE_HEAD && FlexiDataManager.road_string("data_head_equipment") == item_comp.name)
				{
					set_equip();
					// Selecting here makes the equipped item the current entry whenever the list
					// is refreshed.
					button_select();
				}
				else if(item_comp.icon_id == FlexiImpactPrefabManager.STORE_TYPE_CLOACK && FlexiDataManager.road_string("data_cloak_equipment") == item_comp.name)
				{
					set_equip();
					button_select();
				}
				else
				{
					remove_equip("INVENTRY");
				}
			}
			else
			{
				// Unowned items get an empty label and the grey background.
				remove_equip("");
			}
		}
		else
		{
			if(item_comp.is_own_this())
			{
				set_equip();
			}
			else
			{
				remove_equip("");
			}
		}
	}
}
