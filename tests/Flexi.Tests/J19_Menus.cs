/*
 * Drives the game's menu scenes through named button clicks and checks which scene is loaded and
 * what the UI shows at each step. The tests walk the path from home or the name screen to the
 * world map or stage select, then to the loading scene with the chosen stage and level recorded in
 * FmStatSharp. Locked areas and levels are checked through the dialog they open, and a multi-round
 * test plays real matches to show that rank rises only on first clears. Each test installs the
 * example scenes before loading its first scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J19_Menus : GameTest
    {
        [Fact]
        public void J19_HomeToMapStageLevelAndLoading()
        {
            Example.Scenes.Install();
            Host.LoadScene("menu_home");
            Host.Step(1);
            Example.Scenes.Click("menu_controller.goto_menu_stage_select");
            // The scene change is only asserted after 20 stepped frames, so the switch to menu_map
            // is given time to happen.
            Host.Step(20);
            Assert.Equal("menu_map", Application.loadedLevelName);

            // zoom into the first group and open a stage: its first level is unlocked and chosen
            Example.Scenes.Click("area_1.push_button");
            Host.Step(1);
            Example.Scenes.Click("location_base_TOWN.push_button");
            Assert.Equal("TOWN", FlexiMapDescriptionUI.SP.text_title.text);
            Assert.Equal("LEVEL 2", FlexiMapDescriptionUI.SP.text_level.text);
            // Assert.Single with a predicate requires exactly one level entry to be highlighted,
            // so a second highlighted level also fails.
            Assert.Single(FlexiMapDescriptionUI.SP.contents_obj.GetComponentsInChildren<EntryStageLevel>(), e => e.highlight_obj.activeSelf);
            Example.Scenes.Click("panel_description.goto_stage");

            // No frames are stepped after goto_stage, so the move to the loading scene and the
            // chosen stage must already be visible right after the click.
            Assert.Equal("loading", Application.loadedLevelName);
            Assert.Equal("base_TOWN", FmStatSharp.current_game_stage.name);
            Assert.Equal(2, FmStatSharp.current_game_stage.current_game_stage_level.level);
        }

        [Fact]
        public void J19_PlayerNameThenStageSelect()
        {
            Example.Scenes.Install();
            // Emptied so that the name screen goes on to menu_home, which the asserts below
            // expect.
            FmStatSharp.after_player_name_scene = string.Empty;
            Host.LoadScene("menu_player_name");
            Host.Step(1);
            GameObject.Find("ugui_user_name_input").GetComponent<InputField>().text = "Alice";
            Example.Scenes.Click("name_controller.set_name_and_go_next");
            Host.Step(30);
            Assert.Equal("menu_home", Application.loadedLevelName);
            Assert.Equal("Alice", FlexiDataManager.road_string("PlayerName"));

            Example.Scenes.Click("menu_controller.goto_menu_dead_survival_mode");
            Host.Step(20);
            Assert.Equal("menu_stage_select", Application.loadedLevelName);
            // the screen opens on the first stage; back from it wraps to the last
            Assert.Equal("GARBAGE", GameObject.Find("stage_select").GetComponent<FlexiStageSelectUI>().text_title.text);
            Example.Scenes.Click("stage_select.select_pre_map");
            Assert.Equal("EMPIRE", GameObject.Find("stage_select").GetComponent<FlexiStageSelectUI>().text_title.text);
            Example.Scenes.Click("stage_select.start_game");

            Assert.Equal("loading", Application.loadedLevelName);
            Assert.Equal("base_EMPIRE", FmStatSharp.current_game_stage.name);
            // Stage select records a stage with no level, unlike the map path, where a level is
            // chosen.
            Assert.Null(FmStatSharp.current_game_stage.current_game_stage_level);
        }

        [Fact]
        public void J19_LockedAreaAndLevelAreRefused()
        {
            Example.Scenes.Install();
            Host.LoadScene("menu_map");
            Host.Step(1);

            // group 2 needs rank 5; a new player is rank 1
            Example.Scenes.Click("area_2.push_button");
            Host.Step(1);
            Example.Scenes.Click("location_base_ROCK2.push_button");
            Assert.Equal("This area is locked.\n\n(Required Rank : 5)", FlexiDialogManager.SP.yes_dialog.text_message.text);
            // The refused location must open no description panel at all.
            Assert.Null(GameObject.Find("panel_description"));
            Example.Scenes.Click("yes_dialog.push_yes");

            // a stage's second level stays locked until the first is cleared
            Example.Scenes.Click("menu_map.push_back_to_first_button");
            Example.Scenes.Click("area_1.push_button");
            Host.Step(1);
            Example.Scenes.Click("location_base_GARBAGE.push_button");
            FlexiMapDescriptionUI.SP.contents_obj.GetComponentsInChildren<EntryStageLevel>().Single(e => e.stage_comp.level == 10).SendMessage("button_select");
            Example.Scenes.Click("panel_description.goto_stage");
            Assert.Equal("This level is locked.", FlexiDialogManager.SP.yes_dialog.text_message.text);
            // The locked level keeps the player on menu_map instead of moving to the loading
            // scene.
            Assert.Equal("menu_map", Application.loadedLevelName);
        }

        // The first clear of a stage level (the one paid its FIRST CLEAR reward) raises the player's rank by one; a
        // level cleared again does not. Four first clears (levels of group 1 with no airship to down) bring a new
        // player to rank 5, which opens group 2.
        [Fact]
        public void J19_FirstClearsRaiseRankUntilAreaOpens()
        {
            Example.Scenes.Install();
            string[] stages = { "GARBAGE", "GARBAGE", "GARBAGE", "TOWN", "AMBUSH" };
            // Parallel arrays read by index: GARBAGE level 1 takes rank 1 to 2, the same level
            // again leaves it at 2, GARBAGE 10 gives 3, TOWN 2 gives 4 and AMBUSH 4 gives 5.
            int[] levels = { 1, 1, 10, 2, 4 }, ranks = { 2, 2, 3, 4, 5 };
            for (int n = 0; n < levels.Length; n++)
            {
                OpenLocation(1, "base_" + stages[n]);
                FlexiMapDescriptionUI.SP.contents_obj.GetComponentsInChildren<EntryStageLevel>().Single(e => e.stage_comp.level == levels[n]).SendMessage("button_select");
                Example.Scenes.Click("panel_description.goto_stage");
                // Waits at most 300 frames for the flexitest scene, then 60 more before play
                // starts.
                for (int i = 0; i < 300 && Application.loadedLevelName != "flexitest"; i++) Host.Step(1);
                Host.Step(60);
                Tap(KeyCode.G);
                // the player shoots the zombies that come until the operation's last mission completes
                for (int i = 0; i < 3600 && !MineGameController.is_game_over; i++)
                {
                    // Each round takes a fresh list of tagged zombies, and each shot stops once
                    // that zombie's tag changes from enemy.
                    foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("enemy")) ShootAt(zombie.transform, () => zombie.tag != "enemy");
                    Host.Step(10);
                }
                Assert.Equal("MISSION SUCCESS", MineGameController.SP.game_over_label.text);
                Assert.Equal(ranks[n], FlexiDataManager.get_player_rank());
            }

            OpenLocation(2, "base_ROCK2");
            Assert.Equal("ROCK2", FlexiMapDescriptionUI.SP.text_title.text);
        }

        /// <summary>
        /// Reloads menu_map each time, so every round starts from the group view. The stage name
        /// already carries its base_ prefix, as in location_base_TOWN.
        /// </summary>
        static void OpenLocation(int area, string stage)
        {
            Host.LoadScene("menu_map");
            Host.Step(1);
            Example.Scenes.Click("area_" + area + ".push_button");
            Host.Step(1);
            Example.Scenes.Click("location_" + stage + ".push_button");
        }
    }
}
