/*
 * One selectable adventure-map entry in a list. set_info fills its title, update time and
 * screenshot. button_select first clears the highlight on all sibling entries, then highlights
 * itself and hands itself to the menu controller as the current map.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[System.Serializable]
public class entry_adv_map : MonoBehaviour
{
	public GameObject controller_obj;
	public Text title_obj;
	public GameObject highlight_obj;
	public RawImage screen_image;
	
	public string header_file_name;
	public string dir_name;
	public Text updated_time_text;

	
	public entry_adv_map()
	{
	}

	public virtual void  Start()
	{
		// Falls back to MenuController when no _controller object exists, because button_select
		// needs one of them.
		controller_obj = GameObject.Find( "_controller" );
		if ( controller_obj == null ) {
			controller_obj = GameObject.Find( "MenuController" );
		}
	}
	
	public virtual void  set_info( string p_title, string p_header_file, string p_dir_name, string p_update_time )
	{
		title_obj.text = p_title;
		header_file_name = p_header_file;
		dir_name = p_dir_name;
		
		updated_time_text.text = "UPDATED : " + p_update_time;

		Texture2D tex = new Texture2D( 0, 0 );

		// If screenshot.png is missing, the method returns here and screen_image keeps whatever
		// texture it had.
		if ( System.IO.File.Exists(FlexiDataManager.get_file_name(p_dir_name + "/screenshot.png")) == false ) {
			return;
		}
		// LoadImage decodes the PNG bytes and resizes the 0x0 texture to the image's own size.
		tex.LoadImage( flexi_file_util.LoadBytes( FlexiDataManager.get_file_name(p_dir_name+"/screenshot.png") ) );

		screen_image.texture = tex;
	}


	public virtual void  button_select()
	{
		GameObject parent = transform.parent.gameObject;
		// The parent's unselect_all also reaches this entry, so the highlight has to be switched
		// on after it, not before.
		parent.SendMessage( "unselect_all" );
		highlight_obj.SetActive( true );
		controller_obj.SendMessage( "set_cur_adv_map_data", this );
	}

	public virtual void  button_unselect()
	{
		highlight_obj.SetActive( false );
	}
	
	
	public virtual void  Main()
	{
	}
}
