/*
 * Upgrade row that shows an effect and a gem cost, tinted yellow when the player holds enough
 * gems. A press opens a confirm dialog and passes it this object and the name exec_upgrade.
 * exec_upgrade then calls the FlexiItemStatsWin purchase that matches upgrade_type.
 */
using UnityEngine;
using UnityEngine.UI;

public class entry_item_upgrade : MonoBehaviour {

	public Text					text_effect;
	public Text					text_cost;
	public ShopItem				item_comp;
	public string				upgrade_type;

	private int					cost;

	public void set_info(ShopItem p_comp, string p_effect, int p_cost)
	{
		set_info("" , p_comp, p_effect, p_cost);
	}

	public void set_info(string p_upgrade_type, ShopItem p_comp, string p_effect, int p_cost)
	{
		cost = p_cost;
		upgrade_type = p_upgrade_type;
		item_comp = p_comp;
		text_effect.text = p_effect;
		// A cost of -1 shows no price and always gets the grey style.
		if(p_cost != -1)
		{
			text_cost.text = p_cost.ToString() + "G";
		}
		else
		{
			text_cost.text = "";
		}

		Image img = GetComponent<Image>();

		if((int)FlexiDataManager.data_total_gems >= p_cost && p_cost != -1)
		{
			img.color = new Color(1 , 1, 0);
			text_effect.color = Color.black;
			text_cost.color = Color.black;
		}
		else
		{
			img.color = new Color(0.4f , 0.4f, 0.4f);
			text_effect.color = Color.white;
			text_cost.color = Color.white;
		}
	}

	public void push_button()
	{
		// The shorter set_info leaves upgrade_type empty, so such rows ignore presses.
		if(upgrade_type == "")
		{
			return;
		}
		if(cost > (int)FlexiDataManager.data_total_gems)
		{
			FlexiDialogManager.SP.yes_dialog.set_info_and_show("Need more gems!", "OK");
			return;
		}
		FlexiDialogManager.SP.yes_no_dialog.set_info_and_show("Are you sure you want to upgrade?" , "OK" , "CANCEL", gameObject, "exec_upgrade");
	}

	void exec_upgrade()
	{
		// Types other than damage, magsize and mags do nothing.
		if(upgrade_type == "damage")
		{
			FlexiItemStatsWin.SP.buy_damage(item_comp);
		}
		else if(upgrade_type == "magsize")
		{
			FlexiItemStatsWin.SP.buy_mag_size(item_comp);

		}
		else if(upgrade_type == "mags")
		{
			FlexiItemStatsWin.SP.buy_mags(item_comp);
		}
	}
	
}
