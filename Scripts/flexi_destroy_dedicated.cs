using UnityEngine;

[System.Serializable]
public class flexi_destroy_dedicated : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
		// dedicated server
		if (FmStatSharp.is_dedicated) {
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
