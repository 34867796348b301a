// The game's flexi_material_manager: the character skin materials and the block icon sprites (one per tile of the block texture).
using UnityEngine;

public class flexi_material_manager : MonoBehaviour {

	public static flexi_material_manager SP;

	// by block texture tile (flexi_block_util.block_uvs)
	public static Sprite[] icon_sprites;

	// the block icons in Resources, "<ICON_PATH><tile>"
	const string ICON_PATH = "block_icons/icon_";

	// skins by material index (FmStatSharp.player_skin_ind[3]); [7] is burnt
	public Material[] chara_skins;

	void Awake() {
		SP = this;
		cash_icon_sprites();
	}

	/// <summary>
	/// Loads the icon of every tile of the block texture (16 by 16 tiles).
	/// </summary>
	public static void cash_icon_sprites() {
		icon_sprites = new Sprite[flexi_block_util.TEXTURE_WI * flexi_block_util.TEXTURE_WI];
		for (int i = 0; i < icon_sprites.Length; i++) {
			icon_sprites[i] = Resources.Load<Sprite>(ICON_PATH + i.ToString());
		}
	}
}
