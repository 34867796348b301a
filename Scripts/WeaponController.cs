// The game's WeaponController: on a camera weapon (vp_FPSCamera.m_Weapons), the models of the shop weapons it fires, each fitted with its scope.
using UnityEngine;

public class WeaponController : MonoBehaviour {

	// by the weapon's ShopItem.change_weapon_index
	public FlexiWeaponSkin[] weapon_skins;

	// Fits the weapon's model with the scope chosen in the weapon edit screen.
	public void set_scope_info(int p_change_weapon_index, int p_scope_type) {
		weapon_skins[p_change_weapon_index].set_scope(p_scope_type);
	}
}
