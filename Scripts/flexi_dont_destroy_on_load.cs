using UnityEngine;

// common script for under Transform(Root) object
[System.Serializable]
public class flexi_dont_destroy_on_load : MonoBehaviour {
	
	public virtual void Awake () {
		// Keeps this object, and the children under it, alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
}
