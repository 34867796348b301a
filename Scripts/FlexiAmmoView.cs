/*
 * Holds the ammo text labels and exposes the last awakened instance through the static SP.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiAmmoView : MonoBehaviour {

	public Text ammo_label;
	public Text max_ammo_label;
	public Text stock_ammo_label;
	
	public static FlexiAmmoView SP;
	
	void Awake()
	{
		SP = this;
	}
}
