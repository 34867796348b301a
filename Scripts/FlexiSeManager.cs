/*
 * Plays sound effects through this object's one AudioSource, either from the prefab manager's
 * shared sound list or from this component's menu_sounds.
 */
using UnityEngine;

/// <summary>
/// se をすべて管理する。
/// </summary>
public class FlexiSeManager : MonoBehaviour {

	public static FlexiSeManager SP;

    AudioSource audio_source_comp;
    public AudioClip[] menu_sounds;
	// Use this for initialization
    void Awake()
    {
        SP = this;
        audio_source_comp = GetComponent<AudioSource>();
    }

	void Start () {
	
	}

    // prefab_manager 使用
    public void play_se(int p_se_index)
    {
        audio_source_comp.clip = flexi_prefab_manager.SP.sounds[p_se_index];
        audio_source_comp.Play();
    }

    public static void play_menu_se(int p_se_index)
    {
        // Does nothing until some instance's Awake has set SP.
        if (SP == null) { return; }
        SP.audio_source_comp.clip = SP.menu_sounds[p_se_index];
        SP.audio_source_comp.Play();
    }
}
