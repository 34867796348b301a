using UnityEngine;

// should be attached to a mini map camera object
// set layer to visible on mini map
[System.Serializable]
public class flexi_mini_map : MonoBehaviour {

	// Use this for initialization
	public virtual void Start () {
		// Layer 9 is the layer this object has to be on to appear on the mini map.
		this.gameObject.layer = 9;
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}
}
