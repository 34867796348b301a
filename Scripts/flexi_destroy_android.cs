using UnityEngine;

[System.Serializable]
public class flexi_destroy_android : MonoBehaviour {
	
	// Use this for initialization
	public virtual void Start () {
		// Removes this object as soon as it starts, on Android only.
		if (Application.platform == RuntimePlatform.Android) {
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
