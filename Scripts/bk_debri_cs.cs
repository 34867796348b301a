/*
 * Spawns particle effects for a block type at this object's position, then destroys the object.
 * Outside mobile, up to two particles from particle_prefab come first. The switch then adds one
 * more from particle_prefab or item_particle_prefab, chosen by type.
 */
using UnityEngine;

public class bk_debri_cs : MonoBehaviour {
	public GameObject particle_prefab; 		
	public GameObject item_particle_prefab; 		
						
	public GameObject item_box_prefab;		
	public GameObject item_shield_prefab;		
	public GameObject item_speed_prefab;				
		
	public void gene_debris(int type) {
		
		if (!FmStatSharp.isMobile) {
			// Runs twice (ii = 0, 1). Types 121, 199, 205, 212, 213, 204 and 0 spawn nothing in
			// this loop.
			for (float ii = 0; ii < 2; ii++) {
				if (type == 121 || type == 199 || type == 205 || type == 212) {
					continue;	
				}
				
				if (type != 213 && type != 204 && type != 0) {
					GameObject obj = (GameObject)Object.Instantiate(particle_prefab, transform.position, Quaternion.identity);
					uv_texture_cs uv = obj.GetComponent<uv_texture_cs>();
					uv.set_uv(type);
				}
			}			
		}
		
		// Edit mode returns before Destroy, so the object stays in the scene.
		if (FmStatSharp.is_edit_mode) {
			return;
		}
		
		switch (type) {
			case 121:
			case 199:
			case 205:
			case 212:
			case 213:
			case 110:
			case 204:
				break;
			case 99:
			case 256:
			{
				GameObject obj = (GameObject)Object.Instantiate(particle_prefab, transform.position, Quaternion.identity);
				uv_texture_cs uv = obj.GetComponent<uv_texture_cs>();
				uv.set_uv(type);
			}
				break;
			// Type 0 lands here, so it still gets an item particle.
			default:
			{
				GameObject obj = (GameObject)Object.Instantiate(item_particle_prefab, transform.position, Quaternion.identity);
				uv_texture_cs uv = obj.GetComponent<uv_texture_cs>();
				uv.set_uv(type);				
			}
				break;
		}

		Destroy(gameObject);	
	}
}
