// The game's WeaponSwitcher: on the first-person camera, shows the held weapon's hand model (its skin) with its fitted scope.
using UnityEngine;

public class WeaponSwitcher : MonoBehaviour {

	public static WeaponSwitcher SP;

	// hand models by skin index (ShopItem.get_player_obj_index [1]); 0 holds blocks and plain tools
	public GameObject[] weapon_skins;

	void Awake() {
		SP = this;
	}

	// p_scope_index: the scope type fitted (-1 none)
	public void setWeaponSkin(int p_skin_index, int p_scope_index) {
		for (int i = 0; i < weapon_skins.Length; i++) {
			weapon_skins[i].SetActive(i == p_skin_index);
		}
		FlexiWeaponSkin skin_comp = weapon_skins[p_skin_index].GetComponent<FlexiWeaponSkin>();
		if (skin_comp != null) {
			skin_comp.set_scope(p_scope_index);
		}
	}
}
