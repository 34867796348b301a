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
            WaitForWorld();
        }

        // From the loading scene on to the game scene (as a menu sends the player there) and its loaded world.
        protected static void ToGame()
        {
            for (int i = 0; i < 600 && Application.loadedLevelName != "flexitest"; i++) Host.Step(1);
            Host.Step(5);
            WaitForWorld();
        }

        // Runs frames until the world's field is loaded: it is read back from its file on a worker thread.
        protected static void WaitForWorld()
        {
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

        // The match starts (the READY button's key), so zombies come and the round time runs.
        protected static void Ready()
        {
            Tap(KeyCode.G);
        }

        // Standing at the place, looking straight down, one click of fire.
        protected static void ClickDown(Vector3 place)
        {
            vp_FPSPlayer.SP.transform.position = place;
            LookDownAndClick();
        }

        // Looking straight down, one click of fire.
        internal static void LookDownAndClick()
        {
            Host.SetAxis("Mouse Y", -20f);
            Host.Step(1);
            Host.SetAxis("Mouse Y", 0f);
            Host.SetMouseButton(0, true);
            Host.Step(2);
            Host.SetMouseButton(0, false);
            Host.Step(5);
        }

        // The faces of a chunk's mesh.
        protected static int Faces(string chunk)
        {
            return GameObject.Find(chunk).GetComponent<MeshFilter>().sharedMesh.triangles.Length / 6;
        }
    }
}
