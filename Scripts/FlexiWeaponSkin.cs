/*
 * Fits a scope attachment onto a weapon model and swaps the weapon's mesh to match. set_scope
 * destroys the previous attachment, spawns the prefab for the new type at that type's mount point,
 * and picks a mesh through mesh_indices. A type of -1 means no scope. The dot methods forward
 * messages to the current attachment, which may ignore them.
 */
using UnityEngine;

public class FlexiWeaponSkin : MonoBehaviour
{
	public MeshFilter self_mesh_filter;

	public Transform[] attachment_pos;

	public int[] mesh_indices;

	public Mesh[] meshes;

	private GameObject current_scope_obj;

	public int current_scope_type = -1;

	public void refresh_scope() {
		set_scope(current_scope_type);
	}

	public void set_scope(int p_type) {
		current_scope_type = p_type;
		set_scope(p_type, false);
	}

	public void set_scope(int p_type, bool is_third) {
		// A type past the end of attachment_pos leaves the current attachment in place, but the
		// mesh is still updated below.
		if (attachment_pos.Length > p_type) {
			if (current_scope_obj != null) {
				Object.Destroy(current_scope_obj);
			}
			if (p_type != -1) {
				GameObject gameObject = Object.Instantiate(flexi_prefab_manager.SP.weapon_attachment_prefabs[p_type], base.transform.position,
					base.transform.rotation);
				gameObject.transform.parent = base.transform;
				gameObject.transform.position = attachment_pos[p_type].position;
				gameObject.transform.rotation = attachment_pos[p_type].rotation;
				gameObject.transform.localScale = attachment_pos[p_type].localScale;
				current_scope_obj = gameObject;
				// For third-person copies the dot is removed right after spawning.
				if (is_third) {
					remove_dot();
				}
			} else {
				current_scope_obj = null;
			}
		}
		int num;
		// No scope, or a type with no mesh_indices entry, uses mesh 0. For example, with
		// mesh_indices {0,2}, type 1 selects meshes[2].
		if (p_type == -1) {
			num = 0;
		} else if (mesh_indices.Length > p_type) {
			num = mesh_indices[p_type];
		} else {
			num = 0;
		}
		if (self_mesh_filter != null && meshes.Length > num) {
			self_mesh_filter.mesh = meshes[num];
		}
	}

	public void show_dot() {
		if (current_scope_obj != null) {
			current_scope_obj.SendMessage("show_dot", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void hide_dot() {
		if (current_scope_obj != null) {
			current_scope_obj.SendMessage("hide_dot", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void remove_dot() {
		if (current_scope_obj != null) {
			current_scope_obj.SendMessage("remove_dot", SendMessageOptions.DontRequireReceiver);
		}
	}
}
