using UnityEngine;

[System.Serializable]
public class flexi_location_point : MonoBehaviour {
	/// <summary>
	/// Holds only data; id and name are set in the inspector.
	/// </summary>
	public int location_id;
	public string location_name;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
