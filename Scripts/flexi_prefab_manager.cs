// The game's flexi_prefab_manager: the scene's table of prefabs, sounds and icons that the game indexes; the scene fills its arrays.
using UnityEngine;

public class flexi_prefab_manager : MonoBehaviour {

	public static flexi_prefab_manager SP;

	// [0] chunk, [1] item chunk, [2] water chunk, [5] chunk with shadows, [6] block vehicle
	public GameObject[] block_prefabs;
	// [0] explosion, [1] block debris (bk_debri_cs), [3] titan spawn, [4] burning, [6] bullet line
	// (LineRenderer), [7] zombie spawn, [8] projectile impact, [10] hit spark
	public GameObject[] effect_prefabs;
	// [0] spawn marker, [1] block 205, [2] block 204, [3] sentry gun, [4] satellite, [6] soldier
	// preview, [7] oil drum, [8] titan-call item, [9] ammo, [11] health pack, [14] block 170,
	// [18] plan marker, [19] satellite spawn, [20] enemy airship gun, [21] control point
	public GameObject[] object_prefabs;
	// rockets, grenades, enemy fire and the zombies' attack effects
	public GameObject[] enemy_bullets;
	// by zombie type
	public GameObject[] zombie_prefabs;
	// by titan type (TitanController.TYPE_*)
	public GameObject[] titan_prefabs;
	// third-person weapon models (ShopItem.third_skin_index)
	public GameObject[] weapon_prefabs;
	// scope attachments by scope type
	public GameObject[] weapon_attachment_prefabs;
	// [6] reward message (ammo_message_cs), [7]-[13] option screen entries (FlexiComUI)
	public GameObject[] gui_prefabs;
	public AudioClip[] sounds;
	// [0] locked, [1] unlocked, [6]-[11] gems
	public Sprite[] common_icons;
	public Sprite[] attachment_icons;

	void Awake() {
		SP = this;
	}

	public static GameObject get_prefab_by_titan_type(int p_titan_type) {
		return SP.titan_prefabs[p_titan_type];
	}
}
