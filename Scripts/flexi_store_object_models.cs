using UnityEngine;

// manage to enable one object and disable other siblings
[System.Serializable]
public class flexi_store_object_models : MonoBehaviour {
	public GameObject[] model_objs;
	
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	/*
	 * data -> weapon models
	 * 
	 */
	public virtual void hide_all_objs () {
		foreach(GameObject cur_obj in model_objs) {
			cur_obj.SetActive(false);
		}
	}

	/// <summary>
	/// p_index must be a valid index into model_objs; all others are hidden first.
	/// </summary>
	public virtual void show_obj (int p_index) {
		hide_all_objs();
		model_objs[p_index].SetActive(true);
	}
}
