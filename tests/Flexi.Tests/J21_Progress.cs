using UnityEngine;
using Xunit;

namespace Flexi.Tests
{
    public class J21_Progress : GameSceneTest
    {
        // A match adds to the player's progress: a zombie killed with the MP5 gives XP by its level; when the player dies
        // the match's result is saved. Back on the world map (the result's button) the level panel shows the XP, and the
        // stats screen the kill and the achievement's progress.
        [Fact]
        public void J21_MatchProgressShowsOnMapAndStats()
        {
            StartGame();
            Host.Step(100);
            Ready();
            vp_FPSPlayer player = vp_FPSPlayer.SP;
            ShopItem mp5 = ShopItem.GetShopItem("mp5");
            FlexiObjectSpawn.SP.spawn_zombie(0, 100, player.transform.position + new Vector3(3f, 0f, 0f));
            Host.Step(1);
            GameObject zombie = GameObject.FindGameObjectWithTag("enemy");
            int xp = zombie.GetComponent<FlexiCharaController>().level;
            Assert.True(ShootAt(zombie.transform, () => zombie.tag == "dead_player"), "the zombie did not die");
            // the zombies that come kill the idle player
            for (int i = 0; i < 20000 && !MineGameController.is_game_over; i++) Host.Step(1);
            Host.Step(200);
            Assert.True(FlexiScoreManager.SP.score_root_obj.activeSelf);

            Example.Scenes.Click("GameController.GoToMenuMap");
            Assert.Equal("menu_map", Application.loadedLevelName);
            Assert.Equal(xp, FlexiDataManager.road_int("pve_xp", 0));
            Assert.Equal(xp + "/50", FlexiLevelManager.SP.pve_level_ui.text_progress.text);
            Assert.True(FlexiLevelManager.SP.pve_level_ui.gameObject.activeSelf);

            Example.Scenes.Click("menu_map.goto_stats");
            Host.Step(1);
            Assert.Equal("ugui_stats", Application.loadedLevelName);
            GameObject stats = GameObject.Find("stats_ui");
            Assert.Equal("1", System.Array.Find(stats.GetComponentsInChildren<entry_overview>(), e => e.key_obj.text == "TOTAL ZOMBIE KILLS").data_obj.text);
            Assert.Equal("KILLS 1", System.Array.Find(stats.GetComponentsInChildren<EntryWeapons>(), e => e.name_obj.text == mp5.show_name).kills_obj.text);
            Assert.Equal("1 / 1000", System.Array.Find(stats.GetComponentsInChildren<EntryAchievement>(), e => e.title_obj.text == "Total Zombies 1").proggress_obj.text);
            Assert.True(xp > 0);
            Assert.Null(Debug.lastError);
        }
    }
}
