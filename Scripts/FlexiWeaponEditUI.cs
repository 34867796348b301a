/*
 * Runs the weapon scope-editing window. open_win adds one list entry for each scope the weapon
 * offers, shows a 3D preview of the weapon and applies the saved scope to it. Entries report the
 * player's choice through set_current_entry. mount_current_entry saves that scope under the
 * weapon's name plus "_scope", updates the live player weapon when a player exists, and applies it
 * again. close_win destroys the preview and the entries and then hides the window, so the next
 * open starts from an empty list.
 */
using UnityEngine;

public class FlexiWeaponEditUI : MonoBehaviour
{
	public static FlexiWeaponEditUI SP;

	private int current_weapon_type;

	private ShopItem current_weapon_comp;

	private entry_attachment current_selected_entry;

	public GameObject contents_scope;

	public GameObject entry_attachment_prefab;

	private FlexiWeaponSkin wepon_skin_comp;

	private bool current_item_own;

	private void Awake() {
		SP = this;
	}

	public void open_win(int p_weapon_type) {
		open_win(p_weapon_type, null);
	}

	/// <summary>
	/// A given p_preview_obj is reused as the preview. Otherwise the weapon prefab chosen by
	/// third_skin_index is spawned under preview_obj_pos with a fixed tilt and a scale of 22.
	/// </summary>
	public void open_win(int p_weapon_type, GameObject p_preview_obj) {
		FlexiTransition.SP.fade_in();
		current_weapon_type = p_weapon_type;
		base.gameObject.SetActive(true);
		current_weapon_comp = ShopItem.GetWeaponFromIconId(current_weapon_type);
		foreach (int scope in current_weapon_comp.scopes) {
			set_entry_and_info(scope, current_weapon_comp);
		}
		FlexiItemShopUI.SP.preview_parent.SetActive(true);
		if (p_preview_obj == null) {
			GameObject gameObject = Object.Instantiate(flexi_prefab_manager.SP.weapon_prefabs[current_weapon_comp.third_skin_index],
				FlexiItemShopUI.SP.preview_obj_pos.position, Quaternion.identity);
			gameObject.transform.parent = FlexiItemShopUI.SP.preview_obj_pos;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.Euler(-45f, 90f, -90f);
			gameObject.transform.localScale = new Vector3(22f, 22f, 22f);
			FlexiItemShopUI.SP.current_preview_obj = gameObject;
		} else {
			FlexiItemShopUI.SP.current_preview_obj = p_preview_obj;
		}
		// The skin component is searched for among the preview's children. If none is found,
		// apply_scope_skin skips the model change but still updates the entries and the player.
		wepon_skin_comp = FlexiItemShopUI.SP.current_preview_obj.GetComponentInChildren<FlexiWeaponSkin>();
		apply_scope_skin();
	}

	public void close_win() {
		FlexiTransition.SP.fade_in();
		if (FlexiItemShopUI.SP.current_preview_obj) {
			Object.Destroy(FlexiItemShopUI.SP.current_preview_obj);
		}
		FlexiItemShopUI.SP.preview_parent.SetActive(false);
		clear_lines();
		base.gameObject.SetActive(false);
	}

	public void clear_lines() {
		foreach (Transform item in contents_scope.transform) {
			Object.Destroy(item.gameObject);
		}
	}

	public void set_current_entry(entry_attachment _entry, bool p_own) {
		current_selected_entry = _entry;
		current_item_own = p_own;
	}

	/// <summary>
	/// An unowned item only shows a dialog, and nothing is saved. set_current_entry must have been
	/// called first, because the selected entry is read here.
	/// </summary>
	public void mount_current_entry() {
		if (!current_item_own) {
			FlexiDialogManager.SP.yes_dialog.set_info_and_show("You don't have this item yet.", "OK", null, string.Empty);
			return;
		}
		// The key matches the one apply_scope_skin reads, so the saved choice is shown right
		// after.
		FlexiDataManager.write_data(current_weapon_comp.name + "_scope", current_selected_entry.attachment_comp.type);
		if (vp_FPSPlayer.SP != null) {
			GameObject hand_model_obj = ShopItem.get_hand_model_obj(current_weapon_comp.icon_id);
			WeaponController component = hand_model_obj.GetComponent<WeaponController>();
			component.set_scope_info(current_weapon_comp.change_weapon_index, current_selected_entry.attachment_comp.type);
		}
		apply_scope_skin();
		FlexiDataManager.exec_save_data();
	}

	public void apply_scope_skin() {
		// Reads the saved scope type, or the weapon's default scope when none is stored. It then
		// sends that type to the preview skin, to every list entry through set_equip, and to the
		// player's scope mesh.
		int num = FlexiDataManager.road_int(current_weapon_comp.name + "_scope", current_weapon_comp.get_default_scope());
		if (wepon_skin_comp) {
			wepon_skin_comp.set_scope(num);
		}
		contents_scope.BroadcastMessage("set_equip", num);
		if (vp_FPSPlayer.SP != null) {
			vp_FPSPlayer.SP.SetScopeMesh(current_weapon_type, num);
		}
	}

	public void set_entry_and_info(int p_type, ShopItem p_weapon_comp) {
		GameObject gameObject = set_entry(contents_scope, entry_attachment_prefab);
		entry_attachment component = gameObject.GetComponent<entry_attachment>();
		component.set_info(p_type, p_weapon_comp);
	}

	public GameObject set_entry(GameObject p_contents, GameObject p_entry_prefab) {
		GameObject gameObject = Object.Instantiate(p_entry_prefab, p_contents.transform.position, Quaternion.identity);
		// Passing false keeps the prefab's local layout under the list rather than its world
		// position.
		gameObject.transform.SetParent(p_contents.transform, false);
		return gameObject;
	}
}
