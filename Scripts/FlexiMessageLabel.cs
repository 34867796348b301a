using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text label with a background image. Only the text is changed here.
/// </summary>
public class FlexiMessageLabel : MonoBehaviour
{
	public Image image_bg;
	public Text text_label;

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void set_text (string p_text)
	{
		text_label.text = p_text;
	}
}
