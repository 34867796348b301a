/*
 * Shows, hides or destroys an optional dot object, and shows it again each time this component is
 * enabled.
 */
using UnityEngine;

public class FlexiScopeController : MonoBehaviour {

	public GameObject dot_obj;

	void OnEnable () {
		if (dot_obj) {
			show_dot ();
		}
	}

	public void show_dot(){
		if (dot_obj) {
			dot_obj.SetActive (true);
		}
	}

	public void hide_dot(){
		if (dot_obj) {
			dot_obj.SetActive (false);
		}
	}

	public void remove_dot(){
		if (dot_obj) {
			Destroy (dot_obj);
		}
	}
}
