/*
 * The player-name entry scene. Start fills the input field with the saved name, or "Player" when
 * nothing is saved or the saved name is empty. set_name_and_go_next waits, saves the field, and
 * loads the scene stored in after_player_name_scene, or menu_home when that is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[System.Serializable]
public class hf_player_name_controller : MonoBehaviour
{

	public GameObject ugui_user_name_input;
	public InputField ugui_name_input_c;

	public hf_player_name_controller()
	{
	}

	public virtual void  Start()
	{
		string player_name = null;
		player_name = FlexiDataManager.road_string( "PlayerName", "Player" );
		if (player_name == string.Empty) {
			player_name = "Player";
		}
		ugui_user_name_input = GameObject.Find( "ugui_user_name_input" );
		// If the input object is not in the scene, ugui_name_input_c stays unset and
		// rename_player_name saves nothing.
		if ( ugui_user_name_input ) {
			ugui_name_input_c = (InputField)ugui_user_name_input.GetComponent( "InputField" );
			ugui_name_input_c.text = player_name;
		}
	}

   public virtual System.Collections.IEnumerator set_name_and_go_next()
   {
	  yield return new WaitForSeconds(0.4f);
   	  rename_player_name();   	  
   	  // This method leaves after_player_name_scene unchanged, so the stored value persists.
   	  if(FmStatSharp.after_player_name_scene != string.Empty) {
  		    Application.LoadLevel( FmStatSharp.after_player_name_scene );
      }
  	  else {
  	        Application.LoadLevel( "menu_home" ); 
        }
   
   }

   public virtual void  rename_player_name()
   {
      if ( ugui_user_name_input ) {
		        // An empty field is saved as it is; the menu controller then treats the name as
		        // unset and sends the player back to name entry.
		        FlexiDataManager.write_data( "PlayerName", ugui_name_input_c.text );
      }
   }

	public virtual void  Main()
	{
	}
}
