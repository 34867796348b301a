using UnityEngine;

public class FlexiGemShopUI : MonoBehaviour {
	/// <summary>
	/// Points to the most recently awakened instance. It is overwritten by each new one and not
	/// cleared on destroy.
	/// </summary>
	public static FlexiGemShopUI SP;
	public GameObject contents;

	void Awake () {
		SP = this;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
