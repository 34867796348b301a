/*
 * On wake, instantiates the audio prefab unless an already cloned copy is found by name.
 */
using UnityEngine;

[System.Serializable]
public class flexi_bgm_manager : MonoBehaviour {
	public GameObject audio_obj;

	public virtual void Awake () {
		GameObject cur_obj = GameObject.Find("menu_BGM_audio(Clone)");
		if(cur_obj == null){
			Instantiate(audio_obj);
		}
	}
}
