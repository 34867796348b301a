using UnityEngine;

[System.Serializable]
public class CameraScript : MonoBehaviour {
	public GameObject hero;
	public object hs;
	// Use this for initialization
	public virtual void Start () {
		// Requires an object named "HeroCube" in the scene, otherwise GetComponent fails.
		hero = GameObject.Find("HeroCube");
		hs = hero.GetComponent("HeroScript");
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
}
