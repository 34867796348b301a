/*
 * Fills a UI image by one unit per second of frame time, resetting fill when enabled or disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlexiProggressCircle : MonoBehaviour {

    public Image circle;

    private float prog;

    void Update()
    {
        prog += Time.deltaTime * 1;
        circle.fillAmount = prog;
    }

    void OnDisable()
    {
        prog = 0;
        circle.fillAmount = prog;
    }

    void OnEnable()
    {
        prog = 0;
    }
}
