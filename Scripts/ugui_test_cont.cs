/*
 * Test UI controller: at start it loads the Sprites under the terrain_rep resources path and adds
 * five map entry prefabs under the container, and each flexi_click shows the passed string and
 * advances to the next sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;

[System.Serializable]
public class ugui_test_cont : MonoBehaviour {
	public Text text_obj;
	public Image image_1_obj;
	public Image image_2_obj;

	public GameObject contents_map;
	public GameObject entry_map_prefab;
 
	private int sprite_num = 0;
	public UnityScript.Lang.Array _sprite;

	// Use this for initialization
	public virtual void Start () {
		_sprite = (UnityScript.Lang.Array)Resources.LoadAll("terrain_rep", typeof(Sprite));


		GameObject entry;
		entry = (GameObject)MonoBehaviour.Instantiate(entry_map_prefab, contents_map.transform.position, Quaternion.identity);
		// SetParent with false keeps each entry's prefab local layout relative to the container.
		entry.transform.SetParent(contents_map.transform, false);
		entry = (GameObject)MonoBehaviour.Instantiate(entry_map_prefab, contents_map.transform.position, Quaternion.identity);
		entry.transform.SetParent(contents_map.transform, false);
		entry = (GameObject)MonoBehaviour.Instantiate(entry_map_prefab, contents_map.transform.position, Quaternion.identity);
		entry.transform.SetParent(contents_map.transform, false);
		entry = (GameObject)MonoBehaviour.Instantiate(entry_map_prefab, contents_map.transform.position, Quaternion.identity);
		entry.transform.SetParent(contents_map.transform, false);
		entry = (GameObject)MonoBehaviour.Instantiate(entry_map_prefab, contents_map.transform.position, Quaternion.identity);
		entry.transform.SetParent(contents_map.transform, false);

	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void flexi_click (string p_str) {
		Debug.Log("button clicked" + p_str);
		text_obj.text = p_str;

		// update image
		sprite_num++;
		// sprite_num is raised before use, so the first click shows the sprite at index 1, not 0.
		image_1_obj.sprite = (Sprite)_sprite[sprite_num];


	}
}
