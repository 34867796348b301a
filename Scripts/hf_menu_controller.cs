/*
 * Scene navigation for the menus. Each goto_ or back_ method plays menu sound 0, most wait a short
 * delay, and then a scene is loaded. FmStatSharp holds the shared state: pre_scene_name records
 * where settings, the store or stats were opened from so the back methods can return there, and
 * after_player_name_scene tells the name-entry scene where to continue. The methods that return
 * IEnumerator only act when run with StartCoroutine.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class hf_menu_controller : MonoBehaviour
{
   string playerName;

   public hf_menu_controller()
   {
   }

   public virtual void Start()
   {
       // The name is read only once, here, so a name saved later in this scene is not seen by the
       // lobby and multiplayer checks.
       playerName = FlexiDataManager.road_string( "PlayerName" );
   }

   public virtual System.Collections.IEnumerator goto_menu_home()
   {
      Debug.Log("goto_menu_home");
      
      FlexiNetworkManager.shutdown_network();
      FlexiSeManager.play_menu_se(0);
      yield return new WaitForSeconds(0.1f);
      
      // A dedicated-server build returns to its own menu scene instead of menu_home.
      if(FmStatSharp.is_dedicated) {
          Application.LoadLevel("menu_dedicated_server");
      }
      else {
          Application.LoadLevel("menu_home");
      }
   }

   public virtual System.Collections.IEnumerator goto_menu_lobby()
   {
        FlexiSeManager.play_menu_se(0);
        yield return new WaitForSeconds(0.2f);
        
        // An empty name or the default "Player" sends the player to name entry first, and
        // after_player_name_scene makes that scene continue on to menu_lobby.
        if( (playerName == string.Empty)
        ||  (playerName == "Player") ) {
            FmStatSharp.after_player_name_scene = "menu_lobby";
            Application.LoadLevel("menu_player_name"); 
        }
        else {        
            Application.LoadLevel("menu_lobby"); 
        }
   }

   public virtual System.Collections.IEnumerator goto_menu_stage_select()
   {
      FlexiNetworkManager.shutdown_network();
      FlexiSeManager.play_menu_se(0);
      yield return new WaitForSeconds(0.2f);
      Application.LoadLevel("menu_map");
   }

   public virtual System.Collections.IEnumerator goto_menu_dead_survival_mode()
   {
      FlexiSeManager.play_menu_se(0);
      yield return new WaitForSeconds(0.2f);
      Application.LoadLevel("menu_stage_select");
   }

   public virtual System.Collections.IEnumerator goto_menu_adventure()
   {
      FlexiSeManager.play_menu_se(0);
      yield return new WaitForSeconds(0.2f);
      Application.LoadLevel("ugui_adventure");
   }

   public virtual System.Collections.IEnumerator goto_menu_mapedit()
   {
      FlexiSeManager.play_menu_se(0);
      yield return new WaitForSeconds(0.2f);
      Application.LoadLevel("fm_file_menu");
   }

   public virtual System.Collections.IEnumerator goto_multiplayer_menu()
   {       
        FlexiSeManager.play_menu_se(0);
        
        // In builds flagged as having no multiplayer, a notice dialog is shown and the coroutine
        // ends without changing scene.
        if(FmStatSharp.is_no_multiplayer_release) {
            FlexiDialogManager.SP.yes_dialog.set_info_and_show("UNDER CONSTRUCTION!\n"
                    + "\n"
                    + "The multiplayer mode will be added in a later update."
                    , "OK", null, "" );
            yield break;
        }
        
        yield return new WaitForSeconds(0.2f);
        
        if( (playerName == string.Empty)
        ||  (playerName == "Player") ) {
            FmStatSharp.after_player_name_scene = "multiplayer_menu";
            Application.LoadLevel("menu_player_name"); 
        }
        else {        
            Application.LoadLevel("multiplayer_menu"); 
        }
   }

   public virtual System.Collections.IEnumerator push_retry_button()
   {
      // Local games restart from map selection, while networked games go through goto_menu_lobby,
      // including its player-name check.
      if(FmStatSharp.is_local_game) {
         FlexiSeManager.play_menu_se(0);
         yield return new WaitForSeconds(0.2f);
         Application.LoadLevel("menu_map");
      }
      else {       
         StartCoroutine( goto_menu_lobby() );
      }
   }

   public virtual void  goto_setting()
   {
      FlexiSeManager.play_menu_se(0);
      // Coming from flexi_cinput, pre_scene_name is left as it was, so backing out of settings
      // after key setup still returns to the scene that settings were first opened from.
      if ( Application.loadedLevelName != "flexi_cinput" ) {
		    FmStatSharp.pre_scene_name = Application.loadedLevelName;
      }   
      Application.LoadLevel("menu_setting"); 
   }

   public virtual void  goto_cinput()
   {
       FlexiSeManager.play_menu_se(0);
	   Application.LoadLevel("flexi_cinput");
   }

   public virtual System.Collections.IEnumerator back_from_setting()
   {
      FlexiSeManager.play_menu_se(0);
	  yield return new WaitForSeconds(0.1f);
      // An empty pre_scene_name means no origin was recorded, so menu_home is used instead.
      if ( FmStatSharp.pre_scene_name != string.Empty ) {
		   Application.LoadLevel( FmStatSharp.pre_scene_name );
      }   
      else {
          Application.LoadLevel("menu_home");
      }
   }
   
   public virtual void  goto_store()
   {
       FlexiSeManager.play_menu_se(0);
       // Recorded every time, unlike goto_setting, so back_from_store returns to whichever scene
       // opened the store.
       FmStatSharp.pre_scene_name = Application.loadedLevelName;
       Application.LoadLevel("menu_store"); 
   }
   
   public virtual void  goto_stats()
   {
       FlexiSeManager.play_menu_se(0);
       FmStatSharp.pre_scene_name = Application.loadedLevelName;
       Application.LoadLevel("ugui_stats"); 
   }
   
   /// <summary>
   /// Unlike the store and settings returns, this loads the scene at once with no delay;
   /// pre_scene_name is not cleared, so it stays set for later back calls.
   /// </summary>
   public virtual void  back_from_stats()
   {
      FlexiSeManager.play_menu_se(0);
      if ( FmStatSharp.pre_scene_name != string.Empty ) {
		   Application.LoadLevel( FmStatSharp.pre_scene_name );
      }   
      else {
          Application.LoadLevel("menu_home");
      }
   }
   
   public virtual System.Collections.IEnumerator back_from_store()
   {
       FlexiSeManager.play_menu_se(0);
	   yield return new WaitForSeconds(0.1f);
       if ( FmStatSharp.pre_scene_name != string.Empty ) {
		   Application.LoadLevel( FmStatSharp.pre_scene_name );
       }   
       else {
           Application.LoadLevel("menu_home");
       }  
   }
   
   public virtual void OpenFapps()
   {
       FlexiSeManager.play_menu_se(0);
		// Android opens a platform-specific address, and every other platform opens the general
		// one.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL(/*官網網址*/"http://apps.vendor.example/android");
		} else {
			Application.OpenURL(/*官網網址*/"http://apps.vendor.example");
		}
   }

   public virtual void Main()
   {
   }
}
