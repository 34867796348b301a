/*
 * Plays the Animator's "fade_in" trigger when the object starts and again after each scene load,
 * and lets other scripts call it through SP.
 */
using UnityEngine;

public class FlexiTransition : MonoBehaviour
{
	public static FlexiTransition SP;
	private Animator anim_comp;
	private CanvasGroup canvas_comp;

	private void Awake() {
		SP = this;
		anim_comp = GetComponent<Animator>();
		canvas_comp = GetComponent<CanvasGroup>();
	}

	private void Start() {
		fade_in();
	}

	public void OnLevelWasLoaded() {
		fade_in();
	}

	public void fade_in() {
		anim_comp.SetTrigger("fade_in");
	}
}
