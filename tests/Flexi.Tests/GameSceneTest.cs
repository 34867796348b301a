using UnityEngine;

namespace Flexi.Tests
{
    // A test in the game scene (flexitest) as the start builds it: a single-player stage with the game's defaults.
    public abstract class GameSceneTest : GameTest
    {
        // Loads the game scene for a local game in the given mode (FlexiGameMode.LOCAL_*), with the given map file
        // ("" for the stage default), and runs its first frames (world build, player spawn) until the world is loaded.
        protected void StartGame(int mode = FlexiGameMode.LOCAL_PRESET, string map_file = "")
        {
            FlexiGameMode.SetGemeVals(mode);
            FmStatSharp.current_game_stage = null;
            FlexiGameMode.current_rule_game_mode = FlexiGameMode.GAME_MODE_PVE;
            FmStatManager.current_fm_file_path = map_file;
            GenerateTerrainParams.current_params = null;
            Example.Scenes.Install();
            Host.LoadScene("flexitest");
            Host.Step(5);
            // the field is read back from its file on a worker thread
            for (int i = 0; i < 1000 && !MyWorld.flds[0, 0].loaded; i++)
            {
                System.Threading.Thread.Sleep(1);
                Host.Step(1);
            }
        }

        // Runs frames until the player stands on the ground (it falls from the spawn point first).
        protected static void Land()
        {
            for (int i = 0; i < 600 && !vp_FPSPlayer.SP.Controller.CharacterController.isGrounded; i++) Host.Step(1);
        }

        // A key press of one frame, then its release.
        protected static void Tap(KeyCode key)
        {
            Host.PressKey(key);
            Host.Step(1);
            Host.ReleaseKey(key);
            Host.Step(1);
        }

        // The match starts (the READY button's key), so zombies come and the round time runs.
        protected static void Ready()
        {
            Tap(KeyCode.G);
        }
    }
}
