/*
 * A log line that shows text and, when given a duration, hides itself after that many seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntryTextLog : MonoBehaviour
{
    public Text text_comp;
    private float disp_time;

    void Start()
    {

    }
    
    void Update()
    {
        if(disp_time > 0)
        {
            disp_time -= Time.deltaTime;
            if(disp_time <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
    
    public void set_info(string p_text, float p_duration)
    {
        disp_time = p_duration;
        set_info(p_text);
    }

    /// <summary>
    /// This overload does not touch disp_time: a countdown already running still hides the line,
    /// and without one the line stays visible.
    /// </summary>
    public void set_info(string p_text)
    {
        gameObject.SetActive(false);

        text_comp.text = p_text;
        // Moving to the last sibling puts the newest line after its parent's other children.
        transform.SetAsLastSibling();

        gameObject.SetActive(true);
    }
}
