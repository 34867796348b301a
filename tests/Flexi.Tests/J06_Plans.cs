using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Flexi.Tests
{
    public class J06_Plans : GameSceneTest
    {
        // In edit mode an admin's scan tool, in box mode (key L twice), marks a corner with a click; the arrows and [
        // size the box and P saves it as a plan file. The plan browser lists it; the chosen plan, held as the plan
        // object, is placed turned by the player's facing (90 degrees: the plan's x runs to -z) and its chunk is
        // rebuilt; undo (the editor's undo button) clears it again.
        [Fact]
        public void J06_ScanPlaceRotatedAndUndo()
        {
            try
            {
                StartAdminEdit();
                MyWorld.setBlock(31, 3, 21, flexi_block_util.BRICK);
                MyWorld.setBlock(32, 3, 21, flexi_block_util.GLASS);
                MyWorld.setBlock(32, 4, 21, flexi_block_util.BRICK);
                Tap(KeyCode.L);
                Tap(KeyCode.L);
                Hold(flexi_block_util.SCAN_TOOL);
                ClickDown(new Vector3(29.5f, 2.1f, 19.5f));
                Assert.Equal(new Vector3(30f, 3f, 20f), FlexiGameController.SP.edit_start_block_pos);
                for (int i = 0; i < 3; i++) Tap(KeyCode.RightArrow);
                Tap(KeyCode.UpArrow);
                Tap(KeyCode.UpArrow);
                Tap(KeyCode.LeftBracket);
                Tap(KeyCode.P);

                string plan = Path.GetFileName(Directory.GetFiles(FlexiDataManager.get_file_name("_fpl"), "20*.fpl")[0]);
                Example.Scenes.Click("GameController.disp_file_menu");
                Host.Step(1);
                Example.Scenes.Click(Row(plan) + ".button_select");
                Assert.NotNull(FlexiItemShopUI.SP.current_preview_obj);
                Example.Scenes.Click("GameController.exec_plan_file_select");
                Assert.Equal(plan, FmStatManager.current_plan_file_path);
                Assert.False(FlexiPlanManager.SP.select_panel_obj.activeSelf);

                FmStatSharp.block_mode = 0;
                Hold(flexi_block_util.PLAN_OBJ);
                Assert.True(FlexiGameController.preview_obj.transform.parent == FlexiGameController.SP.cursor_cube_obj.transform);
                Host.SetAxis("Mouse X", 18f);
                Host.Step(1);
                Host.SetAxis("Mouse X", 0f);
                int faces = Faces("chunk_1_0_1");
                ClickDown(new Vector3(20.5f, 2.1f, 30.5f));
                Assert.Equal(flexi_block_util.BRICK, MyWorld.getBlock(22, 3, 30));
                Assert.Equal(flexi_block_util.GLASS, MyWorld.getBlock(22, 3, 29));
                Assert.Equal(flexi_block_util.BRICK, MyWorld.getBlock(22, 4, 29));
                Assert.NotEqual(faces, Faces("chunk_1_0_1"));

                Example.Scenes.Click("GameController.execute_undo");
                Host.Step(3);
                Assert.Equal(0, MyWorld.getBlock(22, 3, 30));
                Assert.Equal(0, MyWorld.getBlock(22, 3, 29));
                Assert.Equal(0, MyWorld.getBlock(22, 4, 29));
                Assert.Equal(faces, Faces("chunk_1_0_1"));
            }
            finally { FmStatSharp.is_admin = false; }
        }

        // A text plan that a user put in the plan folder (a header line, then a block a line: id, x,y,z and a second
        // list) is placed turned like a scanned one, and undo clears all of it.
        [Fact]
        public void J06_TextPlanPlacedTurnedAndUndone()
        {
            try
            {
                StartAdminEdit();
                File.WriteAllLines(FlexiDataManager.get_file_name("_fpl/hut.plan"), new[] { "<plan>", "45 1,0,0 0,0,0", "20 0,0,1 0,0,0", "45 0,1,1 0,0,0" });
                HoldPlanTurned("hut.plan");
                ClickDown(new Vector3(20.5f, 2.1f, 30.5f));
                Assert.Equal(flexi_block_util.BRICK, MyWorld.getBlock(21, 3, 30));
                Assert.Equal(flexi_block_util.GLASS, MyWorld.getBlock(22, 3, 31));
                Assert.Equal(flexi_block_util.BRICK, MyWorld.getBlock(22, 4, 31));

                Example.Scenes.Click("GameController.execute_undo");
                Host.Step(3);
                Assert.Equal(0, MyWorld.getBlock(21, 3, 30));
                Assert.Equal(0, MyWorld.getBlock(22, 3, 31));
                Assert.Equal(0, MyWorld.getBlock(22, 4, 31));
            }
            finally { FmStatSharp.is_admin = false; }
        }

        // A scanned plan 22 blocks long, placed facing east (its x runs to -z, over two chunks): each chunk that gets
        // its blocks is rebuilt, the far one too.
        [Fact]
        public void J06_LongPlanPlacedTurnedRebuildsEachChunk()
        {
            try
            {
                StartAdminEdit();
                for (int x = 10; x < 32; x++) MyWorld.setBlock(x, 3, 44, flexi_block_util.BRICK);
                FlexiPlanUtil.exec_scan_area(new Vector3(9f, 3f, 43f), new Vector3(32f, 3f, 45f));
                string plan = Path.GetFileName(Directory.GetFiles(FlexiDataManager.get_file_name("_fpl"), "20*.fpl")[0]);
                HoldPlanTurned(plan);
                int near = Faces("chunk_1_0_1"), far = Faces("chunk_1_0_0");
                ClickDown(new Vector3(20.5f, 2.1f, 30.5f));
                Assert.Equal(flexi_block_util.BRICK, MyWorld.getBlock(22, 3, 30));
                Assert.Equal(flexi_block_util.BRICK, MyWorld.getBlock(22, 3, 9));
                Assert.NotEqual(near, Faces("chunk_1_0_1"));
                Assert.NotEqual(far, Faces("chunk_1_0_0"));
            }
            finally { FmStatSharp.is_admin = false; }
        }

        // The browser renames a plan file to a valid new name only (letters, digits, _) and deletes it after the
        // dialog's yes; the list is rebuilt each time.
        [Fact]
        public void J06_BrowserRenamesAndDeletesPlanFile()
        {
            StartGame(FlexiGameMode.LOCAL_EDIT);
            Host.Step(60);
            FlexiPlanUtil.exec_scan_area(new Vector3(20f, 1f, 20f), new Vector3(23f, 3f, 23f));
            string plan = Path.GetFileName(Directory.GetFiles(FlexiDataManager.get_file_name("_fpl"), "20*.fpl")[0]);
            Example.Scenes.Click("GameController.disp_file_menu");
            Host.Step(1);
            Example.Scenes.Click(Row(plan) + ".button_select");
            Example.Scenes.Click("GameController.open_rename_panel");
            InputField input = FlexiPlanManager.SP.rename_panel_obj.GetComponent<UiPlanFileRename>().input_file_name;
            input.text = "my house";
            Example.Scenes.Click("GameController.rename_plan_file");
            Assert.True(File.Exists(FlexiDataManager.get_file_name("_fpl/" + plan)));
            input.text = "my_house";
            Example.Scenes.Click("GameController.rename_plan_file");
            Assert.False(File.Exists(FlexiDataManager.get_file_name("_fpl/" + plan)));
            Assert.True(File.Exists(FlexiDataManager.get_file_name("_fpl/my_house.fpl")));
            Assert.False(FlexiPlanManager.SP.rename_panel_obj.activeSelf);

            Host.Step(1);
            Assert.Null(Row(plan));
            Example.Scenes.Click(Row("my_house.fpl") + ".button_select");
            Example.Scenes.Click("GameController.push_delete_button");
            Example.Scenes.Click("UI_zombie/dialogs/yes_no_dialog.push_yes");
            Assert.False(File.Exists(FlexiDataManager.get_file_name("_fpl/my_house.fpl")));
            Host.Step(1);
            Assert.Null(Row("my_house.fpl"));
        }

        // An edit map with an admin's tools (the scan tool and the plan object are given to admins only).
        void StartAdminEdit()
        {
            FmStatSharp.is_admin = true;
            StartGame(FlexiGameMode.LOCAL_EDIT);
            Host.Step(60);
            Land();
        }

        // The in-game menu: the block's item slot is swapped into weapon slot 8, which key 8 picks.
        internal static void Hold(int block)
        {
            Example.Scenes.Click("UI_zombie/game_ui.goto_edit_mode");
            UserPlayer inv = UserPlayer.local_player;
            int slot = 0;
            while (inv.get_item_id(slot % 32) != block) if (++slot % 32 == 0) inv.go_next_item_page();
            Example.Scenes.Click("UI_zombie/ugui_ingame_menu/item_slot_" + slot % 32 + ".selected");
            Example.Scenes.Click("UI_zombie/ugui_ingame_menu/weapon_slot_7.selected");
            Example.Scenes.Click("UI_zombie/game_ui.back_to_game");
            Tap(KeyCode.Alpha8);
        }

        // The plan chosen in the browser, held as the plan object by the player turned 90 degrees (the plan's x runs to -z).
        static void HoldPlanTurned(string plan)
        {
            Example.Scenes.Click("GameController.disp_file_menu");
            Host.Step(1);
            Example.Scenes.Click(Row(plan) + ".button_select");
            Example.Scenes.Click("GameController.exec_plan_file_select");
            FmStatSharp.block_mode = 0;
            Hold(flexi_block_util.PLAN_OBJ);
            Host.SetAxis("Mouse X", 18f);
            Host.Step(1);
            Host.SetAxis("Mouse X", 0f);
        }

        // The browser's row of a plan file, as a click path (null when it is not listed).
        static string Row(string file)
        {
            Transform rows = FlexiPlanManager.SP.contents_map.transform;
            for (int i = 0; i < rows.childCount; i++)
            {
                EntryPlanFile row = rows.GetChild(i).GetComponent<EntryPlanFile>();
                if (row != null && row.header_file_name == file) return "UI_zombie/select_panel/contents_plans/#" + i;
            }
            return null;
        }
    }
}
