using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J16_Missions : GameSceneTest
    {
        // A world-map level runs its operation: its first mission is shown when the match starts; the player kills the
        // zombies that come (a kill that levels the player up counts for the mission too) and outlasts the timed
        // missions; each mission completes ("... MISSION COMPLETED") and the operation's last one ends the match in
        // success.
        [Fact]
        public void J16_OperationRunsToSuccess()
        {
            FlexiGameMode.SetGemeMode(FlexiGameMode.LOCAL_PRESET, "base_TOWN");
            GameStage stage = FmStatSharp.current_game_stage;
            stage.current_game_stage_level = stage.game_stage_levels[0];
            Example.Scenes.Install();
            Host.LoadScene("flexitest");
            Host.Step(100);
            Ready();
            Host.Step(2);

            FlexiInGameMission first = FlexiMissionManager.SP.current_ingame_mission;
            Assert.NotNull(first);
            Assert.True(GameObject.Find("ingame_mission").activeSelf);

            Vector3 at = vp_FPSPlayer.SP.transform.position + new Vector3(3f, 0f, 0f);
            bool leveled = false, completed = false;
            for (int i = 0; i < 600 && !MineGameController.is_game_over; i++)
            {
                FlexiInGameMission mission = FlexiMissionManager.SP.current_ingame_mission;
                if (!leveled && mission.type == FlexiInGameMission.INGAME_MISSION_ASSAULT)
                {
                    int done = mission.current_destructions;
                    FlexiObjectSpawn.SP.spawn_zombie(0, 1000, at);
                    Host.Step(1);
                    Kill(System.Array.Find(GameObject.FindGameObjectsWithTag("enemy"), z => z.GetComponent<FlexiCharaController>().level > 50));
                    Assert.Equal(2, FlexiLevelManager.SP.get_pve_current_level());
                    Assert.Equal(done + 1, (int)mission.current_destructions);
                    leveled = true;
                }
                foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("enemy")) Kill(zombie);
                Host.Step(60);
                Text[] messages = MineGameController.SP.general_mes_root.GetComponentsInChildren<Text>(true);
                completed |= System.Array.Exists(messages, t => t.text.Contains("MISSION COMPLETED"));
            }

            Assert.True(leveled && completed);
            Assert.Equal("MISSION SUCCESS", MineGameController.SP.game_over_label.text);
        }

        static void Kill(GameObject zombie)
        {
            zombie.SendMessage("Damage", BulletMes.create_mes(FlexiNetworkManager.get_default_owner(), 102, 1e9f, zombie.transform.position, -1, zombie.transform.position));
        }
    }
}
