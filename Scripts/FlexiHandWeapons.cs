/*
 * Skins the first-person hand meshes. Awake publishes the instance as SP. Start applies the saved
 * skin and, on the server only, asks FlexiMineController to check team skins. Each change_skin
 * variant resolves a skin array and passes it to apply_hand_skin.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class FlexiHandWeapons : MonoBehaviour {
	public static FlexiHandWeapons SP;
	public GameObject[] hand_skin_objs;

	void Awake() {
		SP = this;
	}
	void Start () {
		change_skin();

		if(FlexiNetworkManager.is_server())
		{
			FlexiMineController.SP.check_player_team_skin();
		}
	}

	public void change_skin()
	{
		apply_hand_skin(ShopItem.GetSkinInd());
	}

	public void change_skin(string p_item_name)
	{
		apply_hand_skin(ShopItem.GetSkinInd(p_item_name));
	}

	// call by rank up sys
	public void change_skin_by_current_val()
	{
		apply_hand_skin(FmStatSharp.player_skin_ind);
	}

	public void apply_hand_skin(int[] skin_index){
		for (int i = 0; i < hand_skin_objs.Length; i++)
		{
			if(hand_skin_objs[i])
			{
				SkinnedMeshRenderer skin = hand_skin_objs[i].GetComponent<SkinnedMeshRenderer>();
				// Only element 3 of the array picks the material, and null slots in hand_skin_objs
				// are skipped.
				skin.sharedMaterial = flexi_material_manager.SP.chara_skins[skin_index[3]];
			}
		}
	}
}
