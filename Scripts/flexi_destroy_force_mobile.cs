using UnityEngine;

[System.Serializable]
public class flexi_destroy_force_mobile : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
		// Removes mobile controls when the force-hide flag is set.
		if(FmStatSharp.force_hide_mobile_ctrl) {
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
