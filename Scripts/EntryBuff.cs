/*
 * Shows or hides one buff icon; with is_auto_fade set, it hides itself disp_duration seconds after
 * activate_buff.
 */
using UnityEngine;

public class EntryBuff : MonoBehaviour {

    public bool is_auto_fade;
    public float disp_duration = 3.0f;

    private float disp_time;
    
	void Start () {

	}
	
    void Update()
    {
        if(is_auto_fade && disp_time > 0)
        {
            disp_time -= Time.deltaTime;
            if (disp_time <= 0) deactivate_buff();
        }
    }

    public void activate_buff()
    {
        gameObject.SetActive(true);
        // Activating again restarts the countdown, so a repeated buff stays visible longer.
        if (is_auto_fade) disp_time = disp_duration;
    }

    public void deactivate_buff()
    {
        gameObject.SetActive(false);
        if (is_auto_fade) disp_time = 0;
    }
}
