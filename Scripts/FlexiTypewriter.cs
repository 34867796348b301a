// The game's FlexiTypewriter: types the Text on its object out a few characters at a time while enabled (FlexiGeneralMes switches it).
using UnityEngine;
using UnityEngine.UI;

public class FlexiTypewriter : MonoBehaviour {

	public float chars_per_second = 30f;

	Text text_comp;
	string full_text = string.Empty;
	string shown_text;
	float typed;

	void Awake() {
		text_comp = GetComponent<Text>();
	}

	void Update() {
		// Text set by someone else (a new message) starts over from its first character.
		if (text_comp.text != shown_text) {
			full_text = text_comp.text;
			typed = 0f;
		}
		if (typed >= full_text.Length) {
			return;
		}
		typed += chars_per_second * Time.deltaTime;
		shown_text = full_text.Substring(0, Mathf.Min(full_text.Length, (int)typed));
		text_comp.text = shown_text;
	}

	void OnDisable() {
		// Switched off mid-way, the whole text shows.
		if (text_comp != null && text_comp.text == shown_text) {
			text_comp.text = full_text;
		}
		shown_text = null;
	}
}
