/*
 * Configures the process as a dedicated server from command-line arguments and then loads the
 * multiplayer_menu scene. Start marks the build as dedicated, applies defaults and arguments in
 * exe_command_line_server, and mutes audio before the scene load. exe_command_line_server first
 * loads the stage for the current map index, selects the stage named test, caches the rule modes
 * and sets mode 1. It then walks the arguments, storing each recognised option in static fields of
 * FmStatSharp, FlexiMultiPlayerUtil, FlexiGameMode or MultiplayerMenuCs.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class hf_dedicated_server : MonoBehaviour
{
	public hf_dedicated_server()
	{
	}

	public virtual void Start()
	{
		FmStatSharp.is_dedicated = true;
		exe_command_line_server();
		AudioListener.volume = 0;
		Application.LoadLevel("multiplayer_menu");
	}

	public virtual void exe_command_line_server()
	{
		FlexiMineController.load_game_stage_from_map_index();
		GameStage gs = GameStage.GetGameStage("test");
		FmStatSharp.current_game_stage = gs;
		FlexiRuleGameMode.cache_rule_game_modes();
		FlexiGameMode.SetMultiplayerGameMode(false, 1);
		string[] args = Environment.GetCommandLineArgs();
		// Options that take a value read args[i + 1] and then step i past it, so -port 25000 sets
		// server_port to 25000 and the loop resumes after 25000; unrecognised arguments are logged
		// and skipped.
		for (int i = 0; i < args.Length; i++)
		{
			Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("_args[", (object)i), "] = "), args[i]));
			if (args[i] == "-nog")
			{
				FmStatSharp.is_batch_mode = true;
				Debug.Log("batchmode");
				continue;
			}
			if (args[i] == "-port")
			{
				FmStatSharp.server_port = UnityBuiltins.parseInt(args[i + 1]);
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("port : ", args[i + 1]));
				i++;
				continue;
			}
			if (args[i] == "-name")
			{
				FmStatSharp.server_name = args[i + 1];
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("name : ", args[i + 1]));
				i++;
				continue;
			}
			if (args[i] == "-passwd")
			{
				FmStatSharp.server_password = args[i + 1];
				// Only the fact that a password was given is logged, not its value.
				Debug.Log("passwd : set");
				i++;
				continue;
			}
			if (args[i] == "-maxp")
			{
				FmStatSharp.server_player_max = UnityBuiltins.parseInt(args[i + 1]);
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("max player : ", args[i + 1]));
				i++;
				continue;
			}
			if (args[i] == "-mapi")
			{
				FlexiMultiPlayerUtil.selected_map_index = UnityBuiltins.parseInt(args[i + 1]);
				// Reloads the stage so it matches the newly selected map index.
				FlexiMineController.load_game_stage_from_map_index();
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("mapi : ", args[i + 1]));
				i++;
				continue;
			}
			if (args[i] == "-rule")
			{
				FlexiGameMode.current_rule_game_mode = UnityBuiltins.parseInt(args[i + 1]);
				FmStatSharp.current_game_stage.game_mode = FlexiGameMode.current_rule_game_mode;
				FlexiGameMode.SetMultiplayerGameMode(false, FlexiGameMode.current_rule_game_mode);
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("multiplayer mode : ", args[i + 1]));
				i++;
				continue;
			}
			if (args[i] == "-mrot")
			{
				// Only exactly True or False changes the flag; any other value leaves it as it was
				// but is still consumed.
				if (args[i + 1] == "True")
				{
					MultiplayerMenuCs.is_rotate_map = true;
				}
				else
				{
					if (args[i + 1] == "False")
					{
						MultiplayerMenuCs.is_rotate_map = false;
					}
				}
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("map rotation : ", args[i + 1]));
				i++;
			}
		}
	}

	public virtual void Main()
	{
	}
}
