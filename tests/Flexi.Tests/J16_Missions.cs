using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J16_Missions : GameSceneTest
    {
        // A world-map level runs its operation: its first mission is shown when the match starts; doing what it asks
        // (killing the zombies an assault or destroy mission counts, outlasting a survival or defend mission's time)
        // completes it ("... MISSION COMPLETED") and the operation goes on to its next mission.
        [Fact]
        public void J16_FirstMissionCompletes()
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

            int target = 0;
            while (!ZombieInfo.GetZombieInfo(target).is_destroy_target_enemy() && target < ZombieInfoData.zombie_cnt - 1) target++;
            int zombie_type = first.type == FlexiInGameMission.INGAME_MISSION_DESTROY ? target : 0;
            Vector3 at = vp_FPSPlayer.SP.transform.position + new Vector3(3f, 0f, 0f);
            for (int i = 0; i < 100 && FlexiMissionManager.SP.current_ingame_mission == first; i++)
            {
                if (first.type == FlexiInGameMission.INGAME_MISSION_ASSAULT || first.type == FlexiInGameMission.INGAME_MISSION_DESTROY)
                {
                    FlexiObjectSpawn.SP.spawn_zombie(zombie_type, 1, at);
                    Host.Step(1);
                    GameObject zombie = GameObject.FindGameObjectWithTag("enemy");
                    zombie.SendMessage("Damage", BulletMes.create_mes(FlexiNetworkManager.get_default_owner(), 102, 99999f, zombie.transform.position, -1, at));
                }
                Host.Step(60);
            }

            Assert.NotSame(first, FlexiMissionManager.SP.current_ingame_mission);
            Host.Step(30);
            Text[] messages = MineGameController.SP.general_mes_root.GetComponentsInChildren<Text>(true);
            Assert.Contains(messages, t => t.text.Contains("MISSION COMPLETED"));
        }
    }
}
