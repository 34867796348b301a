/*
 * Round-robin log display: each new message overwrites the next slot in a fixed array of entries,
 * and all the entries are hidden at Start.
 */
using UnityEngine;


public class FlexiTextLogs : MonoBehaviour {

	public EntryTextLog[] text_logs;
	int current_log_index;
	int max_log_index;
	
	void Start () {
		current_log_index = 0;
		max_log_index = text_logs.Length;

		clear_all_logs ();
	}

    public void add_log_with_duration(string p_text, float p_duration)
    {
        text_logs[current_log_index].set_info(p_text, p_duration);
        // After the last slot the index wraps to 0; with 4 slots, the fifth message reuses slot 0.
        inc_log_index();
    }

    public void add_log(string p_text)
    {
        text_logs[current_log_index].set_info(p_text);
        inc_log_index();
    }

	void inc_log_index()
	{
		if (current_log_index == max_log_index - 1) {
			current_log_index = 0;		
		} else {
			current_log_index ++;
		}
	}

	void clear_all_logs()
	{
		for(int i = 0; i < max_log_index; i ++){
			text_logs[i].gameObject.SetActive(false);	
		}
	}
}
