// The game's flexi_camera_ray_cs: on the first-person camera, casts the ray to the block in view and keeps the block cursor (FlexiGameController.cursor_cube_obj) on the cell a block would go to.
using UnityEngine;

public class flexi_camera_ray_cs : MonoBehaviour {

	public static flexi_camera_ray_cs SP;

	public float ray_distance = 8f;
	// everything but Ignore Raycast (2), the player (8) and the dead (18)
	public LayerMask ray_mask = ~((1 << 2) | (1 << 8) | (1 << 18));

	bool is_show_cursor;

	void Awake() {
		SP = this;
		// In edit mode the cursor always shows; in play only for block 104 (vp_FPSPlayer).
		is_show_cursor = FmStatSharp.is_edit_mode;
	}

	void Update() {
		GameObject cursor = FlexiGameController.SP.cursor_cube_obj;
		RaycastHit hit;
		if (!is_show_cursor || !Physics.Raycast(transform.position, transform.forward, out hit, ray_distance, ray_mask)) {
			cursor.SetActive(false);
			return;
		}
		// The cell in front of the face hit; edit mode's creative tool replaces the block hit.
		float side = (FmStatSharp.is_edit_mode && FmStatSharp.block_mode == 1) ? -0.5f : 0.5f;
		// Block indices are one above world coordinates, so the cell's centre is 0.5 below its index.
		cursor.transform.position = MyWorld.getCurrentBlockPos(hit.point + hit.normal * side) - new Vector3(0.5f, 0.5f, 0.5f);
		cursor.SetActive(true);
	}

	public void show_block_cursor() {
		is_show_cursor = true;
	}

	public void hide_block_cursor() {
		is_show_cursor = false;
	}
}
