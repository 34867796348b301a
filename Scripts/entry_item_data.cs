/*
 * Shows a label, a value and a fill gauge in one row. The two-argument set_info empties the gauge
 * to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class entry_item_data : MonoBehaviour {

	public Text					text_label;
	public Text					text_value;
	public Image				image_gauge;
	
	public void set_info(string p_title, string p_value)
	{
		text_label.text = p_title;
		text_value.text = p_value;
		image_gauge.fillAmount = 0;
	}

	public void set_info(string p_title, string p_value, float p_gauge)
	{
		text_label.text = p_title;
		text_value.text = p_value;
		image_gauge.fillAmount = p_gauge;
	}

	public void set_gauge_color(Color p_color)
	{
		image_gauge.color = p_color;
	}
}
