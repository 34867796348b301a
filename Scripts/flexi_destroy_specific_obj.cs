/*
 * On wake, destroys the active object found with the configured name, if there is one.
 */
using UnityEngine;

[System.Serializable]
public class flexi_destroy_specific_obj : MonoBehaviour {
	public string destroy_obj_name;
	public virtual void Awake () {
		GameObject cur_obj = GameObject.Find(destroy_obj_name);
		if(cur_obj != null){
			Destroy(cur_obj);
		}
	}
}
