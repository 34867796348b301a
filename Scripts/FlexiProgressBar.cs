/*
 * Setters for a UI image's fill fraction and tint color, letting other code drive the gauge bar.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 하단 스크롤 미터바.
/// </summary>
public class FlexiProgressBar : MonoBehaviour {
    public Image gauge_bar;

    void Start () {
	}


    public void set_gauge(float p_value)
    {
        gauge_bar.fillAmount = p_value;
    }

    public void set_color(Color p_color)
    {
        gauge_bar.color = p_color;
    }
}
