/*
 * Shows reward pop-ups and, for gems, also banks the reward. Awake publishes the instance in the
 * static SP. Each get_ method calls its matching disp_ method, which spawns one message under
 * contents_reward, and then plays sound effect 6 if FlexiSeManager.SP exists. Only get_gems
 * changes saved data: it adds to FlexiDataManager.data_total_gems, writes and saves the total,
 * then refreshes the shop's gem label when the shop exists.
 */
using UnityEngine;

/// <summary>
/// 報酬メッセージ管理用のクラス 
/// </summary>
public class FlexiGetItemsManager : MonoBehaviour {
	// シングルトン用
	public static FlexiGetItemsManager SP;

	public GameObject contents_reward;

	private void Awake()
	{
		SP = this;
	}

	// call only server
	public void get_gems(int p_gems, string p_reason)
	{
		// A zero amount returns before anything is saved, shown or played. Any other value,
		// negative ones included, is added as given.
		if(p_gems == 0)
			return;

		// The total is added, written and saved before the message is spawned, so it is already
		// stored if the display step throws. For example, 100 gems plus 25 writes 125.
		FlexiDataManager.data_total_gems = FlexiDataManager.data_total_gems + p_gems;
		FlexiDataManager.write_data("data_total_gems", (int)FlexiDataManager.data_total_gems);
		FlexiDataManager.exec_save_data();
		disp_reward_gems_message(p_gems, p_reason);

		if(FlexiItemShopUI.SP != null)
		{
			FlexiItemShopUI.SP.refresh_current_gem();
		}

		if(FlexiSeManager.SP != null)
		{
			FlexiSeManager.SP.play_se(6);
		}
	}

	public void disp_reward_gems_message(int p_gems, string p_reason)
	{
		ammo_message_cs comp = spawn_reward_message();
		comp.set_gems_info(p_gems, p_reason);
	}

	public void get_item(string p_item_cd, string p_reason)
	{
		disp_reward_item_message(p_item_cd, p_reason);

		if(FlexiSeManager.SP != null)
		{
			FlexiSeManager.SP.play_se(6);
		}
	}

	public void disp_reward_item_message(string p_item_cd, string p_reason)
	{
		ammo_message_cs comp = spawn_reward_message();
		comp.set_item_info(p_item_cd, p_reason);
	}


	public void get_item_custom(string p_item_cd, string p_main, string p_reason)
	{
		disp_custom_item_message(p_item_cd, p_main, p_reason);

		if(FlexiSeManager.SP != null)
		{
			FlexiSeManager.SP.play_se(6);
		}
	}

	public void disp_custom_item_message(string p_item_cd, string p_main, string p_reason)
	{
		ammo_message_cs comp = spawn_reward_message();
		comp.set_item_info(p_item_cd, p_main, p_reason);
	}


	public void get_drop_rate(int p_uprate, string p_reason)
	{
		disp_drop_rate_message(p_uprate, p_reason);

		if(FlexiSeManager.SP != null)
		{
			FlexiSeManager.SP.play_se(6);
		}
	}

	public void disp_drop_rate_message(int p_uprate, string p_reason)
	{
		ammo_message_cs comp = spawn_reward_message();
		comp.set_ammo_drop_rate_info(p_uprate, p_reason);
	}

	private ammo_message_cs spawn_reward_message()
	{
		GameObject msg_prefab = (GameObject)flexi_prefab_manager.SP.gui_prefabs[6];

		// The copy is placed at contents_reward's position and parented through transform.parent,
		// which keeps that world position. The 0.7 scale is set after parenting, so it is relative
		// to contents_reward.
		GameObject obj = Instantiate(msg_prefab, contents_reward.transform.position, Quaternion.identity) as GameObject;
		obj.transform.parent = contents_reward.transform;
		obj.transform.localScale = new Vector3(0.7f,0.7f,0.7f);

		ammo_message_cs comp = obj.GetComponent<ammo_message_cs>();

		return comp;
	}
}
